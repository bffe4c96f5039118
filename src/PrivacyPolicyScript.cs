/*
 * Shows a policy panel until it is accepted; the accepted flag stored through PlayerPreFX then
 * makes Awake skip the panel and load scene 1 directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute {
	public MonoPInvokeCallbackAttribute(System.Type type) {
	}
}

public class PrivacyPolicyScript : MonoBehaviour {

	public GameObject Panel;
	void Awake () {

		if(PlayerPreFX.GetBool("ACCEPT_POLICY"))
		{
			Panel.SetActive(false);
			SceneManager.LoadScene(1);
		}
	}

	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	public void AcceptPolicy()
	{
		PlayerPreFX.SetBool("ACCEPT_POLICY",true);
		SceneManager.LoadScene(1);
	}

	public void readMore()
	{
		// Opens the policy page in the default browser.
		Application.OpenURL("http://www.studio-games.example/privacy-policy/");
	}
}
