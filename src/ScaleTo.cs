/*
 * Makes an object pulse. Each frame it shrinks x and y by Speed until y reaches ScaleDown, then
 * grows them by Speed until x reaches ScaleUp, and repeats; z is set to 0.
 */
using UnityEngine;

public class ScaleTo : MonoBehaviour {
    private bool isScalein = true;
    private bool isScaleOut;
    public float ScaleUp;
    public float ScaleDown;
    public float Speed;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (isScalein)
        {
            // Example: from scale 1 with Speed 0.01 and ScaleDown 0.9, the shrink phase lasts
            // about 10 frames.
            gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x - Speed, gameObject.transform.localScale.y - Speed, 0);
            if (gameObject.transform.localScale.y <= ScaleDown)
            {
                isScalein = false;
                isScaleOut = true;
            }
        }
        if (isScaleOut)
        {
            gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x + Speed, gameObject.transform.localScale.y + Speed, 0);
            if (gameObject.transform.localScale.x >= ScaleUp)
            {
                isScalein = true;
                isScaleOut = false;
            }
        }
	}
}
