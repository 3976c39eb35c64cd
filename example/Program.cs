// The host, where the Unity player would be: it builds the four scenes in code, then reads one command a line
// from the console (wait S, click X, escape, show) and runs the frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Reads until Application.Quit sets Engine.quit or the input ends, where ReadLine gives null
    /// and the loop stops.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line);
    }

    /// <summary>
    /// The tests call this for each new run: Engine.Start destroys every root left over, resets
    /// time and frames, and loads scene 0 through Scenes[0].
    /// </summary>
    public static void Start()
    {
        // The invariant culture makes double.Parse read "1.4" with a dot and makes Show print
        // times with a dot, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Action[] builders = { Menu, Fal, Ghazaliat, Ketabkhane };
        for (int i = 0; i < builders.Length; i++)
        {
            // If the lambda captured i, it would see 4 once the loop ends, and every scene load
            // would throw IndexOutOfRangeException; the local gives each lambda its own builder.
            // Each scene also gets a TapsellCodes object after its builder runs.
            var build = builders[i];
            Engine.Scenes[i] = () => { build(); Make("TapsellCodes", null, null, typeof(TapsellCodes)); };
        }
        Engine.Start(0);
    }

    public static void Command(string line)
    {
        // At most two parts, the command word and the rest of the line as one argument, so a name
        // with spaces reaches Click whole; with no space the argument is empty.
        var words = line.Trim().Split(' ', 2);
        var arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "wait":
                // S seconds become S / FrameTime frames, rounded. For wait 1.4, 1.4 / 0.05f comes
                // out just under 28, because the float 0.05f is slightly above 0.05, and rounding
                // makes it 28 where truncation would give 27. An argument that is not a number
                // makes double.Parse throw out of Command.
                for (int i = (int)Math.Round(double.Parse(arg) / Engine.FrameTime); i > 0 && !Engine.quit; i--) Engine.Frame();
                break;
            case "click":
                Click(arg);
                break;
            case "escape":
                Engine.PressEscape();
                break;
            case "show":
                Show();
                break;
            case "":
                break;
            default:
                Console.WriteLine("commands: wait S, click X, escape, show");
                break;
        }
    }

    static string Reads(GameObject o) => o.GetComponent<Text>()?.text ?? o.GetComponent<TextMesh>()?.text;

    /// <summary>
    /// A Button, or any script with a no-argument OnMouseDown method, public or private.
    /// </summary>
    static bool Clickable(GameObject o) =>
        o.GetComponent<Button>() != null || o.GetComponents<MonoBehaviour>().Any(b => Engine.Has(b, "OnMouseDown"));

    static void Click(string x)
    {
        // Takes the first match in scene order among visible clickable objects, matched by its own
        // name or by the text of any object in its subtree, so an item can be clicked by the
        // number its child shows.
        var o = Engine.Visible().FirstOrDefault(o => Clickable(o) && (o.name == x || Engine.Tree(o).Any(c => Reads(c) == x)));
        // A Button's listeners run under Guard, so an exception is printed and the run goes on;
        // without a Button, OnMouseDown runs on each script of the object that has one.
        if (o == null) Console.WriteLine("no visible " + x);
        else if (o.GetComponent<Button>() is Button button) Engine.Guard(button.onClick.Invoke);
        else foreach (var b in o.GetComponents<MonoBehaviour>()) Engine.Call(b, "OnMouseDown");
    }

    static void Show()
    {
        // Prints the scene index, then each visible object as name: text when it shows text,
        // [name] when clickable, else its bare name, then each playing AudioSource with its time,
        // clip length (0 with no clip) and mute state.
        Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
        foreach (var o in Engine.Visible())
            Console.WriteLine(Reads(o) is string text ? o.name + ": " + text : Clickable(o) ? "[" + o.name + "]" : o.name);
        foreach (var a in Engine.Visible().SelectMany(o => o.GetComponents<AudioSource>()).Where(a => a.isPlaying))
            Console.WriteLine($"playing {a.gameObject.name} {a.time:0.00}/{a.clip?.length ?? 0:0.00}{(a.mute ? " muted" : "")}");
    }

    /// <summary>A new object of the scene under parent; a click makes it a button with an Animation.</summary>
    static GameObject Make(string name, GameObject parent, UnityAction click = null, params Type[] components)
    {
        // The constructor makes the object a root of the running scene; setting a parent moves it
        // from the roots into that parent's children.
        var o = new GameObject(name);
        if (parent != null) o.transform.parent = parent.transform;
        if (click != null)
        {
            // Added before the extra components, so GetComponent<Button>() finds this Button even
            // if components names Button again.
            o.AddComponent(typeof(Button));
            o.AddComponent(typeof(Animation));
            o.GetComponent<Button>().onClick.AddListener(click);
        }
        foreach (var type in components) o.AddComponent(type);
        return o;
    }

    static T Make<T>(string name, GameObject parent) where T : Component => Make(name, parent, null, typeof(T)).GetComponent<T>();

    /// <summary>A list item prefab: a button with its script and a child Text `number`.</summary>
    static GameObject Item<T>() where T : MonoBehaviour
    {
        // Engine.Prefab takes the template out of the scene roots, so it is never visible or
        // updated itself; its number child, made under it, leaves with it.
        var item = Engine.Prefab(Make(typeof(T).Name, null, null, typeof(Button), typeof(T)));
        // T must declare a public field named number; otherwise GetField gives null and SetValue
        // throws.
        typeof(T).GetField("number").SetValue(item.GetComponent<T>(), Make<Text>("number", item));
        return item;
    }

    static void Menu()
    {
        // The tag lets GameObject.FindGameObjectWithTag("music") find this object among the
        // visible ones; the music starts while the scene is still being built.
        var music = Make("music", null, null, typeof(AudioSource), typeof(DontDestroy));
        music.tag = "music";
        music.GetComponent<AudioSource>().Play();
        Make("FileLoader", null, null, typeof(FileLoader));
        var c = Make<MainUIControler>("MainUIControler", null);
        var ui = c.gameObject;
        c.sceneManagerAnimator = Make<Animator>("sceneManagerAnimator", ui);
        c.logo = Make("logo", ui, null, typeof(Animation));
        c.btnFal = Make("btnFal", ui, () => c.changeScene(1));
        c.btnGHazaliat = Make("btnGHazaliat", ui, () => c.changeScene(2));
        c.btnKetabkhane = Make("btnKetabkhane", ui, () => c.changeScene(3));
        c.btnExitMain = Make("btnExitMain", ui, c.btnExit);
        c.btnMusic = Make("btnMusic", ui, c.changeMuteStat);
        c.mute = Make("mute", c.btnMusic);
        c.unmute = Make("unmute", c.btnMusic);
        c.btnManabe = Make("btnManabe", ui, c.btnOpenManabe);
        c.nazarPanel = Make("nazarPanel", ui, null, typeof(Animator));
        Make("btnBazar", c.nazarPanel, c.showNazarBazar);
        Make("btnMyket", c.nazarPanel, c.showNazarMyket);
        Make("btnIranApps", c.nazarPanel, c.showNazarIranApps);
        // Engine.Load refreshes the roots only after the builder, so both panels start hidden and
        // stay out of show and click until something activates them.
        c.nazarPanel.SetActive(false);
        c.ManabePanel = Make("ManabePanel", ui, null, typeof(Animator));
        Make("btnCloseManabe", c.ManabePanel, c.btnCloseManabe);
        Make("btnGanjoor", c.ManabePanel, c.openURL);
        c.ManabePanel.SetActive(false);
    }

    static void Fal()
    {
        var c = Make<FalUIControler>("FalUIControler", null);
        var ui = c.gameObject;
        c.sceneManagerAnimator = Make<Animator>("sceneManagerAnimator", ui);
        c.btnBack = Make("btnBack", ui, () => c.changeScene(0));
        c.btnFal = Make("btnFal", ui, c.getFal);
        c.paperLTRAnimator = Make<Animator>("paperFal", ui);
        // paperFal is the Animator's own object, so both fields name one object, and txvFal,
        // btnGhazal and btnTafsir sit inside it.
        c.paperFal = c.paperLTRAnimator.gameObject;
        c.listContent = Make("listContent", c.paperFal);
        c.txvFal = Make<Text>("txvFal", c.listContent);
        c.btnGhazal = Make("btnGhazal", c.paperFal, c.getGhazal);
        c.btnTafsir = Make("btnTafsir", c.paperFal, c.getTafsir);
    }

    static void Ghazaliat()
    {
        var c = Make<GhazaliatUIControler>("GhazaliatUIControler", null);
        var ui = c.gameObject;
        // An AUDIO_SERVER environment variable replaces the controller's audioServer; when it is
        // unset, the value the controller already holds stays.
        c.audioServer = Environment.GetEnvironmentVariable("AUDIO_SERVER") ?? c.audioServer;
        c.sceneManagerAnimator = Make<Animator>("sceneManagerAnimator", ui);
        c.navazande = Make("navazande", ui);
        c.naghal = Make("naghal", ui);
        c.tonbakzan = Make("tonbakzan", ui);
        c.btnGhazaliat = Make("btnGhazaliat", ui, c.btnStartAnim2);
        c.btnBack = Make("btnBack", ui, () => c.changeScene(0));
        c.headerText = Make<Text>("headerText", ui);
        c.paperTTBAnimator = Make<Animator>("panelOfList", ui);
        c.panelOfList = c.paperTTBAnimator.gameObject;
        c.scroolOfPanelOfList = Make("scroolOfPanelOfList", c.panelOfList);
        var grid = Make<PopulateGrid>("content", c.scroolOfPanelOfList);
        grid.contentTransform = grid.transform;
        grid.prefab = Item<GhazalListItem>();
        c.ghazalText = Make<Text>("ghazalText", c.panelOfList);
        c.playMode = Make("playMode", c.panelOfList);
        Make("btnPlay", c.playMode, c.btnPlayMp3);
        Make("btnPause", c.playMode, c.btnPuse);
        c.btnTafsirText = Make<Text>("btnTafsirText", Make("btnTafsir", c.playMode, c.btnTafsir));
        c.timerPosition = Make("timerPosition", c.playMode);
        c.btnBack2 = Make("btnBack2", ui, c.btnStartAnim1);
        c.downloadPanle = Make("downloadPanle", ui, null, typeof(Animation));
        c.darsadText = Make<Text>("darsadText", c.downloadPanle);
        c.khataPanle = Make("khataPanle", ui, null, typeof(Animation));
        c.deklame = Make<AudioSource>("deklame", ui);
        c.Backdeklame = Make<AudioSource>("Backdeklame", ui);
    }

    static void Ketabkhane()
    {
        var c = Make<KetabkhaneUIControler>("KetabkhaneUIControler", null);
        var ui = c.gameObject;
        c.sceneManagerAnimator = Make<Animator>("sceneManagerAnimator", ui);
        c.ketabdar = Make("ketabdar", ui);
        c.btnBack = Make("btnBack", ui, c.back2Btn);
        c.btnList = Make("btnList", ui, () => c.changeMode(4));
        c.paperTTBAnimator = Make<Animator>("paperList", ui);
        c.paperList = c.paperTTBAnimator.gameObject;
        c.headerText = Make<Text>("headerText", c.paperList);
        c.btnRobaiee = Make("btnRobaiee", c.paperList, () => c.changeMode(0));
        c.btnGhete = Make("btnGhete", c.paperList, () => c.changeMode(1));
        c.listRobaieeha = Make("listRobaieeha", c.paperList);
        c.listGheteha = Make("listGheteha", c.paperList);
        // One KetmanListItem is placed in listGheteha at build time rather than made from a
        // template; its TextMesh child number reads "2", which Reads returns, so "click 2" can
        // match it.
        Make<TextMesh>("number", Make("KetmanListItem", c.listGheteha, null, typeof(KetmanListItem))).text = "2";
        c.scroolRobaiee_Ghete = Make("scroolRobaiee_Ghete", c.paperList);
        c.robaiee_ghete = Make<Text>("robaiee_ghete", c.scroolRobaiee_Ghete);
        c.btnBack2 = Make("btnBack2", ui, c.back2Btn);
        var robaiee = Make<CreateRobaieeItems>("CreateRobaieeItems", ui);
        robaiee.contentTransform = c.listRobaieeha.transform;
        robaiee.prefab = Item<RobaieeListItem>();
        var ghete = Make<CreateGheteItems>("CreateGheteItems", ui);
        ghete.contentTransform = c.listGheteha.transform;
        ghete.prefab = Item<GheteListItem>();
    }
}
