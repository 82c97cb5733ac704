/*
 * Builds one of four scenes from the game's script classes, wiring each public field by hand, and
 * then drives them through PlayerLoop as a host for text commands. The constructor picks a scene
 * builder and calls PlayerLoop.Load only after that builder has created every object and set every
 * field. Do parses one command, writes the shared static state of Input and Physics, steps one or
 * more frames, and undoes held input afterwards. Look reports what each active object shows. It
 * also empties each active AudioSource's played list, so a sound is reported by only one look.
 * Time is counted in frames: Run turns seconds into frames of Time.deltaTime.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ProBuilder2.Common;
using ProBuilder2.Examples;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for one scene: builds it from the scripts' classes with every public field
/// wired as the scene holds it, runs the player loop at 1/60 s a frame, feeds the input of each command
/// and prints what the player sees and hears.
/// </summary>
public class Host
{
    /// <summary>
    /// Program checks its argument against this list before it constructs Host, so the
    /// constructor's default branch is reached only when Host is built directly with another name.
    /// </summary>
    public static readonly string[] Scenes = { "office", "huecube", "highlight", "mouselook" };

    public Host(string scene)
    {
        // With the invariant culture, numbers in Look are formatted with a dot, as in 0.50, on any
        // machine, which matches the invariant parsing in Do.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // NewScene comes before any Make call, and Load comes after the switch.
        PlayerLoop.NewScene();
        switch (scene)
        {
            case "office": BuildOffice(); break;
            case "huecube": Make("HueCube").AddComponent<HueCube>(); break;
            case "highlight":
                Make("Main Camera").AddComponent<Camera>();
                GameObject mover = Make("Mover");
                mover.AddComponent<CapsuleCollider>();
                mover.AddComponent<HighlightNearestFace>();
                break;
            case "mouselook":
                GameObject camera = Make("Camera");
                camera.AddComponent<Camera>();
                camera.AddComponent<CameraControlScript>();
                break;
            default: throw new ArgumentException("unknown scene " + scene);
        }
        PlayerLoop.Load();
    }

    public GameObject Find(string name)
    {
        // Names are not checked for uniqueness, so a duplicate name resolves to the first match in
        // PlayerLoop.objects; an unknown name gives null.
        return PlayerLoop.objects.FirstOrDefault(o => o.name == name);
    }

    /// <summary>
    /// The parent is set before localPosition, so x, y and z are offsets from the parent; for
    /// example, Knob at (0.2, 0, 0) under Radio at (0.4, 0.8, 0.4).
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent == null ? null : parent.transform;
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    /// <summary>
    /// Sets the world rotation from pitch about x and yaw about y, with no roll.
    /// </summary>
    static GameObject View(string name, float x, float y, float z, float pitch, float yaw)
    {
        GameObject o = Make(name, null, x, y, z);
        o.transform.rotation = Quaternion.Euler(pitch, yaw, 0f);
        return o;
    }

    /// <summary>
    /// The Collider is what a click command requires and what Physics.Raycast can return; the
    /// Outline is what Look reports as "outlined" while it is enabled.
    /// </summary>
    static GameObject Clickable(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject o = Make(name, parent, x, y, z);
        o.AddComponent<Collider>();
        o.AddComponent<Outline>();
        return o;
    }

    /// <summary>
    /// Look prints a TextMesh only when its text is not blank, so labels made with an empty string
    /// stay silent until a script writes to them.
    /// </summary>
    static GameObject Label(string name, string text, GameObject parent = null)
    {
        GameObject o = Make(name, parent);
        o.AddComponent<TextMesh>().text = text;
        return o;
    }

    static AudioSource Speaker(string name, GameObject parent = null)
    {
        return Make(name, parent).AddComponent<AudioSource>();
    }

    static GameObject ClipBoard(string name, float x)
    {
        GameObject board = Clickable(name, null, x, 0.8f, 0.3f);
        ClipBoardScript script = board.AddComponent<ClipBoardScript>();
        GameObject text = Make(name + "Text", board);
        text.AddComponent<TextMesh>();
        // The text child carries both a TextMesh and a Renderer, and the script receives only the
        // renderer.
        script.TextRenderer = text.AddComponent<Renderer>();
        script.ArrowLeft = Label(name + "ArrowLeft", "<", board);
        script.ArrowRight = Label(name + "ArrowRight", ">", board);
        return board;
    }

    static void BuildOffice()
    {
        Make("RaportManager").AddComponent<RaportManager>();

        GameObject canvas = Make("Canvas");
        CanvasTweener tweener = canvas.AddComponent<CanvasTweener>();
        tweener.Blackout = Make("Blackout", canvas).AddComponent<Image>();
        tweener.Blackout.color = Color.black;
        tweener.DayText = Make("DayText", canvas).AddComponent<Text>();
        Image tutorialBackground = Make("TutorialBackground", canvas).AddComponent<Image>();
        tutorialBackground.color = new Color(0f, 0f, 0f, 0.6f);
        Text tutorialText = Make("TutorialText", canvas).AddComponent<Text>();

        GameObject radio = Clickable("Radio", null, 0.4f, 0.8f, 0.4f);
        RadioTextConverter converter = radio.AddComponent<RadioTextConverter>();
        GameObject transmission = Make("Transmission", radio);
        converter.freqTextLong = transmission.AddComponent<TextMesh>();
        transmission.AddComponent<Renderer>();
        // The radio controller and the converter share one TextMesh, so both write to the same
        // transmission text.
        radio.AddComponent<RadioControllerScript>().m_RadioScreenText = converter.freqTextLong;
        converter.freqDisplayText = Label("FrequencyDisplay", string.Empty, radio).GetComponent<TextMesh>();
        converter.currentFreqText = Label("StationText", string.Empty, radio).GetComponent<TextMesh>();
        converter.radioKnob = Make("Knob", radio, 0.2f, 0f, 0f);
        converter.radioKnob.AddComponent<Outline>();
        converter.goodSound = Speaker("ClearSound", radio);
        converter.badSound = Speaker("NoiseSound", radio);

        GameObject managerObject = Make("OfficeManager");
        OfficeManagerScript manager = managerObject.AddComponent<OfficeManagerScript>();
        manager.m_CanvasTweener = tweener;
        manager.m_MissionObjectives = ClipBoard("MissionObjectives", -0.4f);
        manager.m_Report = ClipBoard("Report", -0.1f);
        manager.m_Radio = radio;
        manager.RadioOutlineParent = radio;
        manager.m_Plane = Clickable("RadioScreen", radio, 0f, 0.1f, 0f);
        manager.m_RadioOnOffButton = Clickable("OnOffSwitch", radio, 0.15f, 0.05f, 0f);
        manager.m_RadioInterventionButton = Clickable("InterventionButton", radio, 0.1f, -0.05f, 0f);
        manager.m_RadioIgnoreButton = Clickable("IgnoreButton", radio, 0.2f, -0.05f, 0f);
        manager.m_LightButton = Clickable("Lamp", null, 0.6f, 0.9f, 0.5f);
        // The lamp is both the light button and the light switch, just as the radio is both
        // m_Radio and RadioOutlineParent.
        manager.m_LightSwitch = manager.m_LightButton;
        Make("Desk", null, 0f, 0.75f, 0.4f).AddComponent<Collider>();

        manager.m_Camera = View("Camera", 0f, 1.3f, -0.4f, 25f, 0f);
        manager.m_Camera.AddComponent<Camera>();
        // CameraDefault starts at exactly the same pose as the live Camera.
        manager.m_CameraDefault = View("CameraDefault", 0f, 1.3f, -0.4f, 25f, 0f);
        manager.m_CameraRadio = View("CameraRadio", 0.4f, 1.1f, 0f, 35f, 0f);
        manager.m_CameraObjectives = View("CameraObjectives", -0.25f, 1.2f, 0.2f, 80f, 0f);
        manager.m_CameraReports = View("CameraReports", -0.1f, 1.2f, 0.2f, 80f, 0f);

        manager.XboxX = Label("XboxX", "(X)");
        manager.XboxY = Label("XboxY", "(Y)");
        manager.XboxA = Label("XboxA", "(A)");

        manager.Source = Speaker("Speaker", managerObject);
        manager.PrompterSource = Speaker("PrompterSpeaker", managerObject);
        manager.ObjectivesClip = new AudioClip("clipboard", 0.5f);
        manager.RadioClip = new AudioClip("chair", 0.5f);
        manager.LampClip = new AudioClip("lamp click", 0.3f);
        manager.DayStartClip = new AudioClip("new day", 2f);
        manager.TurnOn = new AudioClip("switch on", 0.3f);
        manager.TurnOff = new AudioClip("switch off", 0.3f);
        manager.TurnOnOff = new AudioClip("button", 0.3f);
        manager.Prompter = new AudioClip("typewriter", 0.2f);
        manager.TutorialText = tutorialText;
        manager.TutorialBackground = tutorialBackground;

        // Both room lights start at intensity 0.5.
        manager.m_Lights = new[] { Make("CeilingLight").AddComponent<Light>(), Make("DeskLight").AddComponent<Light>() };
        foreach (Light light in manager.m_Lights)
            light.intensity = 0.5f;

        GameObject music = Make("Music");
        music.AddComponent<OfficeMusic>().Music = music.AddComponent<AudioSource>();
        music.GetComponent<AudioSource>().clip = new AudioClip("office music", 180f);

        GameObject graph = Make("Graph");
        graph.AddComponent<LineRenderer>();
        graph.AddComponent<GraphMaker>();

        AnnoyingLightScript flicker = Make("FlickeringLamp").AddComponent<AnnoyingLightScript>();
        flicker.m_Light = Make("FlickeringLight", flicker.gameObject);
        flicker.m_Light.AddComponent<Light>().intensity = 0.8f;
        // The flicker ranges are 2 to 6 flickers, 2 to 6 seconds between bursts and 0.05 to 0.2
        // seconds for each flicker.
        flicker.m_MinFlickers = 2;
        flicker.m_MaxFlickers = 6;
        flicker.m_MinBetweenTime = 2f;
        flicker.m_MaxBetweenTime = 6f;
        flicker.m_MinTime = 0.05f;
        flicker.m_MaxTime = 0.2f;
    }

    /// <summary>Runs one command line and returns what it prints.</summary>
    public string Do(string line)
    {
        // Empty entries are dropped, so "  wait   2" works, and a blank line returns nothing
        // without running a frame.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return string.Empty;
        // The remaining words are joined with single spaces, so an object name containing spaces
        // must be typed with one space between its words.
        string rest = string.Join(" ", words.Skip(1));
        // seconds starts at 0 because paths such as press never call Seconds.
        float value, seconds = 0f;
        KeyCode key;
        switch (words[0])
        {
            case "wait":
                if (!Seconds(words, 1, out seconds))
                    return "usage: wait S\n";
                // "wait 0" runs no frames.
                Run(seconds);
                return string.Empty;
            case "click":
                GameObject target = Find(rest);
                if (target == null)
                    return "no object named " + rest + "\n";
                if (target.GetComponent<Collider>() == null)
                    return rest + " cannot be clicked\n";
                // underPointer stays set after this frame; only a later click or a mouse command
                // changes it.
                Physics.underPointer = target.GetComponent<Collider>();
                Input.mouseUp = true;
                PlayerLoop.Frame();
                return string.Empty;
            case "press":
            case "hold":
                // Key names are matched without regard to case, and the usage text lists every
                // KeyCode except the first one, None.
                if (words.Length < 2 || !Enum.TryParse(words[1], true, out key) || (words[0] == "hold" && !Seconds(words, 2, out seconds)))
                    return "usage: " + words[0] + (words[0] == "hold" ? " KEY S" : " KEY") + "; keys: " + string.Join(", ", Enum.GetNames(typeof(KeyCode)).Skip(1)) + "\n";
                // The key counts as pressed this frame and held for the whole run; only its held
                // state is removed here.
                Input.keysDown.Add(key);
                Input.keysHeld.Add(key);
                // press steps one frame, while "hold Q 0.5" steps 30 frames with Q held.
                if (words[0] == "press")
                    PlayerLoop.Frame();
                else
                    Run(seconds);
                Input.keysHeld.Remove(key);
                return string.Empty;
            case "axis":
                if (words.Length < 3 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value) || !Seconds(words, 2, out seconds))
                    return "usage: axis V S\n";
                // For example, "axis 3 2" holds the axis at 1 for 120 frames and then returns it
                // to 0.
                Input.horizontal = Mathf.Clamp(value, -1f, 1f);
                Run(seconds);
                Input.horizontal = 0f;
                return string.Empty;
            case "button":
                // Button names are compared exactly, including case.
                if (!new[] { "XboxA", "XboxB", "XboxX", "XboxY" }.Contains(rest))
                    return "no pad button " + rest + "; buttons: XboxA, XboxB, XboxX, XboxY\n";
                Input.buttonsDown.Add(rest);
                PlayerLoop.Frame();
                return string.Empty;
            case "mouse":
                float y;
                if (words.Length < 3 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value) || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                    return "usage: mouse X Y\n";
                Input.mousePosition = new Vector3(value, y, 0f);
                // Clearing underPointer makes every later Raycast miss until the next click.
                Physics.underPointer = null;
                PlayerLoop.Frame();
                return string.Empty;
            case "skip":
                // The static Instance alone is not enough; this scene must also contain an object
                // named RaportManager.
                if (RaportManager.Instance == null || Find("RaportManager") == null)
                    return "this scene has no debug button\n";
                RaportManager.Instance.HACKNextTurn();
                PlayerLoop.Frame();
                return string.Empty;
            case "look":
                return Look();
            default:
                return "unknown command " + words[0] + "; commands: wait, click, press, hold, axis, button, mouse, skip, look\n";
        }
    }

    /// <summary>
    /// Returns false when the word is missing, unparsable or negative. NumberStyles.Float accepts
    /// "1e1" as 10, and "NaN" parses but fails the &gt;= 0 test.
    /// </summary>
    static bool Seconds(string[] words, int index, out float seconds)
    {
        seconds = 0f;
        return words.Length > index && float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0f;
    }

    static void Run(float seconds)
    {
        // The number of frames is seconds times 60, rounded. For example, 0.5 s gives 30 frames,
        // 0.01 s gives 1 frame, and 0.008 s gives 0 frames.
        int frames = (int)Math.Round(seconds / Time.deltaTime);
        for (int i = 0; i < frames; i++)
            PlayerLoop.Frame();
    }

    /// <summary>Each active object with what it shows: texts, alphas, lights, outlines, sounds,
    /// the camera, the chart and the coloured faces.</summary>
    public string Look()
    {
        StringBuilder screen = new StringBuilder(string.Format("at {0:0.00} s\n", Time.time));
        foreach (GameObject o in PlayerLoop.objects.Where(o => o.activeInHierarchy))
        {
            List<string> shows = new List<string>();
            // The filter keeps only the object's own components, so each component is listed once,
            // under its own object line.
            foreach (Component c in o.GetComponentsInChildren<Component>().Where(c => c.gameObject == o))
            {
                // The test order matters: a blank TextMesh or a disabled Outline falls through
                // without being reported.
                if (c is TextMesh mesh && mesh.text.Trim().Length > 0)
                    shows.Add("text:\n    " + mesh.text.TrimEnd().Replace("\n", "\n    "));
                else if (c is Text text)
                    shows.Add("text \"" + text.text.TrimEnd() + "\" alpha " + text.color.a.ToString("0.00"));
                else if (c is Image image)
                    shows.Add("image alpha " + image.color.a.ToString("0.00"));
                else if (c is Light light)
                    shows.Add("light " + light.intensity.ToString("0.00"));
                else if (c is Outline outline && outline.enabled)
                    shows.Add("outlined");
                else if (c is AudioSource source)
                {
                    if (source.played.Count > 0)
                        shows.Add("played " + string.Join(", ", source.played));
                    if (source.isPlaying)
                        shows.Add("playing at volume " + source.volume.ToString("0.00"));
                    // Clearing after reading means the next look shows only sounds played since
                    // this one. Objects that are inactive at look time keep their lists.
                    source.played.Clear();
                }
                else if (c is HighlightNearestFace)
                    shows.Add("at " + o.transform.position);
                else if (c is Camera)
                    shows.Add("camera at " + o.transform.position + " turned " + o.transform.rotation.eulerAngles);
                else if (c is LineRenderer chart && chart.positionCount > 0)
                    shows.Add("chart " + string.Join(" ", Enumerable.Range(0, chart.positionCount).Select(i => chart.GetPosition(i))));
                else if (c is pb_Object pb)
                    for (int i = 0; i < pb.faces.Length; i++)
                    {
                        // The centre is the object's position plus the mean of four corners (the
                        // 0.25). Only faces with at least one non-white corner are printed.
                        int[] corners = pb.faces[i].distinctIndices;
                        if (corners.Any(v => !pb.colors[v].Equals(Color.white)))
                            shows.Add("face " + i + " at " + (o.transform.position + corners.Aggregate(Vector3.zero, (s, v) => s + pb.vertices[v]) * 0.25f) + ": " + string.Join(" ", corners.Select(v => pb.colors[v])));
                    }
            }
            // Objects with nothing to show are left out entirely.
            if (shows.Count > 0)
                screen.Append(o.name + ": " + string.Join("; ", shows) + "\n");
        }
        return screen.ToString();
    }
}
