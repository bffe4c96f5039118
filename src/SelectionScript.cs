/*
 * Runs a character-selection screen: on start it logs analytics and shows the Loading object when
 * an interstitial call returns true. A character click stores its id, parsed from the clicked
 * object's name, in GameManager, moves Mark over it and slides Next into view, and Next or Back
 * loads another scene.
 */
using UnityEngine;
using Firebase.Analytics;
public class SelectionScript : MonoBehaviour {

	public GameObject Mark;
	public GameObject Next;
	public GameObject Loading;

	// Use this for initialization
	void Start () {
		FirebaseAnalytics.LogEvent("CharacterSelection");
		FirebaseAnalytics.SetCurrentScreen("CharacterSelection", "CharacterSelection");
		UnityEngine.Analytics.Analytics.CustomEvent("Level_2");
		if(DMAD.Instance.ShowInterstitial("2")){
			Loading.SetActive(true);
		}
	}
	public void onCharacterClick(GameObject Chr)
	{

		// int.Parse throws if the clicked object's name is not numeric; any id other than 0 or 1
		// falls to the right-hand position below.
		GameManager.Instance.CharacterId = int.Parse(Chr.name);
		if(GameManager.Instance.CharacterId == 0)
		{
			Mark.transform.position = new Vector3(-3.07f, -0.14f, 0f);
			Mark.SetActive(true);
		}
		else if(GameManager.Instance.CharacterId == 1)
		{
			Mark.transform.position = new Vector3(-0.14f, -0.14f, 0f);
			Mark.SetActive(true);
		}
		else 
		{
			Mark.transform.position = new Vector3(3.12f, -0.14f, 0f);
			Mark.SetActive(true);
		}
		
		iTween.MoveTo(Next,iTween.Hash("x",4.01f,"time",0.5f,"easetype",iTween.EaseType.linear));
	}
	public void onNextClick()
	{
		FirebaseAnalytics.LogEvent("CharacterSelection");
		// The event name uses the id plus one, so id 2 gives "Level_2_3_3".
		UnityEngine.Analytics.Analytics.CustomEvent("Level_2_"+(GameManager.Instance.CharacterId+1)+"_3");
		Application.LoadLevel("ClothSelection");
	}
	public void onBackClick()
	{
		Application.LoadLevel("MainMenu");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
