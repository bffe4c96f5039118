/*
 * Swaps visibility between this object's renderer and child 0's renderer every 0.2 seconds, with
 * Start and Change each scheduling the other through Invoke.
 */
using UnityEngine;

public class ScissorAnim : MonoBehaviour {

	void Start () {
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        gameObject.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
        Invoke("Change", 0.2f);
       
	}

    void Change()
    {
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        gameObject.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
        Invoke("Start", 0.2f);
    }

	void Update () {
	
	}
}
