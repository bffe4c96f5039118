/*
 * Lets the player drag this object onto the Pointer target; released elsewhere, it tweens back to
 * where the drag began. A hit locks the drag, starts its Animator and, every 1.5 seconds, swaps
 * one of four dotted-line children for its full-line counterpart. After the fourth swap,
 * onComplete enables the Scissor's ScaleTo and collider, slides this object to x -10 and removes
 * this component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragChok : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject CuttinClothes;
	public GameObject Pointer;
	public GameObject DottedLine;
	public GameObject FullLines;
	public GameObject IronedCloth;
	public GameObject UnIronedCloth;
	public GameObject StarParticle;
	public GameObject Scissor;

	private Vector3 StartPosition;
	private bool isComplete;
	/// <summary>
	/// False while the return tween runs; OpenDrag sets it back so a new press can record a start
	/// position.
	/// </summary>
	private bool isDrag = true;
	private int count;

	void OnMouseDown ()
	{
		
		if (isDrag) {
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			// Keeps the grab point under the cursor rather than snapping the object's center to
			// it.
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));
			StartPosition = gameObject.transform.position;
			Pointer.SetActive (true);
		}
	}

	void OnMouseUp ()
	{
		// After a hit, a release does nothing, so the object stays where its animation plays.
		if (!isComplete) {
			isDrag = false;
			Pointer.SetActive (false);
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			gameObject.GetComponent<ScaleTo> ().enabled = true;
			gameObject.transform.GetChild (0).gameObject.SetActive (false);
			// iTween calls OpenDrag on this object when the tween ends, re-enabling presses.
			iTween.MoveTo (gameObject, iTween.Hash ("x", StartPosition.x, "y", StartPosition.y, "time", 0.3f, "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));

		}
	}

	public void OpenDrag ()
	{
		isDrag = true;
	}

	void OnMouseDrag ()
	{
		if (isComplete) {
			return;
		}
	
		// While dragging, the mesh and its ScaleTo are turned off and child 0 shown instead;
		// OnMouseUp reverses this.
		gameObject.GetComponent<ScaleTo> ().enabled = false;
		gameObject.GetComponent<MeshRenderer> ().enabled = false;
		gameObject.transform.GetChild (0).gameObject.SetActive (true);

		// Shows the cut pattern for the cloth chosen in DragCloth and hides both cloth states.
		CuttinClothes.transform.GetChild (GameManager.Instance.ClothId).gameObject.SetActive (true);
		DottedLine.SetActive (true);
		IronedCloth.SetActive (false);
		UnIronedCloth.SetActive (false);

		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;

		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
			Pointer.SetActive (false);
			isDrag = false;
			isComplete = true;
			gameObject.GetComponent<Animator> ().enabled = true;
			Invoke ("RemoveDotedLine", 1.5f);
		}
	}

	public void RemoveDotedLine ()
	{
		// Each call handles index count: a call with count 2 swaps child 2 of both line groups and
		// schedules the next, and the call that raises count to 4 finishes instead of
		// rescheduling, so both groups need at least four children.
		if (count < 4) {
			if (count == 0) {
				DottedLine.transform.GetChild (count).gameObject.SetActive (false);
				FullLines.transform.GetChild (count).gameObject.SetActive (true);
			} else if (count == 1) {
				DottedLine.transform.GetChild (count).gameObject.SetActive (false);
				FullLines.transform.GetChild (count).gameObject.SetActive (true);
			} else if (count == 2) {
				DottedLine.transform.GetChild (count).gameObject.SetActive (false);
				FullLines.transform.GetChild (count).gameObject.SetActive (true);
			} else if (count == 3) {
				DottedLine.transform.GetChild (count).gameObject.SetActive (false);
				FullLines.transform.GetChild (count).gameObject.SetActive (true);
			}
			count = count + 1;
			if (count == 4) {
				onComplete ();
			} else {
				Invoke ("RemoveDotedLine", 1.5f);
			}
		}
	}

	private void onComplete ()
	{
		DMAD.Instance.LogScreen("Scissor Selected"); 
		gameObject.GetComponent<Animator> ().enabled = false;
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		Scissor.GetComponent<ScaleTo> ().enabled = true;
		Scissor.GetComponent<BoxCollider> ().enabled = true;
		iTween.MoveTo (gameObject, iTween.Hash ("x", -10f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		// Only this script is removed, so later presses do nothing while the tween still moves the
		// object away.
		Destroy (gameObject.GetComponent<DragChok> ());
	}
}
