// The start: does the Unity player's part and no more. It builds the four scenes from the game's
// scripts on placeholder objects, loads Titel, feeds typed input and runs frames.
using System;
using System.Globalization;
using System.Linq;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using UnityEngine;

public static class Player
{
    /// <summary>
    /// Runs until standard input ends; a command that throws prints "? " and its message, and the
    /// loop goes on.
    /// </summary>
    public static void Main(string[] args)
    {
        Begin(args.Contains("--mobile"));
        string line;
        while ((line = Console.ReadLine()) != null)
            try { Do(line.Trim()); }
            catch (Exception e) { Console.WriteLine("? " + e.Message); }
    }

    /// <summary>
    /// The scenes must be registered before any level loads, because the frame that switches levels
    /// looks the builder up by name. LoadLevel only records Titel, and the Engine.Frame call here
    /// is what builds it, so Titel's scripts have not had Start yet when Begin returns.
    /// </summary>
    public static void Begin(bool mobile)
    {
        Globals.mobileVersion = mobile;
        Application.scenes["Titel"] = Titel;
        Application.scenes["Options"] = Options;
        Application.scenes["Gameplay"] = Gameplay;
        Application.scenes["Highscore"] = Highscore;
        Application.LoadLevel("Titel");
        Engine.Frame();
    }

    static void Titel()
    {
        var camera = Camera();
        Add<MenuClick>(camera, m => m.ExplosionBottle = Explosion());
        Add<Blende>(camera);
        Add<AntiAlias>(camera);
        Add<DiscoLight>(new GameObject("DiscoLight"));
        var manu = new GameObject("Manu");
        var animation = manu.AddComponent<Animation>();
        // Each dance name gets a state so that a lookup in the Animation's clips finds one; that
        // dictionary throws on a name it lacks.
        foreach (var clip in new[] { "walk", "rumbaLooped", "hiphop", "jazz", "salsa", "swing" }) animation.clips[clip] = new AnimationState();
        // The disco sound: a placeholder beat, loud and soft by turns, so that its level changes.
        Add<TitelManu>(manu, t => t.discoSound = new AudioClip("disco", Enumerable.Range(0, 8000).Select(i => MathF.Sin(i) * (i < 4000 ? 0.1f : 0.02f)).ToArray(), 8000))
            .head.AddComponent<AudioSource>();
        Add<SmartphoneSchwanken>(new GameObject("Smartphone"));
        // The buttons sit at x -3, 0 and 3, and each bottle is the child of its button, which
        // TitelButtonBottles receives as wholeButton.
        foreach (var (name, x) in new[] { ("Start", -3f), ("Options", 0f), ("Highscore", 3f) })
        {
            var bottle = Bottle(name, x);
            Add<TitelBottleSchwanker>(bottle, b => b.bottle = bottle);
            // Explosion is called once per bottle, so each bottle gets its own prefab.
            Add<TitelButtonBottles>(bottle, b => { b.wholeButton = bottle.transform.parent.gameObject; b.ExplosionBottle = Explosion(); });
        }
    }

    static void Options()
    {
        var camera = Camera();
        camera.AddComponent<MovieClipOverlayCameraBehaviour>();
        Add<global::Options>(camera);
        Add<MenuClick>(camera, m => m.ExplosionBottle = Explosion());
        Add<Blende>(camera);
        // One bottle named Back under a BackButton at x 3, so "click Back" aims at it.
        Bottle("Back", 3);
    }

