/*
 * Lets the player drag the shower over the children of ShowerEffect, raising each overlapped
 * child's tk2dSprite alpha until it is opaque. Dragging switches on the Animator, the sound, full
 * scale, a 24 degree tilt and child 1 of the shower. A release undoes these and tweens the shower
 * back to its start, with OpenDrag re-enabling the next grab. When children 0 and 1 of
 * ShowerEffect both reach alpha 1, onComplete plays the star effect, enables the Iron's ScaleTo
 * and collider, and removes this component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragShower : MonoBehaviour {
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject Pointer;
    public GameObject ShowerEffect;
    public GameObject Iron;
    private Vector3 StartPosition;
    public GameObject StarParticle;
    private bool isComplete;
    private bool isDrag = true;
   
    void OnMouseDown()
    {
        if (isDrag)
        {
            Pointer.SetActive(true);
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            // StartPosition is taken at each accepted press, and OnMouseUp returns the shower to
            // it.
            StartPosition = gameObject.transform.position;
        }
    }

    void OnMouseUp()
    {
        isDrag = false;
        gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        iTween.RotateTo(gameObject, new Vector3(0, 0, 0), 0.2f);
        gameObject.GetComponent<Animator>().enabled = false;
        gameObject.GetComponent<ScaleTo>().enabled = true;
        // Child 1 is shown only while dragging; hiding it here matches its activation in
        // OnMouseDrag.
        gameObject.transform.GetChild(1).gameObject.SetActive(false);
        gameObject.GetComponent<AudioSource>().enabled = false;
        Pointer.SetActive(false);
        iTween.MoveTo(gameObject, iTween.Hash("x", StartPosition.x,
                                               "y", StartPosition.y,
                                                "time", 0.3f,
            "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));
    }
    public void OpenDrag()
    {
        isDrag = true;
        
    }

    void OnMouseDrag()
    {
        gameObject.GetComponent<Animator>().enabled = true;
        gameObject.GetComponent<ScaleTo>().enabled = false;
        gameObject.GetComponent<AudioSource>().enabled = true;
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        iTween.RotateTo(gameObject, new Vector3(0, 0, 24), 0.2f);
        gameObject.transform.GetChild(1).gameObject.SetActive(true);
        if (isComplete)
            return;
				Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
				Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
				transform.position = curPosition;
        for (int i = 0; i < ShowerEffect.transform.childCount; i++)
        {
            // Overlap is tested with the collider on child 0 of the shower, not with the shower's
            // own collider, so only that part counts.
            if (gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(ShowerEffect.transform.GetChild(i).GetComponent<BoxCollider>().bounds))
            {
                Pointer.SetActive(false);
                if (ShowerEffect.transform.GetChild(i).GetComponent<tk2dSprite>().color.a < 1)
                {
                    // From alpha 0, a child reaches 1 after about 143 overlapping drag frames at
                    // 0.007 each. The check against 1 stops further raises, though the last step
                    // may go slightly past 1.
                    ShowerEffect.transform.GetChild(i).GetComponent<tk2dSprite>().color = new Color(1, 1, 1, ShowerEffect.transform.GetChild(i).GetComponent<tk2dSprite>().color.a + 0.007f);
                }
            }
        }

        // Only children 0 and 1 decide completion, which mirrors DragIron's test for zero alpha on
        // the same two indexes.
        if (ShowerEffect.transform.GetChild(0).GetComponent<tk2dSprite>().color.a >= 1)
        {
            if (ShowerEffect.transform.GetChild(1).GetComponent<tk2dSprite>().color.a >= 1)
            {
                isComplete = true;
                isDrag = false;
                onComplete();
            }
        }
			}

    void onComplete()
    {
        DMAD.Instance.LogScreen("Iron Selected");
        gameObject.GetComponent<AudioSource>().enabled = false;
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        // Enabling the Iron's collider lets mouse events reach its drag handler, so the ironing
        // step follows this one.
        Iron.GetComponent<ScaleTo>().enabled = true;
        Iron.GetComponent<BoxCollider>().enabled = true;
        iTween.MoveTo(gameObject, iTween.Hash("x", -10f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // Removal ends input for the shower as it tweens off to x -10.
        Destroy(gameObject.GetComponent<DragShower>());
        
    }

}
