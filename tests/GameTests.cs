/*
 * Runs jobs of the example's scenes through Program.Run, with the same command lines a player
 * would type, and checks objects through Engine.Find. Load queues a scene by name and runs two
 * frames, one that builds it and one that wakes and starts its scripts. The Wash, Iron, Mark and
 * Cut arrays are the mouse moves of the four tool steps, replayed in that order since each tool is
 * locked until the step before it ends. Engine and GameManager.Instance keep their state between
 * tests, so tests set the GameManager fields they depend on and run one at a time. Output swaps
 * Console.Out to catch what the stubs print.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job through the example's scenes, driven by the example's own commands.
/// </summary>
public class GameTests
{
    /// <summary>
    /// The second drag to the same point holds the mouse still for 150 frames, 2.5 s at 60 a
    /// second, above patch 0 at x −1, then the same above patch 1 at x 1.
    /// </summary>
    static readonly string[] Wash = { "press Shower", "drag -1 0 20", "drag -1 0 150", "drag 1 0 20", "drag 1 0 150", "release" };
    static readonly string[] Iron = { "press Iron", "drag -1 -1 20", "drag -1 -1 150", "drag 1 -1 20", "drag 1 -1 150", "release" };
    /// <summary>
    /// Mark and Cut take their tool to the Pointer's point (0, −1) over 30 frames.
    /// </summary>
    static readonly string[] Mark = { "press Chak", "drag 0 -1 30", "release" };
    static readonly string[] Cut = { "press Scissor", "drag 0 -1 30", "release" };

    /// <summary>
    /// Register appends to Engine's static scene list, so it runs once for the class, not per test.
    /// </summary>
    static GameTests() { Scenes.Register(); }

    static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Engine.Frame();
        // The first frame builds the scene at its end; the second runs Awake, Start and one
        // Update.
        Engine.Frame();
    }

    static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Program.Run(line);
    }

    static string Output(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // finally puts the console back even when the action throws, so a failing test doesn't
        // swallow later output.
        try { act(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    static GameObject Find(string name) { return Engine.Find(name); }
    static GameObject Child(string name, int index) { return Find(name).transform.GetChild(index).gameObject; }
    static float X(string name) { return Find(name).transform.position.x; }
    static float Alpha(GameObject sprite) { return sprite.GetComponent<tk2dSprite>().color.a; }
    /// <summary>
    /// A tool counts as usable when both its collider and its ScaleTo pulse are on, as Scenes.Tool
    /// sets for the Shower.
    /// </summary>
    static bool Usable(string tool) { return Find(tool).GetComponent<BoxCollider>().enabled && Find(tool).GetComponent<ScaleTo>().enabled; }

    static void LoadCloth(int clothId)
    {
        Load("ClothSelection");
        // Drags the cloth to the Pointer, then waits 30 frames before the tool steps.
        Run("press Cloth" + clothId, "drag 0 -1 20", "release", "wait 0.5");
    }

    [Fact]
    public void PrivacyGateAsksOnceThenIsPassed()
    {
        // With no prefs file every PlayerPrefs int reads 0, as on a first start.
        File.Delete(Engine.prefsFile);
        Load("PrivacyPolicy");
        Assert.True(Find("Panel").activeSelf);
        Assert.Contains("Application.OpenURL http://www.studio-games.example/privacy-policy/", Output(() => Run("click PrivacyPolicyScript.readMore")));
        Run("click PrivacyPolicyScript.AcceptPolicy");
        Assert.NotNull(Find("MainMenu"));

        // The next start: scene 0 again.
        SceneManager.LoadScene(0);
        Engine.Frame();
        // Taken between the building frame and the waking frame; once the scene changes, Find no
        // longer returns it, but the reference still reads activeSelf.
        GameObject panel = Find("Panel");
        Engine.Frame();
        Assert.False(panel.activeSelf);
        Engine.Frame();
        Assert.NotNull(Find("MainMenu"));
    }

    [Fact]
    public void MainMenuButtonsAndExitPrompt()
    {
        // Set false first so the check below shows the menu turned it on.
        GameManager.Instance.isShowAd = false;
        string start = Output(() => Load("MainMenu"));
        Assert.Contains("Analytics.CustomEvent Level_1", start);
        Assert.Contains("DMAD.ShowInterstitial 1", start);
        Assert.True(Find("Loading").activeSelf);
        Assert.True(GameManager.Instance.isShowAd);

        Run("key Escape");
        Assert.True(Find("ExitScreen").activeSelf);
        Run("key Escape");
        Assert.False(Find("ExitScreen").activeSelf);
        Run("key Escape", "click MainMenu.onNoClick");
        Assert.False(Find("ExitScreen").activeSelf);
        string pages = Output(() => Run("click MainMenu.onMoreFunClick", "click MainMenu.onRateUsClick"));
        Assert.Contains("Application.OpenURL http://www.studio-games.example/more-games/", pages);
        Assert.Contains("Application.OpenURL http://www.studio-games.example/rate-us/", pages);
        Run("click MainMenu.onYesClick");
        Assert.True(Engine.quitting);
        // quitting is static; it is cleared so the following commands and tests run on.
        Engine.quitting = false;
        Run("click MainMenu.onPlayClick");
        Assert.NotNull(Find("SelectionScript"));
    }

    [Fact]
    public void CharacterChoice()
    {
        Load("Selection");
        // The button name "2" picks character 2; 0.6 s is 36 frames for the moves to end.
        Run("click SelectionScript.onCharacterClick 2", "wait 0.6");
        Assert.Equal(2, GameManager.Instance.CharacterId);
        Assert.True(Find("Mark").activeSelf);
        Assert.Equal(3.12f, X("Mark"));
        Assert.Equal(4.01f, X("Next"));
        Assert.Contains("Analytics.CustomEvent Level_2_3_3", Output(() => Run("click SelectionScript.onNextClick")));
        Assert.NotNull(Find("ClothSelection"));

        Load("Selection");
        Run("click SelectionScript.onBackClick");
        Assert.NotNull(Find("MainMenu"));
    }

    [Fact]
    public void ClothDroppedOnPointerIsChosen()
    {
        Load("ClothSelection");
        // Press puts the mouse on Cloth2 at world (3, 3); the 20-frame drag ends on the Pointer at
        // (0, −1).
        Run("press Cloth2", "drag 0 -1 20", "release");
        Assert.Equal(2, GameManager.Instance.ClothId);
        Assert.False(Find("Cloth0").activeSelf);
        Assert.False(Find("Cloth1").activeSelf);
        Assert.True(Find("Cloth2").activeSelf);
        Assert.False(Find("StarParticle").activeSelf);
        // The star shows only after a further second.
        Run("wait 1");
        Assert.True(Find("StarParticle").activeSelf);
        Assert.Equal(3.87f, X("NextButton"));
    }

    [Fact]
    public void ShowerWashesBothPatchesThenSwitchesOnTheIron()
    {
        LoadCloth(1);
        Assert.False(Usable("Iron"));
        Run(Wash);
        Assert.True(Alpha(Child("ShowerEffect", 0)) >= 1 && Alpha(Child("ShowerEffect", 1)) >= 1);
        Assert.True(Usable("Iron"));
        Run("wait 0.6");
        Assert.Equal(-10f, X("Shower"));
    }

    [Fact]
    public void IronDriesThePatchesAndShowsTheIronedCloth()
    {
        LoadCloth(1);
        Run(Wash);
        Run(Iron);
        Assert.True(Alpha(Child("ShowerEffect", 0)) <= 0 && Alpha(Child("ShowerEffect", 1)) <= 0);
        Assert.True(Alpha(Child("IronClothes", 1)) > 0.99f);
        Assert.Equal(0f, Alpha(Child("IronClothes", 0)));
        Assert.True(Usable("Chak"));
    }

    [Fact]
    public void ChalkDrawsTheFourLinesThenSwitchesOnTheScissor()
    {
        LoadCloth(2);
        Run(Wash);
        Run(Iron);
        Run(Mark);
        Assert.True(Child("CuttingClothes", 2).activeSelf);
        Assert.False(Child("FullLine", 0).activeSelf);
        Run("wait 1.5");
        Assert.True(Child("FullLine", 0).activeSelf);
        Assert.False(Child("FullLine", 1).activeSelf);
        Assert.False(Usable("Scissor"));
        Run("wait 4.5");
        for (int i = 0; i < 4; i++)
            Assert.True(Child("FullLine", i).activeSelf && !Child("DottedLine", i).activeSelf);
        Assert.True(Usable("Scissor"));
    }

    [Fact]
    public void ScissorCutsFourPiecesOffThenShowsNext()
    {
        LoadCloth(0);
        Run(Wash);
        Run(Iron);
        Run(Mark);
        // 6.1 s lets the chalk's 6 s, checked in the chalk test, finish before the scissor is
        // pressed.
        Run("wait 6.1");
        Run(Cut);
        GameObject cloth = Child("CuttingClothes", 0);
        Assert.True(Find("Scissor").GetComponent<ScissorAnim>().enabled);
        Run("wait 2.6");
        // 2.6 s after the cut, piece 0 is at x 2.46 and piece 1 is still at 0; by 5 s piece 1 is
        // out too; by 10 s piece 3 is at −3.46 and Baloons shows.
        Assert.Equal(2.46f, cloth.transform.GetChild(0).position.x);
        Assert.Equal(0f, cloth.transform.GetChild(1).position.x);
        Run("wait 2.4");
        Assert.Equal(2.46f, cloth.transform.GetChild(1).position.x);
        Assert.False(Find("Baloons").activeSelf);
        Run("wait 5");
        Assert.Equal(-3.46f, cloth.transform.GetChild(3).position.x);
        Assert.True(Find("Baloons").activeSelf);
        Assert.False(Find("Scissor").GetComponent<ScissorAnim>().enabled);
        Assert.Equal(3.87f, X("NextButton"));
    }

    [Fact]
    public void NextInTwoStagesThenSewing()
    {
        GameManager.Instance.ClothId = 1;
        Assert.Contains("DMAD.ShowInterstitial 3", Output(() => Load("ClothSelection")));
        Assert.True(Find("Loading").activeSelf);
        Run("click ClothSelection.onNextClick", "wait 0.6");
        // The first Next lifts Tools from y −1.49 to 0 and Clothes to −1.27; the second shows the
        // machine with cloth 1.
        Assert.Equal(0f, Find("Tools").transform.position.y);
        Assert.Equal(-1.27f, Find("Clothes").transform.position.y);
        Assert.True(Find("Bar").activeSelf);

        Assert.Contains("DMAD.ShowInterstitial 4", Output(() => Run("click ClothSelection.onNextClick")));
        Assert.True(Find("Loading1").activeSelf && Find("Machine").activeSelf && Child("MachineClothes", 1).activeSelf);
        Assert.False(Find("Bar").activeSelf);
        Assert.Equal(6.12f, X("NextButton"));
        Run("click ClothSelection.onWheelClick", "wait 8.3");
        // Machine child 1 is the Wheel, whose Animator is on 8.3 s after the click and off by 10.3
        // s.
        Assert.True(Child("Machine", 1).GetComponent<Animator>().enabled);
        Assert.False(Find("Baloons").activeSelf);
        Run("wait 2");
        Assert.False(Child("Machine", 1).GetComponent<Animator>().enabled);
        Assert.Equal(16.8f, Find("Baloons").transform.position.y);
        Assert.Equal(3.87f, X("NextButton"));

        Run("click ClothSelection.onBackClick");
        Assert.True(Find("BackPopUp").activeSelf);
        Run("click ClothSelection.No");
        Assert.False(Find("BackPopUp").activeSelf);
        Run("click ClothSelection.onNextClick");
        Assert.NotNull(Find("DressUp"));
        // onNextClick left for the DressUp scene, so ClothSelection is loaded again for the Yes
        // path.
        Load("ClothSelection");
        Run("click ClothSelection.Yes");
        Assert.NotNull(Find("SelectionScript"));
    }

    [Fact]
    public void MakeUpShowsTheChosenOnesAndPicksThenNext()
    {
        GameManager.Instance.CharacterId = 1;
        GameManager.Instance.ClothId = 2;
        Load("DressUpScene");
        // CharacterId 1 and ClothId 2 pick the character and the top; Hairs 2 and Lips 4 show at
        // start too.
        Assert.True(Child("Characters", 1).activeSelf && Child("Tops", 2).activeSelf);
        Assert.True(Child("Hairs", 2).activeSelf && Child("Lips", 4).activeSelf);
        Assert.False(Child("Characters", 0).activeSelf || Child("Hairs", 0).activeSelf || Child("Lips", 0).activeSelf);
        Run("click DressUp.onMUButtonClick 2");
        Assert.True(Child("MakeUp", 2).activeSelf && !Child("MakeUp", 0).activeSelf);
        Run("click DressUp.onEyesClick 1", "click DressUp.onLipsClick 0", "click DressUp.onHairsClick 1", "wait 0.6");
        Assert.True(Child("Lips", 0).activeSelf && !Child("Lips", 4).activeSelf && Child("Hairs", 1).activeSelf);
        // Next stays at 6.12 after eyes, lips and hair, and slides to 3.87 only once a flower is
        // picked.
        Assert.Equal(6.12f, X("NextButton"));
        Run("click DressUp.onFlowersClick 2", "wait 0.6");
        Assert.True(Child("Flowers", 2).activeSelf);
        Assert.Equal(3.87f, X("NextButton"));
    }

    [Fact]
    public void DressingAndPhoto()
    {
        Load("DressUpScene");
        Run("click DressUp.onNextClick", "click DressUp.onDUButtonClick 1");
        Assert.True(Find("Dressing").activeSelf && Child("Dressing", 1).activeSelf && !Find("MakeUp").activeSelf);
        Run("click DressUp.onTopClick 0", "click DressUp.onPentsClick 1", "click DressUp.onShoesClick 2", "wait 0.6");
        Assert.True(Child("Pents", 1).activeSelf && Child("Shoes", 2).activeSelf);
        Assert.Equal(6.12f, X("CameraButton"));
        Run("click DressUp.onPursesClick 0", "wait 0.6");
        Assert.Equal(3.87f, X("CameraButton"));

        Assert.Contains("DMAD.ShowInterstitial 6", Output(() => Run("click DressUp.onCameraClick")));
        Assert.True(Find("Fram").activeSelf && Find("Baloons").activeSelf && Find("Loading2").activeSelf);
        Assert.False(Find("Dressing").activeSelf || Find("Bar").activeSelf || Find("CameraButton").activeSelf || Find("BackButton").activeSelf);
        Assert.Contains("rate-us", Output(() => Run("click DressUp.onRateUsClick")));
        Run("click DressUp.onMoreFunClick");
        Assert.True(Find("NextMommyPopUp").activeSelf);
        Run("click DressUp.No");
        Assert.False(Find("NextMommyPopUp").activeSelf);
        Run("click DressUp.Yes");
        Assert.NotNull(Find("SelectionScript"));
        Load("DressUpScene");
        Run("click DressUp.onBackClick");
        Assert.NotNull(Find("ClothSelection"));
    }

    [Fact]
    public void LoadingBarFillsInThreeSecondsThenHides()
    {
        Load("MainMenu");
        GameObject bar = Child("Loading", 0);
        Run("wait 1.5");
        // Half full at 1.5 s, then full and hidden by 3.1 s.
        Assert.InRange(bar.transform.localScale.x, 0.45f, 0.55f);
        Assert.True(Find("Loading").activeSelf);
        Run("wait 1.6");
        Assert.Equal(1f, bar.transform.localScale.x);
        Assert.False(Find("Loading").activeSelf);
    }

    [Fact]
    public void HintPulsesBetweenScaleDownAndScaleUp()
    {
        Load("ClothSelection");
        float least = 1, most = 0;
        // 60 frames are one second, long enough for the Shower's pulse to reach both ends; the
        // locked Iron keeps its 0.5.
        for (int i = 0; i < 60; i++)
        {
            Engine.Frame();
            least = Math.Min(least, Find("Shower").transform.localScale.x);
            most = Math.Max(most, Find("Shower").transform.localScale.x);
        }
        Assert.InRange(least, 0.445f, 0.455f);
        Assert.InRange(most, 0.545f, 0.555f);
        Assert.Equal(0.5f, Find("Iron").transform.localScale.x);
    }

    [Fact]
    public void KeptAcrossScenes()
    {
        Load("MainMenu");
        GameObject first = Find("DontDestoryObject");
        // Renamed so that Find after the next MainMenu load can tell the kept first copy from a
        // new one; the name is restored before DressUpScene.
        first.name = "first";
        Load("Selection");
        Run("click SelectionScript.onCharacterClick 2", "click SelectionScript.onNextClick");
        // The click's frame built ClothSelection at its end; this frame wakes it before the press.
        Engine.Frame();
        Run("press Cloth1", "drag 0 -1 20", "release");
        Load("MainMenu");
        Assert.Null(Find("DontDestoryObject"));
        Assert.Same(first, Find("first"));
        first.name = "DontDestoryObject";
        Load("DressUpScene");
        // DressUpScene shows Character 2 and Top 1, the picks made above, so those picks carried
        // across the scene loads.
        Assert.True(Child("Characters", 2).activeSelf && Child("Tops", 1).activeSelf);
    }

    [Fact]
    public void ClothReleasedAwayFromPointerGoesHomeAndChoosesNothing()
    {
        GameManager.Instance.ClothId = 0;
        Load("ClothSelection");
        // (5, −3) is far from the Pointer; half a second later Cloth2 is back at x 3 and ClothId
        // stays at the 0 set first.
        Run("press Cloth2", "drag 5 -3 10", "release", "wait 0.5");
        Assert.Equal(0, GameManager.Instance.ClothId);
        Assert.Equal(3f, X("Cloth2"));
        Assert.True(Find("Cloth0").activeSelf);
        Assert.Equal(6.12f, X("NextButton"));
    }

    [Fact]
    public void PressWhileToolGoesHomeIsIgnored()
    {
        Load("ClothSelection");
        // The second press comes while the Shower is going home and opens no Pointer; after 0.5 s
        // a press works again.
        Run("press Shower", "drag -4 4 5", "release", "press Shower");
        Assert.False(Find("Pointer").activeSelf);
        Run("release", "wait 0.5", "press Shower");
        Assert.True(Find("Pointer").activeSelf);
    }

    [Fact]
    public void ToolsTakeNoDragBeforeTheStepBeforeEnds()
    {
        Load("ClothSelection");
        foreach (string tool in new[] { "Iron", "Chak", "Scissor" })
        {
            float home = X(tool);
            // A locked tool's disabled collider means Engine sends it no mouse message, so it
            // stays home and the Pointer stays hidden.
            Run("press " + tool, "drag 0 -1 10", "release");
            Assert.Equal(home, X(tool));
            Assert.False(Find("Pointer").activeSelf);
        }
    }
}