    static void Gameplay()
    {
        var camera = Camera();
        camera.AddComponent<MovieClipOverlayCameraBehaviour>();
        Add<UIGameplay>(camera);
        Add<UserInput>(camera);
        Add<CamMove>(camera);
        Add<Blende>(camera);
        // The segments are built as prefabs, so they are not in the scene's object list.
        Add<Background>(new GameObject("Background"), b => { b.HTGSegment = Prefab("HTGSegment"); b.HTGSegmentOldStyle = Prefab("HTGSegmentOldStyle"); });
        var manu = new GameObject("Manu");
        manu.AddComponent<AudioSource>();
        manu.AddComponent<Animator>();
        var sign = new GameObject("Schild");
        sign.AddComponent<Rigidbody>();
        Add<SchildClick>(sign, s => s.manuel = manu);
        // ManuMover's head and pushGO are used right after Add, which relies on Add having filled
        // them with child objects if they were null GameObject fields.
        var mover = Add<ManuMover>(manu, m => m.schild = sign);
        mover.head.AddComponent<AudioSource>();
        mover.pushGO.AddComponent<Rigidbody>();
        Add<Schwanken>(manu);
    }

    static void Highscore()
    {
        var camera = Camera();
        Add<MenuClick>(camera, m => m.ExplosionBottle = Explosion());
        Add<Blende>(camera);
        Add<HighscoreList>(camera);
        Bottle("Titel", 3);
    }

