/*
 * Runs the dress-up scene in two phases, makeup first and then clothing. Start shows the character
 * and cloth chosen in GameManager and sets a default hair and lips for each character. Each item
 * handler parses the clicked button's name as a child index, shows only that child of its group
 * and sets a flag. Update slides NextButton in once eyes, lips, hair and flowers are all picked,
 * and slides CameraButton in once top, pants, shoes and purse are all picked. onNextClick switches
 * to the clothing panels and clears every flag, and onCameraClick hides the editing UI and shows
 * the frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;
using UnityEngine.Analytics;

public class DressUp : MonoBehaviour {
    public GameObject NextMommyPopUp;
    public GameObject MakeUp;
    public GameObject Dressing;
    public GameObject Buttons;
    public GameObject DressButton;
    public GameObject Fram;
    public GameObject Bar;
    public GameObject Eyes;
    public GameObject Lips;
    public GameObject Hairs;
    public GameObject Flowers;
    public GameObject Tops;
    public GameObject Pents;
    public GameObject Shoes;
    public GameObject Purses;
    public GameObject NextButton;
    public GameObject BackButton;
    public GameObject CameraButton;
    public GameObject Baloons;
    public GameObject Characters;
    public GameObject StarParticle;
    public GameObject Loading;
    public GameObject Loading2;
    private int count;
    private bool isEyes;
    private bool isLips;
    private bool isHairs;
    private bool isFlowers;
    private bool isTop;
    private bool isPent;
    private bool isShoe;
    private bool isPurse;
    /// <summary>
    /// MoveButton lets Update move a button only once per phase. It is cleared after a move and set
    /// again by onNextClick.
    /// </summary>
    private bool MoveButton = true;

    void Start()
    {
        FirebaseAnalytics.LogEvent("DressUPscene");
        // The event name embeds the character index plus one, so CharacterId 0 logs as
        // Level_2_1_4.
        Analytics.CustomEvent("Level_2_" + (GameManager.Instance.CharacterId + 1) + "_4");
        // Loading is shown only when ShowInterstitial returns true.
        if (DMAD.Instance.ShowInterstitial("5"))
        {
            Loading.SetActive(true);
        }
        // These child indexes come from GameManager, so Characters must have a child at
        // CharacterId and Tops a child at ClothId.
        Characters.transform.GetChild(GameManager.Instance.CharacterId).gameObject.SetActive(true);
        Tops.transform.GetChild(GameManager.Instance.ClothId).gameObject.SetActive(true);
        // CharacterId 0, 1 and 2 each get a preset hair and lips child; any other id keeps
        // whatever the scene already has active.
        if (GameManager.Instance.CharacterId == 0)
        {
            Hairs.transform.GetChild(0).gameObject.SetActive(true);
            Lips.transform.GetChild(4).gameObject.SetActive(true);
        }
        if (GameManager.Instance.CharacterId == 1)
        {
            Hairs.transform.GetChild(2).gameObject.SetActive(true);
            Lips.transform.GetChild(4).gameObject.SetActive(true);
        }
        if (GameManager.Instance.CharacterId == 2)
        {
            Hairs.transform.GetChild(1).gameObject.SetActive(true);
            Lips.transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    public void onMUButtonClick(GameObject ClickedButton)
    {
        // Button names must be plain integers, since int.Parse throws on any other name. A number
        // with no matching child hides every child of MakeUp.
        int MUButtonId = int.Parse(ClickedButton.name);
        for (int i = 0; i < MakeUp.transform.childCount; i++)
        {
            if (i == MUButtonId)
            {
                MakeUp.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
                MakeUp.transform.GetChild(i).gameObject.SetActive(false);

        }
        // Opening a category turns the star effect off, and picking an item turns it back on.
        StarParticle.SetActive(false);
     
    }

    /// <summary>
    /// Uses the same select-one pattern over Eyes and sets isEyes, one of the four makeup flags
    /// Update waits for. Picking again in the same group leaves the flag set, so repeated picks
    /// count once.
    /// </summary>
    public void onEyesClick(GameObject Eye)
    {
        int EyesId = int.Parse(Eye.name);
        for (int i = 0; i < Eyes.transform.childCount; i++)
        {
            if (i == EyesId)
            {
                Eyes.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
                Eyes.transform.GetChild(i).gameObject.SetActive(false);

        }
        StarParticle.SetActive(true);
        isEyes = true;
    }

    public void onLipsClick(GameObject Lip)
    {
        int LipsId = int.Parse(Lip.name);
        for (int i = 0; i < Lips.transform.childCount; i++)
        {
            if (i == LipsId)
            {
                Lips.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
                Lips.transform.GetChild(i).gameObject.SetActive(false);


        }
        StarParticle.SetActive(true);
        isLips = true;
    }

    public void onHairsClick(GameObject Hair)
    {
        int HairsId = int.Parse(Hair.name);
        for (int i = 0; i < Hairs.transform.childCount; i++)
        {
            if (i == HairsId)
            {
                Hairs.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
                Hairs.transform.GetChild(i).gameObject.SetActive(false);


        }
        StarParticle.SetActive(true);
        isHairs = true;
    }

    public void onFlowersClick(GameObject Flower)
    {
        int flowerId = int.Parse(Flower.name);
        for (int i = 0; i < Flowers.transform.childCount; i++)
        {
            if (i == flowerId)
            {
                Flowers.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
                Flowers.transform.GetChild(i).gameObject.SetActive(false);


        }
        StarParticle.SetActive(true);
        isFlowers = true;
    }

    public void onDUButtonClick(GameObject ClickedButton)
    {
        int DUButtonId = int.Parse(ClickedButton.name);
        for (int i = 0; i < Dressing.transform.childCount; i++)
        {
            if (i == DUButtonId)
            {
                Dressing.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
                Dressing.transform.GetChild(i).gameObject.SetActive(false);

        }
        StarParticle.SetActive(false);
    }

    public void onTopClick(GameObject Top)
    {
        int topId = int.Parse(Top.name);
        for (int i = 0; i < Tops.transform.childCount; i++)
        {
            if (i == topId)
            {
                Tops.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
                Tops.transform.GetChild(i).gameObject.SetActive(false);


        }
        // Turning the particle off and then on restarts it even when it is already showing.
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        isTop = true;
    }
    public void onPentsClick(GameObject Pent)
    {
        int pentsId = int.Parse(Pent.name);
        for (int i = 0; i < Pents.transform.childCount; i++)
        {
            if (i == pentsId)
            {
                Pents.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
                Pents.transform.GetChild(i).gameObject.SetActive(false);

        }
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        isPent = true;
    }
    public void onShoesClick(GameObject Shoe)
    {
        int shoeId = int.Parse(Shoe.name);
        for (int i = 0; i < Shoes.transform.childCount; i++)
        {
            if (i == shoeId)
            {
                Shoes.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
                Shoes.transform.GetChild(i).gameObject.SetActive(false);


        }
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        isShoe = true;
    }

    public void onPursesClick(GameObject Purse)
    {
        int purseId = int.Parse(Purse.name);
        for (int i = 0; i < Purses.transform.childCount; i++)
        {
            if (i == purseId)
            {
                Purses.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
                Purses.transform.GetChild(i).gameObject.SetActive(false);


        }
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        isPurse = true;
    }


    public void onNextClick()
    {
        // Switches to clothing: the makeup and category buttons are hidden, and Dressing is shown
        // with all its panels closed until a category is picked.
        MakeUp.SetActive(false);
        Dressing.SetActive(true);
        Buttons.SetActive(false);
        DressButton.SetActive(true);
        NextButton.SetActive(false);
        for (int i = 0; i < Dressing.transform.childCount; i++)
        {
            Dressing.transform.GetChild(i).gameObject.SetActive(false);
        }
        // All eight flags are cleared so the clothing phase starts fresh. The makeup flags stay
        // false from here, so NextButton is not moved again.
        isLips = false;
        isHairs = false;
        isFlowers = false;
        isEyes = false;
        isTop = false;
        isPent = false;
        isShoe = false;
        isPurse = false;
        // Re-arms Update so it can move CameraButton.
        MoveButton = true;
    }

    public void onCameraClick()
    {
        // Loading2 is shown only when the call returns true.
        if (DMAD.Instance.ShowInterstitial("6"))
        {
            Loading2.SetActive(true);
        }
        // Final view: the balloons and the frame are on, and every editing control is off,
        // including BackButton.
        Baloons.SetActive(true);
        Dressing.SetActive(false);
        Bar.SetActive(false);
        Fram.SetActive(true);
        DressButton.SetActive(false);
        CameraButton.SetActive(false);
        BackButton.SetActive(false);
    }

    public void onBackClick()
    {
        // Returns to the ClothSelection scene. The picks made here are lost, but GameManager's ids
        // remain.
        Application.LoadLevel("ClothSelection");
    }

    public void onMoreFunClick()
    {
        NextMommyPopUp.SetActive(true);
    }
    public void Yes()
    {
        // Yes on NextMommyPopUp goes to the Selection scene, while No only closes the popup.
        Application.LoadLevel("Selection");
    }
    public void No()
    {
        NextMommyPopUp.SetActive(false);
    }

    public void onRateUsClick()
    {
        // Opens whatever address ShowRateUs returns.
        Application.OpenURL(DMAD.Instance.ShowRateUs());
    }
    void Update()
    {
        if (MoveButton)
        {
            // This runs every frame while MoveButton is true. Either group completing moves its
            // button to x 3.87 and stops further checks until onNextClick.
            if (isLips && isHairs && isFlowers && isEyes)
            {
                iTween.MoveTo(NextButton, iTween.Hash("x", 3.87f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                MoveButton = false;
            }

            // Because onNextClick cleared the makeup flags, only this test can pass in the
            // clothing phase.
            if (isTop && isPent && isPurse && isShoe)
            {
                iTween.MoveTo(CameraButton, iTween.Hash("x", 3.87f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                MoveButton = false;
            }
        }
    }


}
