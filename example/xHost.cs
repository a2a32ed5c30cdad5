// The start: a console host that does the Unity player's part with the engine stand-in. It builds
// a scene's objects under the names the scripts look up, runs frames, presses keys, clicks rows
// and prints the scene.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using Spine.Unity;

public static class xHost
{
    /// <summary>
    /// The order is the build order: LoadScene(int) takes the name at that index and buildIndex is
    /// the position here, so Title is 0 and KeyConfig is 5. KeyConfig has no case in build, so it
    /// gets only the Canvas.
    /// </summary>
    public static readonly string[] scenes = { "Title", "Select", "Prologue", "GameMain", "Ending", "KeyConfig" };

    static void Main(string[] _args)
    {
        if (_args.Length == 0)
        {
            System.Console.WriteLine("usage: SCENE [FRAMES | KEY | saveN | loadN]...   SCENE: " + string.Join(", ", scenes));
            return;
        }
        // start only queues the scene, which is built in the first frame run. A saveN or loadN
        // step therefore needs a number step before it: with "GameMain save2" Find searches an
        // empty scene.
        start(_args[0]);
        for (int i = 1; i < _args.Length; i++) step(_args[i]);
        // Ten frames after the last step let a queued scene change or a key's effect take hold
        // before the print.
        run(10);
        print_scene();
    }

    public static void start(string _scene)
    {
        // Both must be set before the first frame, since load_pending reads the build list and
        // calls builder.
        SceneManager.scenes_in_build = scenes;
        SceneManager.builder = build;
        SceneManager.LoadScene(_scene);
    }

    public static void run(int _frames)
    {
        for (int i = 0; i < _frames; i++) PlayerLoop.frame();
    }

    /// <summary>
    /// A number runs that many frames, a KeyCode name holds that key down for one frame and up for
    /// the next, saveN and loadN click row N of the save or load list.
    /// </summary>
    public static void step(string _step)
    {
        int n;
        if (int.TryParse(_step, out n)) run(n);
        else if (_step.StartsWith("save") || _step.StartsWith("load"))
        {
            // The digits after the four-letter prefix pick the child, so load3 clicks the fourth
            // LoadRow, whose number is 3. Find only sees active objects, and a row number past the
            // list throws.
            string list = _step.StartsWith("save") ? "Content" : "LoadContent";
            GameObject.Find(list).transform.GetChild(int.Parse(_step.Substring(4))).GetComponent<LoadStatus>().click_point();
        }
        else
        {
            // Enum.Parse throws for a name this KeyCode lacks. The frame's end copies held into
            // the previous set, so GetKeyDown is true in the first frame only and the second frame
            // sees the key up.
            KeyCode key = System.Enum.Parse<KeyCode>(_step);
            Input.held.Add(key);
            run(1);
            Input.held.Remove(key);
            run(1);
        }
    }

    static GameObject add(string _name, GameObject _parent)
    {
        GameObject g = new GameObject(_name);
        // A null parent leaves the object at the root. The parent setter also adds it to the child
        // list that GetChild and print_object walk.
        g.transform.parent = _parent?.transform;
        return g;
    }

    static T add<T>(string _name, GameObject _parent) where T : Component, new()
    {
        return add(_name, _parent).AddComponent<T>();
    }

    static AudioClip clip(string _name) { return new AudioClip { name = _name }; }