    /// <summary>
    /// Camera.mainCamera takes the first camera in the scene, and in each of the four scenes this
    /// is the only one.
    /// </summary>
    static GameObject Camera()
    {
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 1, -10);
        return camera;
    }

    // A menu bottle with a box collider, the child of its button.
    static GameObject Bottle(string name, float x)
    {
        var button = new GameObject(name + "Button");
        // The bottle keeps a local position of zero, so its world position is the button's. For
        // Back that is (3, -2, 0), which the camera at (0, 1, -10) maps to the screen point (780,
        // 60).
        button.transform.position = new Vector3(x, -2, 0);
        var bottle = new GameObject(name);
        bottle.transform.parent = button.transform;
        bottle.AddComponent<BoxCollider>();
        return bottle;
    }

    // The explosion prefab: pieces that the blast pushes.
    static GameObject Explosion() => Prefab("Explosion", explosion =>
    {
        for (int i = 0; i < 3; i++)
        {
            var piece = new GameObject("Piece");
            piece.transform.parent = explosion.transform;
            piece.transform.localPosition = new Vector3(i - 1, 0, 0);
            piece.AddComponent<BoxCollider>();
            piece.AddComponent<Rigidbody>();
        }
    });

    // A prefab is made like an object but kept out of the scene.
    static GameObject Prefab(string name, Action<GameObject> children = null)
    {
        // New objects are appended to Engine.objects, so everything from index first on is this
        // prefab and its children. Cutting them out keeps Frame, Find and Raycast from seeing
        // them, while the objects and their transform tree remain.
        int first = Engine.objects.Count;
        var prefab = new GameObject(name);
        children?.Invoke(prefab);
        Engine.objects.RemoveRange(first, Engine.objects.Count - first);
        return prefab;
    }

    // Adds a script; its empty fields get placeholders: bones named after the field, silent clips,
    // blank textures, lights.
    static T Add<T>(GameObject go, Action<T> set = null) where T : MonoBehaviour
    {
        // set runs first, so any field it assigns is kept. Only public fields that are still null
        // get filled; value-type fields are never null, so they are skipped.
        var script = go.AddComponent<T>();
        set?.Invoke(script);
        foreach (var field in typeof(T).GetFields().Where(f => f.GetValue(script) == null))
        {
            if (field.FieldType == typeof(GameObject))
            {
                // The bone is a child of the script's object, so it moves with it and is cleared
                // with it.
                var bone = new GameObject(field.Name);
                bone.transform.parent = go.transform;
                field.SetValue(script, bone);
            }
            // 1000 zero samples at 1000 Hz make one second of silence.
            if (field.FieldType == typeof(AudioClip)) field.SetValue(script, new AudioClip(field.Name, new float[1000], 1000));
            if (field.FieldType == typeof(Texture2D)) field.SetValue(script, new Texture2D());
            // The light's object is new and has no parent.
            if (field.FieldType == typeof(Light)) field.SetValue(script, new GameObject(field.Name).AddComponent<Light>());
        }
        return script;
    }

    /// <summary>
    /// This is null when MovieClipOverlayCameraBehaviour has no instance. Show skips the tree in
    /// that case, while press and type use the value as it is.
    /// </summary>
    static Stage stage => MovieClipOverlayCameraBehaviour.instance?.stage;

    public static void Do(string line)
    {
        // The line is split at the first space only, so the argument of type may contain spaces; a
        // bare command gives an empty argument.
        var words = line.Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "wait":
                // Runs frames until the simulated time passes S seconds; for example, "wait 1" at
                // a deltaTime of 1/60 runs about 60 frames.
                for (float t = 0; t < float.Parse(arg, CultureInfo.InvariantCulture); t += Time.deltaTime) Engine.Frame();
                break;
            case "click":
                // With a name, the mouse is aimed at that object's screen point through the first
                // camera; without one, the last position is reused. fire1Down lasts one frame,
                // since Frame clears it after OnGUI, and fire1Held stays unset.
                if (arg != "") Input.mousePosition = UnityEngine.Camera.mainCamera.WorldToScreenPoint(GameObject.Find(arg).transform.position);
                Input.fire1Down = true;
                Engine.Frame();
                break;
            case "touch":
                // This sets input only and runs no frame. fire1Down is true only for a touch that
                // follows a release, and the next frame clears it.
                Input.mousePosition = new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), Screen.height / 2f, 0);
                Input.fire1Down = !Input.fire1Held;
                Input.fire1Held = true;
                break;
            case "release":
                Input.fire1Held = false;
                break;
            case "tilt":
                Input.acceleration = new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), 0, 0);
                break;
            case "press":
                // Sends a click to the first display object with that name; an unknown name gives
                // null, which throws.
                Find(stage, arg).dispatchEvent(new MouseEvent(MouseEvent.CLICK));
                break;
            case "type":
                // An open, active on-screen keyboard takes the text and closes. Otherwise the
                // stage's focused object gets it, and that object must be a TextField or the cast
                // throws.
                var keyboard = TouchScreenKeyboard.open;
                if (keyboard != null && keyboard.active) { keyboard.text = arg; keyboard.active = false; }
                else ((TextField)stage.focus).text = arg;
                break;
            case "show":
                Console.WriteLine("level: " + Application.loadedLevelName);
                if (stage != null) Show(stage);
                // These are the labels drawn by the last frame's OnGUI, with blank ones skipped.
                GUI.drawn.Where(l => l.Trim() != "").ToList().ForEach(l => Console.WriteLine(l.TrimEnd()));
                Console.WriteLine($"walk: started {Globals.started}, distance {Globals.distance:0}, sway {Globals.sideVal:0.0}, sleeping {Globals.sleeping}, disco {Globals.doDisco}");
                break;
            default:
                Console.WriteLine("? commands: wait S, click [NAME], touch X, release, tilt X, press NAME, type TEXT, show");
                break;
        }
    }

    /// <summary>
    /// Searches depth-first, checking an object before its children, and gives null when no object
    /// in the tree has the name.
    /// </summary>
    static DisplayObject Find(DisplayObject d, string name) =>
        d.name == name ? d : d.children.Select(c => Find(c, name)).FirstOrDefault(c => c != null);

    // The visible text fields, and the clips that take clicks.
    static void Show(DisplayObject d)
    {
        // A hidden object hides its whole subtree, and clips are listed only when they have
        // listeners.
        if (!d.visible) return;
        if (d is TextField t && t.text != "") Console.WriteLine($"{t.name}: {t.text}");
        if (d is MovieClip m && m.listeners.Count > 0) Console.WriteLine($"[{m.name}] alpha {m.alpha}{(m.playing ? " playing" : "")}");
        foreach (var c in d.children) Show(c);
    }
}
