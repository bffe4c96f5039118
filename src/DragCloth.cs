/*
 * Lets a cloth swatch be dragged onto the Pointer target to pick it; released anywhere, it tweens
 * back to where the drag began. On a hit, id becomes GameManager.Instance.ClothId, only the
 * Clothes child with that index stays visible, Next slides in, and the star particle restarts a
 * second later.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragCloth : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;

	public GameObject Clothes;
	public GameObject NextButton;
	public GameObject StarParticle;

	private Vector3 StartPosition;
	private bool isCollide;
	/// <summary>
	/// False while the return tween runs, so a press in that time neither resets isCollide nor
	/// records a new start position.
	/// </summary>
	private bool isDrag = true;
	public int id;

	void OnMouseDown ()
	{
		if (isDrag) {
			// Cleared on each new press, so a swatch that already matched can be picked again.
			isCollide = false;
			Pointer.SetActive (true);
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));
			StartPosition = gameObject.transform.position;
		}
	}

	void OnMouseUp ()
	{
		isDrag = false;
		Pointer.SetActive (false);
		iTween.MoveTo (gameObject, iTween.Hash ("x", StartPosition.x, "y", StartPosition.y, "time", 0.3f, "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));
	}

	public void OpenDrag ()
	{
		isDrag = true;
	}

	void OnMouseDrag ()
	{
		if (isCollide) {
			return;
		}
		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;

		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
			GameManager.Instance.ClothId = id;
			isCollide = true;
			Pointer.SetActive (false);
			// Snapping back at once leaves the release tween starting and ending at the same spot.
			gameObject.transform.position = StartPosition;

			// Each non-chosen child is hidden and scaled to zero, so id must match a child index
			// for any cloth to remain visible.
			for (int i = 0; i < Clothes.transform.childCount; i++) {
				if (i == id) {
					Clothes.transform.GetChild (i).gameObject.SetActive (true);
				} else {
					Clothes.transform.GetChild (i).gameObject.SetActive (false);
					Clothes.transform.GetChild (i).transform.localScale = new Vector3 (0.0f, 0.0f, 1);
				}
			}
	
			iTween.MoveTo (NextButton, iTween.Hash ("x", 3.87f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			Invoke("onComplete",1f);

		}
	}

	void onComplete(){
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
	}
}
