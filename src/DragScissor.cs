/*
 * Drives the cutting step. The player drags the scissors onto the Pointer object, and on contact
 * the scissors lock in place, start their Animator, ScissorAnim and sound, and begin removing the
 * four pieces of the selected cloth. RemovePiece runs four times through Invoke, first 2 seconds
 * after contact and then every 2.4 seconds, and each run tweens one child of the current cloth
 * aside. After the fourth piece, onComplete shows the star effect, the balloons and the next
 * button, then removes this component. A release before contact tweens the scissors back to their
 * start, and OpenDrag re-enables dragging.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragScissor : MonoBehaviour {
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject Pointer;
    public GameObject Clothes;
    public GameObject NextButton;
    public GameObject Baloons;
    public GameObject StarParticle;
    private Vector3 StartPosition;
    private bool isDrag = true;
    /// <summary>
    /// isCollide marks contact with Pointer. Once it is set, a release no longer tweens the
    /// scissors back and dragging no longer moves them, so they stay where they touched.
    /// </summary>
    private bool isCollide;
    private int count;

    void OnMouseDown()
    {
        if (isDrag)
        {
            // This is reset on each accepted press and set only by contact in OnMouseDrag.
            isCollide = false;
            Pointer.SetActive(true);
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            StartPosition = gameObject.transform.position;
        }
    }

    void OnMouseUp()
    {
        // After contact, a release is ignored so the scissors stay put while the cutting sequence
        // runs.
        if (!isCollide)
        {
            isDrag = false;
            Pointer.SetActive(false);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            iTween.RotateTo(gameObject, new Vector3(0, 0, 0), 0.2f);
            iTween.MoveTo(gameObject, iTween.Hash("x", StartPosition.x,
                                               "y", StartPosition.y,
                                                "time", 0.3f,
            "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));
        }
    }
    public void OpenDrag()
    {
        isDrag = true;
        
    }

    void OnMouseDrag()
    {
        iTween.RotateTo(gameObject, new Vector3(0, 0, 75), 0.2f);
        gameObject.GetComponent<ScaleTo>().enabled = false;
        gameObject.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        if (isCollide)
            return;
				Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
				Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
				transform.position = curPosition;
        // Contact is tested against the Pointer's own collider, so the hint object is also the
        // target; it is hidden as soon as it is touched.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            Pointer.SetActive(false);
            isDrag = false;
            isCollide = true;
            gameObject.GetComponent<Animator>().enabled = true;
            gameObject.GetComponent<ScissorAnim>().enabled = true;
            gameObject.GetComponent<AudioSource>().enabled = true;
            // The first piece moves 2 seconds after contact; RemovePiece schedules each later
            // piece itself.
            Invoke("RemovePiece", 2);
        }
			}

    /// <summary>
    /// Moves child number count of the selected cloth, then increments count. Since count starts at
    /// 0, the calls move children 0 to 3 in order, and the fourth call ends the chain by calling
    /// onComplete instead of scheduling another run.
    /// </summary>
    public void RemovePiece()
    {
        // This guard stops any extra call once count has reached 4.
        if (count < 4)
        {
            if (count == 0)
            {
                // Pieces 0 and 1 go to x 2.46 and pieces 2 and 3 go to x -3.46. Within each pair
                // the pieces tilt 24 degrees in opposite directions, so the cut parts spread to
                // both sides.
                iTween.MoveTo(Clothes.transform.GetChild(GameManager.Instance.ClothId).transform.GetChild(count).gameObject, iTween.Hash(
             "x", 2.46f, "time", 0.5f, "easetype", iTween.EaseType.linear)); iTween.RotateTo(Clothes.transform.GetChild(GameManager.Instance.ClothId).transform.GetChild(count).gameObject, iTween.Hash(
            "z", 24f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }


            else if (count == 1)
            {
                iTween.MoveTo(Clothes.transform.GetChild(GameManager.Instance.ClothId).transform.GetChild(count).gameObject, iTween.Hash(
            "x", 2.46f, "time", 0.5f, "easetype", iTween.EaseType.linear)); iTween.RotateTo(Clothes.transform.GetChild(GameManager.Instance.ClothId).transform.GetChild(count).gameObject, iTween.Hash(
            "z", -24f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }
            else if (count == 2)
            {
                iTween.MoveTo(Clothes.transform.GetChild(GameManager.Instance.ClothId).transform.GetChild(count).gameObject, iTween.Hash(
             "x", -3.46f, "time", 0.5f, "easetype", iTween.EaseType.linear)); iTween.RotateTo(Clothes.transform.GetChild(GameManager.Instance.ClothId).transform.GetChild(count).gameObject, iTween.Hash(
            "z", 24f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }
            else if (count == 3)
            {
                iTween.MoveTo(Clothes.transform.GetChild(GameManager.Instance.ClothId).transform.GetChild(count).gameObject, iTween.Hash(
           "x", -3.46f, "time", 0.5f, "easetype", iTween.EaseType.linear)); iTween.RotateTo(Clothes.transform.GetChild(GameManager.Instance.ClothId).transform.GetChild(count).gameObject, iTween.Hash(
            "z", -24f, "time", 0.5f, "easetype", iTween.EaseType.linear));

            }
            // Example: after the call for piece 3, count becomes 4, so onComplete runs at once
            // rather than after another 2.4 second wait.
            count = count + 1;
            if (count == 4)
                onComplete();
            else
                Invoke("RemovePiece", 2.4f);
        }
    }

    void onComplete()
    {
        // With the cut finished, ScissorAnim, the sound and, further down, the Animator are
        // switched off.
        gameObject.GetComponent<ScissorAnim>().enabled = false;
        gameObject.GetComponent<AudioSource>().enabled = false;
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        Baloons.SetActive(true);
        gameObject.GetComponent<Animator>().enabled = false;
        iTween.MoveTo(gameObject, iTween.Hash("x", -10f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // NextButton slides in to x 3.87, the same x that DressUp uses for its buttons.
        iTween.MoveTo(NextButton, iTween.Hash("x", 3.87f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // Destroying this component ends mouse handling, while the tween carries the scissors to x
        // -10.
        Destroy(gameObject.GetComponent<DragScissor>());
        
    }

}