    /// <summary>
    /// Creates a scene's objects, as the scene file does in the player.
    /// </summary>
    public static void build(string _scene)
    {
        // This runs after the frame has been counted and the scene cleared, so the printed frame
        // is the first one the new scene runs in.
        System.Console.WriteLine("frame " + Time.frameCount + ": scene " + _scene);
        GameObject canvas = add("Canvas", null);
        switch (_scene)
        {
            case "Title":
                add<Image>("NewGame", canvas);
                add<Image>("LoadGame", canvas);
                add<Image>("KeyConfig", canvas);
                add<Image>("screenMask", canvas);
                GameObject title = add("GameObject", canvas);
                add("Panel", title);
                title.AddComponent<xTitle>();
                GameObject camera = add("Main Camera", null);
                camera.AddComponent<xDisplay_init>();
                camera.AddComponent<ReloadSceneOnKeyDown>();
                camera.AddComponent<frameRate>();
                break;

            case "Select":
                add<Image>("Button", canvas);
                add<Image>("Button1", canvas);
                add<Image>("Button2", canvas);
                add<xSelect>("GameObject", null);
                break;

            case "Prologue":
                add<Prologue>("GameObject", null);
                break;

            case "GameMain":
                add<xGameMain>("GameMain", null);
                // the save row prefab, under an inactive holder as an asset is outside the scene
                GameObject prefabs = add("prefabs", null);
                // While the holder is inactive, Find skips the row and the frame loop never wakes
                // its LoadStatus. Instantiate copies only the active row, to the root, so the
                // copies run.
                prefabs.SetActive(false);
                GameObject row = add("SaveRow", prefabs);
                row.AddComponent<LoadStatus>();
                GameObject panel = add("Panel", row);
                add<TextMeshProUGUI>("place", panel);
                add<TextMeshProUGUI>("time", panel);
                add<Image>("Image", row);

                GameObject save = add("SaveGame", canvas);
                save.AddComponent<AudioSource>();
                xSaveGame list = save.AddComponent<xSaveGame>();
                list.pre_sample = row;
                list.wav1 = clip("wav1");
                add("Content", save);
                add<Scrollbar>("Scrollbar Vertical", save);

                xLoadGame load = add<xLoadGame>("LoadGame", canvas);
                GameObject rows = add("LoadContent", load.gameObject);
                // One row per save slot (15), each given its slot index as number, so GetChild(N)
                // in step reaches slot N.
                for (int i = 0; i < xGlobal.filename.Length; i++)
                {
                    LoadStatus s = add<LoadStatus>("LoadRow", rows);
                    s.number = i;
                    s.mother2 = load;
                }
                break;

            case "Ending":
                GameObject ending = add("Ending", null);
                ending.AddComponent<AudioSource>();
                ending.AddComponent<xSound_fio>();
                Ending e = ending.AddComponent<Ending>();
                e.wav1 = clip("wav1");
                e.wav2 = clip("wav2");
                e.mus1 = clip("mus1");
                add<SkeletonAnimation>("anim", canvas);
                foreach (string n in new[] { "txt1", "txt2", "txt3", "txt4", "txt5" }) add<TextMeshProUGUI>(n, canvas);
                foreach (string n in new[] { "mask", "mask2", "mask3" }) add<Image>(n, canvas);
                break;
        }
    }

    public static void print_scene()
    {
        System.Console.WriteLine("scene " + SceneManager.GetActiveScene().name + " at frame " + Time.frameCount
            + ", screen " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full screen" : " window"));
        // Stage and hp max are read from xGameMain.thisClass only while GameMain is the active
        // scene.
        System.Console.WriteLine("  play time " + xGlobal.play_time + " frames" + (SceneManager.GetActiveScene().name != "GameMain" ? ""
            : ", stage " + xGameMain.thisClass.nowStage + ", hp max " + xGameMain.thisClass.hpMax + (xGameMain.hold ? ", held" : "")));
        // The roots are the parentless objects in creation order, including the inactive prefabs
        // holder and copies placed at the root.
        foreach (GameObject g in SceneManager.GetActiveScene().GetRootGameObjects()) print_object(g, "  ");
    }

    static void print_object(GameObject _obj, string _indent)
    {
        // The mark shows only the object's own flag, so a child under an inactive parent prints
        // unmarked.
        string line = _indent + _obj.name + (_obj.activeSelf ? "" : " (inactive)");
        Image image = _obj.GetComponent<Image>();
        if (image != null) line += " image " + image.color;
        TextMeshProUGUI text = _obj.GetComponent<TextMeshProUGUI>();
        if (text != null) line += " text \"" + text.text + "\" " + text.color;
        Scrollbar bar = _obj.GetComponent<Scrollbar>();
        if (bar != null) line += " scroll " + bar.value;
        SkeletonAnimation anim = _obj.GetComponent<SkeletonAnimation>();
        if (anim != null) line += " animation " + anim.state.current;
        AudioSource sound = _obj.GetComponent<AudioSource>();
        if (sound != null) line += " sound " + sound.clip?.name + (sound.isPlaying ? " playing" : "") + " volume " + sound.volume;
        System.Console.WriteLine(line);
        for (int i = 0; i < _obj.transform.childCount; i++) print_object(_obj.transform.GetChild(i).gameObject, _indent + "  ");
    }
}
