// The host's part of the building scene, as the Unity scene holds it: builds the
// scene's objects and fills their fields, wires each button to its ButtonClick, runs
// frames of 1/60 s on typed commands and tells what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Orbit, floor stepping and panorama tests below call their interval checks through this class, so
/// a change here affects them all.
/// </summary>
public class BuildingScene
{
    /// <summary>
    /// One frame of simulated time; Do's wait command turns seconds into a whole number of these
    /// frames.
    /// </summary>
    public const float FrameTime = 1f / 60f;
    /// <summary>
    /// The number of frames a drag is spread over, so each frame moves the pointer by a tenth of
    /// the requested distance.
    /// </summary>
    private const int DragFrames = 10;
    /// <summary>
    /// Apartment count per floor, from the first floor up. Its length of 8 sets how many plan
    /// arrays are built below and, plus one, the 9 floor objects. The largest value, 12, matches
    /// the 12 list rows.
    /// </summary>
    private static readonly int[] apartamentsOnFloor = { 5, 12, 12, 9, 8, 7, 6, 2 };

    public readonly Main main;
    public readonly Apartaments apartaments;
    public readonly Panorama panorama;
    public readonly TouchRotation sphere;
    /// <summary>
    /// Every clickable object with its handler, in creation order. Click runs the first shown one
    /// whose name matches, which is how the two objects both named Back button are told apart.
    /// </summary>
    private readonly List<KeyValuePair<GameObject, Action<GameObject>>> buttons = new List<KeyValuePair<GameObject, Action<GameObject>>>();
    /// <summary>
    /// Panels listed by Screen, in creation order, whenever they are active in the hierarchy.
    /// </summary>
    private readonly List<GameObject> panels = new List<GameObject>();

    public BuildingScene()
    {
        // Clears the static behaviour list, coroutines, input and requests left by an earlier
        // scene, so Player.Frame drives only the components created below.
        Player.Reset();
        // One object carries all three scene scripts, so they share one transform: the starting
        // position and angles set here are the view that main.transform reports.
        GameObject rig = new GameObject("Camera rig", typeof(Main), typeof(Apartaments), typeof(Panorama));
        rig.transform.position = new Vector3(0, 40, -60);
        rig.transform.eulerAngles = new Vector3(60, 120, 0);
        main = rig.GetComponent<Main>();
        apartaments = rig.GetComponent<Apartaments>();
        panorama = rig.GetComponent<Panorama>();
        panorama.mainCamera = new GameObject("Main Camera");
        panorama.mainCamera.transform.parent = rig.transform;

        // Floor objects are named Floor 1 to Floor 9; index i holds floor i + 1.
        main.floors = new GameObject[apartamentsOnFloor.Length + 1];
        for (int i = 0; i < main.floors.Length; i++)
        {
            main.floors[i] = new GameObject("Floor " + (i + 1));
        }

        // The default canvas has no parent, so it is a root; hiding it hides every panel and
        // button made under it.
        GameObject canvas = Panel("Default canvas", null);
        main.mainPanel = Panel("Main panel", canvas);
        main.floorUI = Child("Floor label", main.mainPanel).AddComponent<Text>();
        Button("Button_Up", main.mainPanel, main.ButtonClick);
        Button("Button_Down", main.mainPanel, main.ButtonClick);
        Button("Back button", main.mainPanel, main.ButtonClick);

        main.apartamentsPanel = Panel("Apartaments panel", canvas);
        main.apTransform = (RectTransform)main.apartamentsPanel.transform;
        // The arrow text sits on a child of the list panel's own close button and starts as <.
        main.apButtonText = Child("Text", Button("Button_Ap_X", main.apartamentsPanel, main.ButtonClick)).AddComponent<Text>();
        main.apButtonText.text = "<";
        main.textApartamentsUI = new Text[12];
        apartaments.apartamentsObjects = new GameObject[12];
        // Twelve rows, the most any floor has. Each row's first child holds the label text and its
        // second the colour image, the order Screen reads them in.
        for (int i = 0; i < 12; i++)
        {
            GameObject row = Button("Button_Apartament_" + i, main.apartamentsPanel, main.ButtonClick);
            main.textApartamentsUI[i] = Child("Text", row).AddComponent<Text>();
            Child("Image", row).AddComponent<Image>();
            apartaments.apartamentsObjects[i] = row;
        }

        main.infoPanel = Panel("Info panel", canvas);
        // Main and Apartaments both point to this same Text.
        main.infoUI = apartaments.apartamentInfoUi = Child("Text", main.infoPanel).AddComponent<Text>();
        apartaments.apartamentInfoImage = Child("Plan", main.infoPanel).AddComponent<Image>();
        Button("Button_Info_X", main.infoPanel, main.ButtonClick);
        // These four sit directly on the default canvas rather than in a panel, so hiding a single
        // panel leaves them shown.
        foreach (string name in new[] { "Button_Ap1", "Button_Ap2", "Button_Ap3", "Button_Entrance" })
        {
            Button(name, canvas, main.ButtonClick);
        }

        // The inspector's floor plans: a blank sprite for each apartment.
        for (int floor = 1; floor <= apartamentsOnFloor.Length; floor++)
        {
            Sprite[] plans = new Sprite[apartamentsOnFloor[floor - 1]];
            for (int i = 0; i < plans.Length; i++)
            {
                plans[i] = new Sprite { name = "Plan " + floor + "-" + i };
            }
            // Each floor's plans go into a public field found by name, apartamentsImageFloor_1 to
            // apartamentsImageFloor_8. If a field is missing, GetField gives null and the SetValue
            // call throws.
            typeof(Apartaments).GetField("apartamentsImageFloor_" + floor).SetValue(apartaments, plans);
        }

        // The sphere carries its own TouchRotation, so that script gets Start and Update only
        // while the sphere is active.
        panorama.panoramaObject = new GameObject("Panorama sphere", typeof(Renderer), typeof(TouchRotation));
        panorama.panoramaRenderer = panorama.panoramaObject.GetComponent<Renderer>();
        sphere = panorama.panoramaObject.GetComponent<TouchRotation>();
        panorama.defaultCanvas = canvas;
        // A second root, so it can be shown while the default canvas is hidden.
        panorama.panoramaCanvas = Panel("Panorama canvas", null);
        Button("Panorama_X", panorama.panoramaCanvas, main.ButtonClick);
        // This Back button goes to the sphere's handler, not Main's. Click reaches it only while
        // the main panel's Back button, made earlier, is hidden.
        Button("Back button", panorama.panoramaCanvas, sphere.ButtonClick);
        panorama.panoramaObject.SetActive(false);
        // Both start hidden, so TouchRotation gets no Start or Update until the sphere is shown.
        panorama.panoramaCanvas.SetActive(false);

        // One frame runs at once, so Start has run on the behaviours whose objects are active
        // before the first command or screen.
        Run(1);
    }

