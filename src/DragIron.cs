/*
 * Lets the player drag the iron over the children of ShowerEffect, fading each overlapped child's
 * tk2dSprite alpha down while fading the selected cloth in IronClothes up. OnMouseDown records the
 * grab offset and start position, and OnMouseDrag moves the object and applies the fade. OnMouseUp
 * tweens the iron back to its start, and the iTween OpenDrag callback re-enables dragging. Once
 * children 0 and 1 of ShowerEffect both reach zero alpha, onComplete plays the star effect,
 * activates Chak and removes this component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragIron : MonoBehaviour {
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject Pointer;
    public GameObject ShowerEffect;
    public GameObject IronClothes;
    public GameObject Chak;
    public GameObject StarParticle;
    private Vector3 StartPosition;
    private bool isComplete;
    /// <summary>
    /// isDrag gates only OnMouseDown, so while it is false a new press does not reset the offset or
    /// the start position. OnMouseUp clears it, and OpenDrag sets it again when the return tween
    /// ends.
    /// </summary>
    private bool isDrag = true;
   
    void OnMouseDown()
    {
        if (isDrag)
        {
            Pointer.SetActive(true);
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // The offset keeps the grab point under the cursor. It is the object position minus
            // the cursor's world point at z 0, and OnMouseDrag adds it back each frame so the
            // object does not jump to the cursor.
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            StartPosition = gameObject.transform.position;
        }
    }

    void OnMouseUp()
    {
        isDrag = false;
        iTween.RotateTo(gameObject, new Vector3(0, 0, 0), 0.2f);
        gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        gameObject.GetComponent<AudioSource>().enabled = false;
        gameObject.GetComponent<ScaleTo>().enabled = true;
        Pointer.SetActive(false);
        // Only x and y return to the start. When the 0.3 second tween ends, iTween calls OpenDrag
        // on this object, and only then can the next press grab again.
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
        
        gameObject.GetComponent<ScaleTo>().enabled = false;
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        iTween.RotateTo(gameObject, new Vector3(0, 0, 20), 0.2f);
        // Scale and tilt are applied before this check; the check stops only the movement and the
        // fading.
        if (isComplete)
            return;
				Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
				Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
				transform.position = curPosition;
        for (int i = 0; i < ShowerEffect.transform.childCount; i++)
        {
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(ShowerEffect.transform.GetChild(i).GetComponent<BoxCollider>().bounds))
            {
                gameObject.GetComponent<AudioSource>().enabled = true;
                Pointer.SetActive(false);
                if (ShowerEffect.transform.GetChild(i).GetComponent<tk2dSprite>().color.a > 0)
                {
                    // Steps happen per drag frame, so the fade depends on the frame count. From
                    // alpha 1, a child needs about 143 overlapping frames (1 / 0.007) to reach
                    // zero. The cloth gains 0.0035 per frame, half that rate.
                    ShowerEffect.transform.GetChild(i).GetComponent<tk2dSprite>().color = new Color(1, 1, 1, ShowerEffect.transform.GetChild(i).GetComponent<tk2dSprite>().color.a - 0.007f);
                    // The cloth child is picked by the shared GameManager.Instance.ClothId, so the
                    // index chosen in an earlier scene must exist under IronClothes.
                    IronClothes.transform.GetChild(GameManager.Instance.ClothId).GetComponent<tk2dSprite>().color = new Color(1, 1, 1, IronClothes.transform.GetChild(GameManager.Instance.ClothId).GetComponent<tk2dSprite>().color.a + 0.0035f);

                }
            }
        }

        // Only children 0 and 1 are tested for completion, so ShowerEffect needs at least two
        // children; any further children fade but do not gate completion.
        if (ShowerEffect.transform.GetChild(0).GetComponent<tk2dSprite>().color.a <= 0)
        {
            if (ShowerEffect.transform.GetChild(1).GetComponent<tk2dSprite>().color.a <= 0)
            {
                isComplete = true;
                isDrag = false;
                onComplete();
            }
        }
			}
    void onComplete()
    {
        DMAD.Instance.LogScreen("Choke Selected");
        gameObject.GetComponent<AudioSource>().enabled = false;
        StarParticle.SetActive(false);
        // Turning the particle off and then on restarts it even if it was already active.
        StarParticle.SetActive(true);
        Chak.GetComponent<ScaleTo>().enabled = true;
        Chak.GetComponent<BoxCollider>().enabled = true;
        iTween.MoveTo(gameObject, iTween.Hash("x", -10f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // Removing the component ends all mouse handling for the iron, while the 0.5 second tween
        // still carries it off to x -10.
        Destroy(gameObject.GetComponent<DragIron>());
        
    }

}
