/*
 * Builds each scene in code. Register gives Engine the five builders in build index order. A
 * builder runs when its scene loads: it makes named placeholder objects with their parents, local
 * positions, active flags and the components that scripts and tests read, then attaches the
 * scene's script last, and Wire fills that script's public GameObject fields by name. Wire looks
 * objects up through Engine.Find, which returns the earliest match in Engine's list, kept objects
 * from earlier scenes included. So every named object must exist before the Wire call, and a kept
 * object shadows a new one of the same name.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The five scenes in build order, built in code as Unity's scene files would be: blank
/// placeholders named like the scripts' fields, wired, in the state the scripts expect at start.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Index 0 here is the scene Program loads first, and Application.LoadLevel maps these
        // names to their indexes.
        Engine.AddScene("PrivacyPolicy", PrivacyPolicy);
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("Selection", Selection);
        Engine.AddScene("ClothSelection", ClothSelection);
        Engine.AddScene("DressUpScene", DressUpScene);
    }

    static void PrivacyPolicy()
    {
        Make("Panel");
        Wire(Make("PrivacyPolicyScript").AddComponent<PrivacyPolicyScript>());
    }

    static void MainMenu()
    {
        Loading("Loading");
        Make("ExitScreen", active: false);
        Make("DontDestoryObject").AddComponent<DontDestoryObject>();
        Wire(Make("MainMenu").AddComponent<MainMenu>());
    }

    static void Selection()
    {
        Make("Mark", active: false);
        Make("Next", 6.12f, -3.5f);
        Loading("Loading");
        Wire(Make("SelectionScript").AddComponent<SelectionScript>());
    }

    static void ClothSelection()
    {
        GameObject clothes = Make("Clothes");
        // Cloth i sits at local x 3i − 3 under Clothes, so at −3, 0 and 3, all at y 3.
        for (int i = 0; i < 3; i++)
            Make("Cloth" + i, 3 * i - 3, 3, clothes);
        // The drop target; tests drag a cloth or tool to its point (0, −1).
        Make("Pointer", 0, -1, active: false).AddComponent<BoxCollider>();
        Make("NextButton", 6.12f, 1.39f);
        Make("StarParticle", active: false);
        Make("Bar");
        Make("BackPopUp", active: false);
        Loading("Loading");
        Loading("Loading1");
        GameObject tools = Make("Tools", 0, -1.49f);
        // Local positions add to the parent's: Shower is at world (−6, 3.5 − 1.49) = (−6, 2.01).
        GameObject shower = Make("Shower", -6, 3.5f, tools);
        // Water sits 1 below the Shower, so a Shower placed at (−1, 0) puts it at (−1, −1), on
        // patch 0.
        Make("Water", 0, -1, shower).AddComponent<BoxCollider>();
        Make("Drops", 0, -1, shower, false);
        GameObject iron = Make("Iron", -6, 1.5f, tools);
        GameObject chak = Make("Chak", -6, -0.5f, tools);
        Make("ChalkHand", parent: chak, active: false);
        GameObject scissor = Make("Scissor", -6, -2.5f, tools);
        Make("Blades", parent: scissor).AddComponent<MeshRenderer>();
        GameObject patches = Make("ShowerEffect", 0, -1);
        // Patch i is at world (2i − 1, −1), fully transparent, with a collider of its own.
        for (int i = 0; i < 2; i++)
            Sprite(Make(i.ToString(), 2 * i - 1, 0, patches)).AddComponent<BoxCollider>();
        GameObject ironed = Make("IronClothes", 0, -1);
        for (int i = 0; i < 3; i++)
            Sprite(Make(i.ToString(), parent: ironed));
        GameObject cutting = Group("CuttingClothes", 3);
        for (int i = 0; i < 3; i++)
            for (int piece = 0; piece < 4; piece++)
                Make("Piece" + piece, parent: cutting.transform.GetChild(i).gameObject);
        GameObject dotted = Make("DottedLine", active: false);
        for (int i = 0; i < 4; i++)
            Make(i.ToString(), parent: dotted);
        Group("FullLine", 4);
        GameObject machine = Make("Machine", active: false);
        Off<AudioSource>(machine);
        Make("Body", parent: machine);
        // Machine's children take indexes in creation order: Body 0, Wheel 1, Needle 2; the tests
        // read Wheel's Animator as child 1.
        Off<Animator>(Make("Wheel", parent: machine)).gameObject.AddComponent<tk2dButton>();
        Off<Animator>(Make("Needle", parent: machine));
        GameObject machineClothes = Group("MachineClothes", 3);
        for (int i = 0; i < 3; i++)
            Off<Animator>(machineClothes.transform.GetChild(i).gameObject);
        Make("MachinePointer", active: false);
        Make("Baloons", active: false).AddComponent<AudioSource>();

        // id is set after Wire to the cloth's index, matching the number in its Cloth name.
        for (int i = 0; i < 3; i++)
            Wire(clothes.transform.GetChild(i).gameObject.AddComponent<DragCloth>()).id = i;
        Tool(Wire(shower.AddComponent<DragShower>()), true);
        Tool(Wire(iron.AddComponent<DragIron>()), false);
        // renames pairs a field name with the object to give it: CuttinClothes gets
        // CuttingClothes, FullLines gets FullLine, IronedCloth gets IronClothes, UnIronedCloth
        // gets Clothes.
        Tool(Wire(chak.AddComponent<DragChok>(), "CuttinClothes", "CuttingClothes", "FullLines", "FullLine",
            "IronedCloth", "IronClothes", "UnIronedCloth", "Clothes"), false);
        Tool(Wire(scissor.AddComponent<DragScissor>(), "Clothes", "CuttingClothes"), false);
        Off<ScissorAnim>(scissor);
        // Added last so every object its fields name already exists for Wire.
        Wire(Make("ClothSelection").AddComponent<ClothSelection>());
    }

    static void DressUpScene()
    {
        Group("MakeUp", 4);
        Group("Dressing", 4, false);
        Make("Buttons");
        Make("DressButton", active: false);
        Make("Fram", active: false);
        Make("Bar");
        Group("Eyes", 3);
        Group("Lips", 5);
        Group("Hairs", 3);
        Group("Flowers", 3);
        Group("Tops", 3);
        Group("Pents", 3);
        Group("Shoes", 3);
        Group("Purses", 3);
        Group("Characters", 3);
        Make("NextButton", 6.12f, -3.5f);
        Make("CameraButton", 6.12f, -3.5f);
        Make("BackButton");
        Make("Baloons", active: false);
        Make("StarParticle", active: false);
        Make("NextMommyPopUp", active: false);
        Loading("Loading");
        Loading("Loading2");
        Wire(Make("DressUp").AddComponent<DressUp>());
    }

    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent?.transform);
        made.transform.localPosition = new Vector3(x, y, 0);
        // Set last; Engine.Frame wakes scripts only on objects active in the hierarchy, so a
        // script on an inactive object waits until the object is shown.
        made.SetActive(active);
        return made;
    }

    /// <summary>A parent whose hidden children are named by their index.</summary>
    static GameObject Group(string name, int count, bool active = true)
    {
        GameObject group = Make(name, active: active);
        // Children are named by index, so Child(name, i) in the tests and the child's name agree;
        // all start hidden.
        for (int i = 0; i < count; i++)
            Make(i.ToString(), parent: group, active: false);
        return group;
    }

    static GameObject Sprite(GameObject target)
    {
        // Alpha 0 makes the sprite start invisible; tests check it reaches 1 once washed.
        target.AddComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
        return target;
    }

    static T Off<T>(GameObject target) where T : Behaviour, new()
    {
        T component = target.AddComponent<T>();
        // Frame never calls Start or Update on a disabled script; tests read the flag of the
        // disabled Animator and ScissorAnim to see when they run.
        component.enabled = false;
        return component;
    }

    /// <summary>A loading overlay, hidden, with its bar as child 0.</summary>
    static void Loading(string name)
    {
        GameObject loading = Make(name, active: false);
        loading.AddComponent<LoadingScreen>();
        // Scale x 0 is an empty bar; the loading test expects it at 1 after about 3 s.
        Make("LoadingBar", parent: loading).transform.localScale = new Vector3(0, 1, 1);
    }

    /// <summary>A draggable tool; only the first is usable at start, the others wait for the step before.</summary>
    static void Tool(MonoBehaviour drag, bool usable)
    {
        GameObject tool = drag.gameObject;
        tool.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        // A disabled collider locks the tool: Engine sends mouse messages only to an object whose
        // BoxCollider is enabled.
        tool.GetComponent<BoxCollider>().enabled = usable;
        ScaleTo pulse = tool.AddComponent<ScaleTo>();
        pulse.enabled = usable;
        // The pulse runs between 0.45 and 0.55 around the 0.5 scale set above, as the hint test
        // checks over 60 frames.
        pulse.ScaleUp = 0.55f;
        pulse.ScaleDown = 0.45f;
        pulse.Speed = 0.005f;
        Off<Animator>(tool);
        Off<AudioSource>(tool);
        tool.AddComponent<MeshRenderer>();
    }

    /// <summary>
    /// Sets each public GameObject field to the object of the field's name, or of the name that
    /// follows it in renames.
    /// </summary>
    static T Wire<T>(T script, params string[] renames) where T : MonoBehaviour
    {
        // Only fields typed exactly GameObject are set, read from typeof(T), the type passed at
        // the call.
        foreach (FieldInfo field in typeof(T).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            int rename = Array.IndexOf(renames, field.Name);
            // Example: with renames ("Clothes", "CuttingClothes"), the field Clothes is found at
            // index 0 and gets the object named renames[1]; a field with no object of its name
            // gets null.
            field.SetValue(script, Engine.Find(rename >= 0 ? renames[rename + 1] : field.Name));
        }
        return script;
    }
}
