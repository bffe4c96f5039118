/*
 * Runs the cloth-selection and stitching screen as stages that advance through button callbacks.
 * The first Next click slides the Tools row in and moves the Next button off-screen. Once
 * DragCloth has set GameManager.Instance.ClothId and slid Next back, the following click swaps the
 * cutting view for the sewing machine showing that cloth. Tapping the wheel runs the machine
 * animations and sound, and StopAnim ends them 8.5 seconds later and returns Next, which then
 * loads DressUpScene because Bar is hidden.
 */
using UnityEngine;
using UnityEngine.Analytics;
using Firebase.Analytics;

public class ClothSelection : MonoBehaviour
{
	public GameObject BackPopUp;
	public GameObject Loading1;
	public GameObject Tools;
	public GameObject NextButton;
	public GameObject Clothes;
	public GameObject Bar;
	public GameObject FullLine;
	public GameObject Machine;
	public GameObject CuttingClothes;
	public GameObject MachineClothes;
	public GameObject MachinePointer;
	public GameObject StarParticle;
	public GameObject Baloons;
	public GameObject Loading;

	/// <summary>
	/// Logs the screen to both analytics services; the custom event embeds CharacterId plus one, so
	/// character 0 logs Level_2_1_3, and the Loading overlay shows when ShowInterstitial("3")
	/// returns true.
	/// </summary>
	void Start ()
	{
		FirebaseAnalytics.LogEvent("ClothSelection&stitchingScene");
		FirebaseAnalytics.SetCurrentScreen("ClothSelection&stitchingScene","ClothSelection&stitchingScene"); 
		Analytics.CustomEvent ("Level_2_"+(GameManager.Instance.CharacterId+1)+"_3");
		if (DMAD.Instance.ShowInterstitial ("3")) {
			Loading.SetActive(true);
		}
	}

	public void onBackClick ()
	{
		BackPopUp.SetActive (true);
	}
	public void Yes ()
	{
		Application.LoadLevel ("Selection");
	}
	public void No ()
	{
		BackPopUp.SetActive (false);
	}

	public void onNextClick ()
	{
		// Bar is hidden only after the machine stage has begun, so at that point Next leaves the
		// scene.
		if (!Bar.activeSelf) {
			Application.LoadLevel ("DressUpScene");
		} else {
			// Exact match on the starting height of -1.49; once Tools is moved to 0 this no longer
			// holds, so the following click takes the else branch.
			if (Tools.transform.position.y == -1.49f) {
				DMAD.Instance.LogScreen("Shower Selected"); 
				iTween.MoveTo (Tools, iTween.Hash ("y", 0.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo (Clothes, iTween.Hash ("y", -1.27f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo (NextButton, iTween.Hash ("x", 6.12f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			} else {
				
				if (DMAD.Instance.ShowInterstitial ("4")) {
					Loading1.SetActive(true);
				}
				Bar.SetActive (false);
				FullLine.SetActive (false);
				Machine.SetActive (true);
				CuttingClothes.SetActive (false);
				// ClothId must index an existing child of MachineClothes.
				MachineClothes.transform.GetChild (GameManager.Instance.ClothId).gameObject.SetActive (true);
				NextButton.transform.position = new Vector3 (6.12f, 1.39f, 0);
				MachinePointer.SetActive (true);
			}
		}
	}

	public void onWheelClick ()
	{
		DMAD.Instance.LogScreen("Sewing Machine Selected"); 
		// Reset to the origin so StopAnim can raise the balloons from there to y 16.8.
		Baloons.transform.position = new Vector3 (0, 0, 0);
		Baloons.SetActive (false);
		Machine.transform.GetChild (1).GetComponent<Animator> ().enabled = true;
		Machine.transform.GetChild (1).GetComponent<tk2dButton> ().enabled = false;
		Machine.transform.GetChild (2).GetComponent<Animator> ().enabled = true;
		MachineClothes.transform.GetChild (GameManager.Instance.ClothId).GetComponent<Animator> ().enabled = true;
		MachinePointer.SetActive (false);
		Machine.GetComponent<AudioSource> ().enabled = true;
		// StopAnim undoes every animator and the audio enabled above.
		Invoke ("StopAnim", 8.5f);
	}

	public void StopAnim ()
	{
		Machine.GetComponent<AudioSource> ().enabled = false;
		// Turning the particle off and then on restarts it each time.
		StarParticle.SetActive (false);
		StarParticle.SetActive (true);
		Baloons.SetActive (true);
		iTween.MoveTo (Baloons, iTween.Hash ("y", 16.8f, "time", 1.5f, "easetype", iTween.EaseType.linear));
		Baloons.GetComponent<AudioSource> ().Play ();
		Machine.transform.GetChild (1).GetComponent<Animator> ().enabled = false;
		Machine.transform.GetChild (2).GetComponent<Animator> ().enabled = false;
		MachineClothes.transform.GetChild (GameManager.Instance.ClothId).GetComponent<Animator> ().enabled = false;
		iTween.MoveTo (NextButton, iTween.Hash ("x", 3.87f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}

	void Update ()
	{

	}
}