    // Runs one command: click NAME, drag DX DY, press KEY, release KEY, touches N or wait SECONDS.
    // Returns what the host has to say of it, or "".
    public string Do(string line)
    {
        // words picks the command, but the argument keeps the rest of the line with its inner
        // spaces. So click Back button looks up the name Back button.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
        switch (words.Length > 0 ? words[0] : "")
        {
            case "click":
                return Click(argument);
            case "drag":
                // A missing number throws IndexOutOfRangeException and a bad one FormatException;
                // the program loop reports both as unreadable.
                Drag(Number(words[1]), Number(words[2]));
                return "";
            case "press":
            case "release":
                // The key name must match a KeyCode member exactly, or Enum.Parse throws
                // ArgumentException. The change takes effect in the frame run below, where
                // GetKeyDown sees a press for that one frame only.
                Input.SetKey(Enum.Parse<KeyCode>(argument), words[0] == "press");
                break;
            case "touches":
                Input.touchCount = int.Parse(argument);
                break;
            case "wait":
                // Seconds become whole frames: wait 0.45 gives 27 frames and wait 3 gives 180. A
                // wait under half a frame runs none.
                Run((int)Math.Round(Number(argument) / FrameTime));
                return "";
            default:
                return "commands: click NAME, drag DX DY, press KEY, release KEY, touches N, wait SECONDS";
        }
        // press, release and touches only change input, so one frame runs here for the scene to
        // see the change.
        Run(1);
        return "";
    }

