// The host's part, as Unity plays it: builds the game's scene, fills the serialized fields by name,
// runs the frames and carries out a player's commands, one a line on standard input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each line of standard input is one command for the same scene; the program's arguments are
    /// the saved preferences, as KEY=VALUE.
    /// </summary>
    public static void Main(string[] args)
    {
        Scene scene = new Scene(args);
        string line;
        // hasQuit is checked before reading, so a command that quits the game, such as a click on
        // MenuController's OnBack, ends the run without waiting for another line; end of input
        // ends it too.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            scene.Run(line);
        }
    }
}

public class Scene
{
    /// <summary>
    /// Every object Make created, by name; a later object with the same name replaces the entry, so
    /// click reaches only the last one.
    /// </summary>
    public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

    /// <summary>
    /// Loads the scene afresh with the device's saved preferences (KEY=VALUE; a number is stored as
    /// an int), then runs its first second.
    /// </summary>
    public Scene(params string[] prefs)
    {
        // A fresh load clears the scene and the statics a loaded scene sets, as Unity's reload does.
        PlayerLoop.Clear();
        BackButton.Instance = null;
        PlayerPrefs.DeleteAll();
        // Splits at the first '=' only, so "Name=a=b" stores "a=b" and
        // "TotalUnlockedLevel_normal=40" stores the int 40; a pref with no '=' has no pair[1] and
        // throws.
        foreach (string[] pair in prefs.Select(pref => pref.Split('=', 2)))
        {
            if (int.TryParse(pair[1], out int number))
            {
                PlayerPrefs.SetInt(pair[0], number);
            }
            else
            {
                PlayerPrefs.SetString(pair[0], pair[1]);
            }
        }
        // Build fills every field before any Awake, because the player loop holds Awake until the
        // next frame; the 60 frames after it run each active behaviour's Awake and Start.
        Build();
        Wait(1);
    }

