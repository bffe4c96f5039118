/*
 * Grows child 0's x scale to 1 over three seconds, then hides this object through the iTween
 * callback SetLoadingFalse.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	void Start () {
        iTween.ScaleTo(gameObject.transform.GetChild(0).gameObject, iTween.Hash("x", 1, "time", 3f, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete", "SetLoadingFalse"));
	}

    public void SetLoadingFalse()
    {
        gameObject.SetActive(false);
    }
}