    public string Screen()
    {
        StringBuilder screen = new StringBuilder();
        screen.AppendLine("view at " + main.transform.position + ", turned " + main.transform.eulerAngles);
        // Reports the number of active floor objects, written as a range from floor 1.
        screen.AppendLine("floors shown: 1 to " + main.floors.Count(floor => floor.activeSelf));
        screen.AppendLine("panels shown: " + string.Join(", ", panels.Where(panel => panel.activeInHierarchy).Select(panel => panel.name)));
        if (main.mainPanel.activeInHierarchy)
        {
            screen.AppendLine("floor label: " + main.floorUI.text);
        }
        if (main.apartamentsPanel.activeInHierarchy)
        {
            screen.AppendLine("list at x " + main.apTransform.localPosition.x.ToString(CultureInfo.InvariantCulture) + ", arrow " + main.apButtonText.text);
            foreach (GameObject row in apartaments.apartamentsObjects.Where(row => row.activeSelf))
            {
                // Child 1 is the row's Image and child 0 its Text, in the order the constructor
                // adds them. The colour prints as six hex digits, e.g. 209, 255, 6 out of 255
                // gives #D1FF06.
                Color color = row.transform.GetChild(1).GetComponent<Image>().color;
                screen.AppendLine("  " + row.transform.GetChild(0).GetComponent<Text>().text + "  #" + Hex(color.r) + Hex(color.g) + Hex(color.b));
            }
        }
        if (main.infoPanel.activeInHierarchy)
        {
            Image plan = apartaments.apartamentInfoImage;
            screen.AppendLine("info: " + apartaments.apartamentInfoUi.text + ", " + plan.sprite.name + ", size " + plan.rectTransform.sizeDelta);
        }
        if (panorama.panoramaObject.activeInHierarchy)
        {
            screen.AppendLine("panorama " + panorama.panoramaRenderer.material.mainTexture.name + ", sphere turned " + sphere.transform.eulerAngles);
        }
        // A scene load is reported once: the request is cleared after it is written, so the next
        // screen does not repeat it.
        if (Player.sceneRequested != null)
        {
            screen.AppendLine("scene " + Player.sceneRequested + " loads");
            Player.sceneRequested = null;
        }
        if (Player.quitRequested)
        {
            screen.AppendLine("quit");
        }
        return screen.ToString();
    }

    private string Click(string name)
    {
        foreach (KeyValuePair<GameObject, Action<GameObject>> button in buttons)
        {
            // A hidden match is passed over, so a name shared by two buttons reaches the first one
            // currently shown. No match at all gives the not-shown reply, which the tests treat as
            // failure.
            if (button.Key.name == name && button.Key.activeInHierarchy)
            {
                button.Value(button.Key);
                // One frame follows the handler so its effects are in place before the screen is
                // read.
                Run(1);
                return "";
            }
        }
        return name + " is not shown";
    }

    // Presses the left button, moves the pointer by dx, dy over a few frames, and lets go.
    private void Drag(float dx, float dy)
    {
        // The button is held for a frame before any motion, so the press lands as a button-down in
        // a frame of its own.
        Input.SetKey(KeyCode.Mouse0, true);
        Run(1);
        for (int i = 0; i < DragFrames; i++)
        {
            // drag 100 -100 moves the pointer by 10, -10 in each of the 10 frames, 100, -100 in
            // all.
            Input.mousePosition += new Vector3(dx / DragFrames, dy / DragFrames, 0);
            Run(1);
        }
        // Released, then one more frame runs so the scene sees the button up.
        Input.SetKey(KeyCode.Mouse0, false);
        Run(1);
    }

    private static void Run(int frames)
    {
        // Stops early once the scene has asked to quit, so no frames run after Escape.
        for (int i = 0; i < frames && !Player.quitRequested; i++)
        {
            Player.Frame(FrameTime);
        }
    }

    private static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    private static string Hex(float channel)
    {
        // A channel from 0 to 1 becomes two hex digits: 1 gives FF and 6/255 gives 06.
        return ((int)Math.Round(channel * 255)).ToString("X2");
    }

    private GameObject Panel(string name, GameObject parent)
    {
        GameObject panel = Child(name, parent);
        panels.Add(panel);
        return panel;
    }

    private GameObject Button(string name, GameObject parent, Action<GameObject> onClick)
    {
        GameObject button = Child(name, parent);
        buttons.Add(new KeyValuePair<GameObject, Action<GameObject>>(button, onClick));
        return button;
    }

    private static GameObject Child(string name, GameObject parent)
    {
        // Every UI object gets a RectTransform; a null parent makes it a root.
        GameObject child = new GameObject(name, typeof(RectTransform));
        child.transform.parent = parent?.transform;
        return child;
    }
}