    /// <summary>
    /// The order of AddComponent calls is the order in which PlayerLoop reaches Awake, Start and
    /// Update; Controller is added only after every component built in its own argument list, so it
    /// comes last.
    /// </summary>
    void Build()
    {
        // MasterControl answers GetItemPrice and GetPrice only for the ids set here; any other id
        // throws KeyNotFoundException.
        MasterControl.Instance.prices[3] = 1.99m;
        MasterControl.Instance.prices[4] = 3.99m;
        GameObject managers = Make("Managers");
        Add<BackButton>(managers);
        // Both AudioSources sit on Managers; clips follow SFX's declaration order, so
        // clips[(int)SFX.popUpOpen] is the clip named popUpOpen, which is how SoundManager indexes
        // them.
        Add<SoundManager>(managers, ("musicSource", managers.AddComponent<AudioSource>()), ("sfxSource", managers.AddComponent<AudioSource>()),
            ("clips", Enum.GetNames<SFX>().Select(name => new AudioClip { name = name }).ToArray()));
        Add<EffectManager>(managers, ("fireWork", Make("FireWork", managers).AddComponent<ParticleSystem>()));
        Add<LocalNotificationManager>(managers);
        Add<CloudSavingController>(managers);

        GameObject menu = Make("MenuController");
        // GameUI starts inactive, so behaviours under it get Awake and Update only once it is
        // activated.
        GameObject gameUI = Make("GameUI", null, false);
        Text play = Label("PlayText", menu, "PLAY");
        Text shop = Label("ShopText", menu, "SHOP");
        // The three LanguageComponents go to LanguageManager directly, RetryText's included,
        // although it lies under the inactive GameUI.
        Add<LanguageManager>(managers, ("components", new[] { Add<LanguageComponent>(play.gameObject, ("translations", new[] { "PLAY", "JOUER" })),
            Add<LanguageComponent>(shop.gameObject, ("translations", new[] { "SHOP", "BOUTIQUE" })),
            Add<LanguageComponent>(Label("RetryText", gameUI, "RETRY").gameObject, ("translations", new[] { "RETRY", "REJOUER" })) }));
        GameObject chapterLock = Make("ChapterLockPanel", menu, false);
        ChapterLockPanel chapterLockPanel = Add<ChapterLockPanel>(chapterLock, ("text", Label("LockText", chapterLock)), ("normalModeBtn", Make("NormalModeButton", chapterLock)));
        MenuController menuController = Add<MenuController>(menu, ("chapterText", Label("ChapterText", menu)), ("chapterLockPanel", chapterLockPanel));
        Add<AdsPlacement>(Make("AdsPlacement", menu));
        GameObject picker = Make("LanguagePicker", menu);
        GameObject holder = Make("Languages", picker);
        foreach (string language in new[] { "English", "Francais" })
        {
            Label(language + "Label", Make(language, holder), language);
        }
        // The picker's languages list starts empty; English and Francais exist here only as
        // labelled children of holder.
        Add<LanguagePicker>(picker, ("languages", new List<string>()), ("holder", holder.transform));
        GameObject sale = Make("SaleManagement", menu);
        GameObject badge = Make("SaleTag", sale, false);
        badge.transform.localEulerAngles = new Vector3(0, 0, 10);
        Add<SaleTag>(badge);
        GameObject salePrice = Make("SalePrice", sale, false);
        // Both sale objects start inactive while PremiumPrice is active, so at start only
        // PremiumPrice shows under SaleManagement.
        Add<SaleManagement>(sale, ("salePremiumObjs", new[] { badge, salePrice }), ("salePremiumTexts", new[] { Label("SaleText", badge) }),
            ("premiumPriceText", Label("PriceText", salePrice)), ("premiumOriginalPriceText", Label("OriginalPriceText", salePrice)), ("premiumPriceObj", Make("PremiumPrice", sale)));

        GameUI ui = Add<GameUI>(gameUI, ("levelText", Label("LevelText", gameUI)));
        GameObject message = Make("MessagePanel", null, false);
        // PresentBox and CloudSavingPanel are the two objects that close through a trigger; the
        // Box child's Animator has no bound events and only prints.
        GameObject present = Closing(Make("PresentBox", null, false));
        GameObject box = Make("Box", present);
        box.AddComponent<Animator>();
        GameObject reward = Make("Reward", present, false);
        // themeMaterials and backGroundColors each hold 39 entries with the colours reversed:
        // backGroundColors[0] is Placeholder(38), the colour of themeMaterials[38]. The objects
        // for GameController, Title, PremiumPanel and the message and cloud panels start inactive,
        // so their behaviours wait to awake.
        Add<Controller>(Make("Controller"), ("json", "[1520,860]"), ("json_daily", "[310,95]"), ("defaultUnlockedLevelsJson", "[0,40,80,120,160,200,250,300,350]"),
            ("themeMaterials", Enumerable.Range(0, 39).Select(i => new Material { name = "theme" + i, color = Placeholder(i) }).ToArray()),
            ("backGroundColors", Enumerable.Range(0, 39).Select(i => Placeholder(38 - i)).ToArray()),
            ("menuController", menuController), ("gameController", Add<GameController>(Make("GameController", null, false), ("ui", ui))),
            ("messagePanel", Add<MessagePanel>(message, ("messageText", Label("Message", message)), ("titleText", Label("MessageTitle", message)), ("buttonText", Label("MessageButton", message)))),
            ("title", Make("Title", null, false)), ("premiumPanel", Add<PremiumPanel>(Make("PremiumPanel", null, false))),
            ("dailyChallengeManager", Add<DailyChallengeManager>(managers)), ("cloudSavingPanel", Add<CloudSavingPanel>(Closing(Make("CloudSavingPanel", null, false)))),
            ("presentBox", Add<PresentBox>(present, ("presentBox", box), ("rewardBox", reward), ("rewardText", Label("RewardText", reward)),
                ("presentBoxSprites", new[] { new Sprite { name = "red box" }, new Sprite { name = "blue box" } }), ("presentImage", box.AddComponent<Image>()))));
    }

    static Color Placeholder(int i)
    {
        // Blends from blue to red over the 39 indices: 0 gives (0, 0.5, 1), 19 gives (0.5, 0.5,
        // 0.5), 38 gives (1, 0.5, 0).
        return new Color(i / 38f, 0.5f, 1 - i / 38f);
    }

    GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject obj = new GameObject(name);
        // A null parent leaves the object a root, and show starts from the roots.
        obj.transform.SetParent(parent?.transform);
        obj.SetActive(active);
        objects[name] = obj;
        return obj;
    }

    /// <summary>
    /// Closes through its animator: the Close clip's end event sends Deactive.
    /// </summary>
    static GameObject Closing(GameObject obj)
    {
        // Only SetTrigger("Close") on this Animator sends the method, and it goes to every
        // component of this object.
        obj.AddComponent<Animator>().events["Close"] = "Deactive";
        return obj;
    }

    /// <summary>
    /// Sets each named field on the new component by reflection, public or not; a private field
    /// declared in a base class of T isn't found, and an unknown name gives a null FieldInfo, so
    /// SetValue throws.
    /// </summary>
    static T Add<T>(GameObject obj, params (string field, object value)[] fields) where T : Component, new()
    {
        T component = obj.AddComponent<T>();
        foreach ((string field, object value) in fields)
        {
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }
        return component;
    }

    Text Label(string name, GameObject parent, string text = "")
    {
        // Each label is a new object carrying a Text with that starting text.
        return Add<Text>(Make(name, parent), ("text", text));
    }

    public void Wait(float seconds)
    {
        // Runs round(seconds × 60) frames: 1 s gives 60, 0.5 s gives 30, 0.01 s rounds 0.6 up to
        // 1, and 0.008 s gives none.
        for (int i = 0; i < Math.Round(seconds * 60); i++)
        {
            PlayerLoop.Frame();
        }
    }

    /// <summary>
    /// Carries out one command, then runs one frame.
    /// </summary>
    public void Run(string command)
    {
        // Empty entries are dropped, so extra spaces don't shift the arguments; an empty line
        // reaches the default case through a null first word.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case "wait":
                    // Parsed in the invariant culture, so the decimal mark is '.', as in wait 0.5.
                    Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "key":
                    // The key reaches Input.GetKeyDown only during the frame run at the end of
                    // this command.
                    PlayerLoop.Press(words[1]);
                    break;
                case "play":
                    // Mode names are case-sensitive, as in play hardest 12; an unknown one throws
                    // and is reported.
                    Controller.Instance.ActiveGame(new LevelData { mode = Enum.Parse<GameMode>(words[1]), level = int.Parse(words[2]) });
                    break;
                case "click":
                    // An unknown object name throws KeyNotFoundException, reported like any other
                    // error.
                    Click(objects[words[1]], words[2], words.Skip(3).ToArray());
                    break;
                case "show":
                    Show(objects.Values.Where(obj => obj.transform.parent == null).Select(obj => obj.transform), "");
                    break;
                default:
                    Console.WriteLine("commands: wait S | key KEY | play MODE LEVEL | click OBJECT METHOD [ARG...] | show");
                    break;
            }
            // Every handled command ends with one frame, the usage line included; after an
            // exception the frame is skipped.
            PlayerLoop.Frame();
        }
        catch (Exception e)
        {
            // A method called through reflection throws TargetInvocationException around the
            // game's own exception, so the inner message is the useful one.
            Console.WriteLine("ERROR " + (e.InnerException ?? e).Message);
        }
    }

    /// <summary>
    /// A button or caller: the public method of that name and number of words on one of the object's
    /// components, the words converted to its parameter types.
    /// </summary>
    static void Click(GameObject obj, string name, string[] words)
    {
        // Only the object's own behaviours, inactive ones included; the children's that
        // GetComponentsInChildren also returns are filtered out, and the first component with a
        // match wins.
        foreach (MonoBehaviour component in obj.transform.GetComponentsInChildren<MonoBehaviour>(true).Where(c => c.gameObject == obj))
        {
            // Matches on name and parameter count only, among public methods, inherited ones
            // included; of overloads with the same count, the first GetMethods returns is taken.
            MethodInfo method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == words.Length);
            if (method != null)
            {
                // Enum words parse by member name, a List<string> word splits on commas, and other
                // types go through Convert in the invariant culture: click MenuController Select
                // hardest 2 passes GameMode.hardest and 2.
                object[] args = method.GetParameters().Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, words[i])
                    : p.ParameterType == typeof(List<string>) ? words[i].Split(',').ToList() : Convert.ChangeType(words[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                object result = method.Invoke(component, args);
                if (method.ReturnType != typeof(void))
                {
                    // A collection prints as a bracketed list, such as [a, b]; a string is kept
                    // whole, though it is enumerable too.
                    Console.WriteLine("-> " + (result is IEnumerable list && !(result is string) ? "[" + string.Join(", ", list.Cast<object>()) + "]" : result));
                }
                return;
            }
        }
        Console.WriteLine("no " + name + " with " + words.Length + " words on " + obj.name);
    }

    /// <summary>
    /// The screen: each active object under its parent, with its text as it is drawn.
    /// </summary>
    static void Show(IEnumerable<Transform> nodes, string indent)
    {
        // An inactive object is left out with its whole subtree, even where a child is active
        // itself.
        foreach (Transform node in nodes.Where(node => node.gameObject.activeSelf))
        {
            Text text = node.GetComponent<Text>();
            // Rich-text tags are stripped and line breaks flattened: "<b>SALE</b>\n50%" prints as
            // SALE 50%.
            Console.WriteLine(indent + node.name + (text == null ? "" : ": " + Regex.Replace(text.text, "<[^>]+>", "").Replace("\n", " ")));
            Show(node.Cast<Transform>(), indent + "  ");
        }
    }
}
