/*
 * Builds the game's whole object and UI hierarchy in code, wires each button to its handler, and
 * then drives it as a text game. Build creates root objects, pages and buttons, fills private
 * fields by reflection through Set, and records every button under a name that Tap can match. Act
 * turns one typed command into a tap, swipe or wait, and each advances the Player loop frame by
 * frame at 60 frames per second. Describe walks the active hierarchy and prints one line per shown
 * page, listing its texts, images, unpressable buttons and sprites.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// One simulated frame at 60 per second; every wait is counted in these, so Run(1.5f) is 90
    /// frames.
    /// </summary>
    private const float FrameTime = 1f / 60f;
    /// <summary>
    /// Top-level objects in creation order; Describe walks only these and their children, so the
    /// screen text follows this order.
    /// </summary>
    private static readonly List<GameObject> Roots = new List<GameObject>();
    /// <summary>
    /// Every button is stored under the name Tap can match: the handler written as Type.Method, or
    /// the object name when there is no handler.
    /// </summary>
    private static readonly List<KeyValuePair<string, Button>> Buttons = new List<KeyValuePair<string, Button>>();

    /// <summary>
    /// Build must finish before Player.Play, which loads PlayerPrefs and only then sends Awake and
    /// OnEnable to active objects, so every field filled by Set is in place when those run; the 1.5
    /// s run then gives Start and 90 frames of Update and tweens before the first screen is
    /// printed.
    /// </summary>
    public static void Start()
    {
        Build();
        Player.Play();
        Run(1.5f);
    }

    private static void Build()
    {
        // Empties the engine's object list and tweens and resets time, input and the quit flag, so
        // only the objects made below exist.
        Player.NewScene();
        Roots.Clear();
        Buttons.Clear();
        var services = Root("Services");
        services.AddComponent<AdmobManager>();
        services.AddComponent<UnityIap>();
        services.AddComponent<FirebaseAnalytiaManager>();
        services.AddComponent<AndroidShare>();
        Root("Main Camera").AddComponent<Camera>();
        var sound = Root("SoundController").AddComponent<SoundController>();
        sound.SpinnerSound = sound.gameObject.AddComponent<AudioSource>();
        Set(sound, "_buttonSound", sound.gameObject.AddComponent<AudioSource>());
        var spinner = Root("Spinner").AddComponent<Spinner>();
        spinner.Rigid = spinner.gameObject.AddComponent<Rigidbody2D>();
        Set(spinner, "_render", spinner.gameObject.AddComponent<SpriteRenderer>());
        Root("GameController").AddComponent<GameController>()._spinner = spinner;
        var data = Root("GameData").AddComponent<GameData>();

        var canvas = Root("Canvas");
        var pages = canvas.AddComponent<PageManager>();
        // Each public PageManager field whose type derives from PageBase gets a page object named
        // after its type; the code below reaches pages such as pages.HomePage only through these
        // filled fields.
        foreach (var field in typeof(PageManager).GetFields().Where(f => f.FieldType.IsSubclassOf(typeof(PageBase))))
        {
            field.SetValue(pages, Page(canvas, field.FieldType));
        }
        pages.ObjTotalCoin = Child(canvas, "TotalCoin");
        pages.TotalCoin = Add<Text>(pages.ObjTotalCoin, "Coins");
        AddButton(pages.ObjTotalCoin, "MoreCoin", pages.OnButtonMorecoinClick);
        pages.IapLoading = Child(canvas, "IapLoading");
        pages.IapLoading.SetActive(false);

        var home = Panel(pages.HomePage);
        var homeAnimation = pages.HomePage.gameObject.AddComponent<HomePageAnimation>();
        Set(homeAnimation, "_timed", AddButton(home, "Timed", pages.HomePage.OnButtonTimedClick).transform);
        Set(homeAnimation, "_free", AddButton(home, "Free", pages.HomePage.OnButtonFreeClick).transform);
        Set(homeAnimation, "_toss", AddButton(home, "Toss", pages.HomePage.OnButtonTossClick).transform);
        Set(homeAnimation, "_more", AddButton(home, "MoreGame", pages.HomePage.OnButtonMoregameClick).transform);
        Set(homeAnimation, "_setting", AddButton(home, "Setting", pages.HomePage.OnButtonSettingClick).transform);
        Set(homeAnimation, "_btnVideo", AddVideo(home).transform);
        homeAnimation._sSetting = -700;
        homeAnimation._sVideo = 700;
        AddButton(home, "Shop", pages.HomePage.OnButtonShopClick);
        AddButton(home, "MoreCoin", pages.OnButtonMorecoinClick);
        AddButton(home, "RemoveAds", data.OnButtonRemoveAdsClick).gameObject.AddComponent<ButtonRemoveAds>();
        AddButton(home, "Quit", homeAnimation.OnBtnQuitClick);

        var game = Panel(pages.GamePage);
        var timed = Child(game, "TimedGroup");
        var free = Child(game, "FreeGroup");
        Set(pages.GamePage, "_timedGroup", timed);
        Set(pages.GamePage, "_freeGroup", free);
        Set(pages.GamePage, "_txtTimeCountDown", Add<Text>(timed, "Time"));
        Set(pages.GamePage, "_txtHighScore", Add<Text>(timed, "HighScore"));
        Set(pages.GamePage, "_txtSpineSpeed", Add<Text>(free, "Speed"));
        Set(pages.GamePage, "_txtScore", Add<Text>(free, "Score"));
        Set(pages.GamePage, "_txtLevel", Add<Text>(free, "Level"));
        Set(pages.GamePage, "_progressBar", Add<Image>(free, "Progress"));
        Set(pages.GamePage, "_btnPauseImg", AddButton(game, "Back", pages.GamePage.OnButtonBackClick).gameObject.AddComponent<Image>());
        // Sprites here carry only a name, which Describe prints in place of the image.
        Set(pages.GamePage, "_spritePause", new Sprite { name = "pause" });
        Set(pages.GamePage, "_spriteBack", new Sprite { name = "back" });
        var gameAnimation = pages.GamePage.gameObject.AddComponent<GamePageAnimation>();
        Set(gameAnimation, "_video", AddVideo(game).transform);
        Set(gameAnimation, "_shop", AddButton(game, "SpinShop", pages.GamePage.OnButtonSpinShopClick).transform);
        gameAnimation._sVideo = 700;
        gameAnimation._sShop = -700;

        var finish = Panel(pages.FinishPopup);
        Set(pages.FinishPopup, "_txtResultScore", Add<Text>(finish, "Score"));
        Set(pages.FinishPopup, "txtWord", Add<Text>(finish, "Word"));
        pages.FinishPopup.Words = new List<string> { "Great!", "Awesome!", "Amazing!", "Unbelievable!" };
        AddButton(finish, "Replay", pages.FinishPopup.OnButtonReplayClick);
        AddButton(finish, "Home", pages.FinishPopup.OnButtonHomeMenuClick);
        AddButton(finish, "Share", pages.FinishPopup.OnButtonShareClick);
        AddButton(finish, "Rate", pages.FinishPopup.OnButtonRateClick);

        // Panel finds the same Popup child on every call, so both buttons go into one panel.
        AddButton(Panel(pages.PausePopup), "Resume", pages.PausePopup.OnButtonResumeClick);
        AddButton(Panel(pages.PausePopup), "Menu", pages.PausePopup.OnButtonMenuClick);
        AddButton(Panel(pages.SettingPopup), "Close", pages.SettingPopup.Hide);
        AddButton(Panel(pages.MoreGamePage), "Close", pages.MoreGamePage.Hide);

        var coinShop = Panel(pages.CoinShopPopup);
        // One shop item per IAP product, e.g. index 1 gives a button named Coins5000 with KeyIndex
        // 1 and CoinValue 5000.
        for (var i = 0; i < UnityIapKey.CoinsKey.Length; i++)
        {
            var item = AddButton(coinShop, "Coins" + UnityIapKey.CoinsValue[i]).gameObject.AddComponent<ItemShopCoin>();
            item.KeyIndex = i;
            item.CoinValue = UnityIapKey.CoinsValue[i];
        }
        AddButton(coinShop, "Close", pages.CoinShopPopup.Hide);

        var shop = Panel(pages.SpinnerShopPopup);
        // The scroll snap is set here, before Player.Play runs PopupSpinnerShop.Awake, which
        // subscribes to it.
        var scroll = pages.SpinnerShopPopup._scrollSnap = Add<ScrollSnap>(shop, "List");
        Set(pages.SpinnerShopPopup, "_imgSpin", Add<Image>(scroll.gameObject, "Spin"));
        Set(pages.SpinnerShopPopup, "_txtPrice", Add<Text>(shop, "Price"));
        AddButton(shop, "Previous", scroll.PreviousScreen);
        AddButton(shop, "Next", scroll.NextScreen);
        AddButton(shop, "Buy", pages.SpinnerShopPopup.OnButtonBuyClick);
        AddButton(shop, "Close", pages.SpinnerShopPopup.Hide);

        var notEnoughCoin = Panel(pages.PopupNotEnoughCoin);
        AddButton(notEnoughCoin, "CoinShop", pages.PopupNotEnoughCoin.OnButtonCoinShopClick);
        AddButton(notEnoughCoin, "Video", pages.PopupNotEnoughCoin.OnButtonVideoClick);
        AddButton(notEnoughCoin, "Close", pages.PopupNotEnoughCoin.OnButtonCloseClick);
        AddButton(Panel(pages.PopupLevelUp), "GoToShop", pages.PopupLevelUp.OnButtonGoToShop);
        AddButton(Panel(pages.PopupLevelUp), "Close", pages.PopupLevelUp.Hide);
        var notEnoughLevel = Panel(pages.PopupNotEnoughLevel);
        pages.PopupNotEnoughLevel.CoinShopPopup = pages.CoinShopPopup;
        AddButton(notEnoughLevel, "Unlock", pages.PopupNotEnoughLevel.OnButtonUnlockClick);
        AddButton(notEnoughLevel, "UnlockCoin", pages.PopupNotEnoughLevel.OnButtonUnlockCoinClick);
        AddButton(notEnoughLevel, "Close", pages.PopupNotEnoughLevel.OnButtonCloseClick);
        var trySpin = Panel(pages.PopupTrySpin);
        Set(pages.PopupTrySpin, "_imgSpin", Add<Image>(trySpin, "Spin"));
        AddButton(trySpin, "Try", pages.PopupTrySpin.OnButtonTryClick);
        AddButton(trySpin, "Close", pages.PopupTrySpin.Hide);
        AddButton(Panel(pages.PopupQuit), "Yes", pages.PopupQuit.OnButtonYesClick);
        AddButton(Panel(pages.PopupQuit), "No", pages.PopupQuit.OnButtonNoClick);

        data.UpdateListSpinData();
        // Gives one sprite per entry of the shop's ListData, named a1, a2 and so on, so sprite i
        // lines up with spinner i; ListData must already be filled at this point.
        data.SpritesSpine = pages.SpinnerShopPopup.ListData.Select((spin, i) => new Sprite { name = "a" + (i + 1) }).ToList();
    }

    /// <summary>
    /// Only objects made here are kept in Roots; objects made by Child reach Describe through their
    /// parent.
    /// </summary>
    private static GameObject Root(string name)
    {
        var root = new GameObject(name);
        Roots.Add(root);
        return root;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    private static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    private static Button AddButton(GameObject parent, string name, Action onClick = null)
    {
        var button = Add<Button>(parent, name);
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        // The key uses the runtime type of the handler's object, so SettingPopup.Hide and
        // MoreGamePage.Hide tell two Close buttons apart; handlers must be instance methods
        // because Target is read, and buttons without one, such as Coins1000, go by their object
        // name.
        Buttons.Add(new KeyValuePair<string, Button>(onClick == null ? name : onClick.Target.GetType().Name + "." + onClick.Method.Name, button));
        return button;
    }

    private static ButtonVideo AddVideo(GameObject parent)
    {
        // Its coin text is a child of the button, so Describe prints it on the same page line.
        var video = AddButton(parent, "Video").gameObject.AddComponent<ButtonVideo>();
        video.TxtCoinValue = Add<Text>(video.gameObject, "VideoCoins");
        return video;
    }

    /// <summary>
    /// Only HomePage starts active and the rest stay hidden until shown; SetActive sends nothing
    /// yet because Player is not playing, and Play later wakes only active objects. A type name
    /// containing Popup zooms out, e.g. PopupQuit, while HomePage and MoreGamePage pop in.
    /// </summary>
    private static PageBase Page(GameObject canvas, Type type)
    {
        var page = (PageBase)Child(canvas, type.Name).AddComponent(type);
        page.gameObject.SetActive(type == typeof(HomePage));
        Set(page, "_canvasGroup", page.gameObject.AddComponent<CanvasGroup>());
        Set(page, "_popup", Child(page.gameObject, "Popup").transform);
        Set(page, "_showMode", type.Name.Contains("Popup") ? ShowMode.ZoomOut : ShowMode.PopIn);
        return page;
    }

    private static GameObject Panel(PageBase page)
    {
        // Needs the Popup child made by Page; on any other object Find gives null and this throws.
        return page.transform.Find("Popup").gameObject;
    }

    private static void Set(object target, string field, object value)
    {
        // Climbs from the runtime type through its base types, so private fields declared in a
        // base class are found too; a name found on no type ends in a NullReferenceException once
        // the climb passes object.
        for (var type = target.GetType(); ; type = type.BaseType)
        {
            var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                info.SetValue(target, value);
                return;
            }
        }
    }

    public static void Act(string action)
    {
        // Drops empty words, so extra spaces don't matter; every word after the first becomes an
        // invariant-culture float, or NaN when it isn't one.
        var words = action.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : float.NaN).ToArray();
        if (words.Length == 2 && words[0] == "tap")
        {
            Tap(words[1]);
            // A tap is followed by 30 frames so the click's animations and Updates can play out
            // before the screen is described.
            Run(0.5f);
        }
        else if (words.Length == 5 && words[0] == "swipe" && !numbers.Any(float.IsNaN))
        {
            // swipe x1 y1 x2 y2 in screen pixels; all four must be numbers.
            Swipe(numbers);
            Run(0.5f);
        }
        else if (words.Length == 2 && words[0] == "wait" && numbers[0] >= 0)
        {
            // Seconds of plain waiting, e.g. wait 2 runs 120 frames; numbers[0] is read only after
            // the length check proves it exists, and NaN or a negative fails the test.
            Run(numbers[0]);
        }
        else if (words.Length == 1 && words[0] == "quit")
        {
            // Quitting through Application.Quit runs OnApplicationQuit and saves PlayerPrefs;
            // Main's loop then stops on Player.HasQuit.
            Application.Quit();
        }
        else
        {
            Console.WriteLine($"Can't do \"{action}\": the actions are tap, swipe, wait and quit");
        }
    }

    private static void Tap(string name)
    {
        // The first registered button that matches by key or object name and is shown wins, e.g.
        // tap Close picks the first visible Close, while tap SettingPopup.Hide names one exactly.
        var button = Buttons.Where(b => (b.Key == name || b.Value.gameObject.name == name) && b.Value.gameObject.activeInHierarchy).Select(b => b.Value).FirstOrDefault();
        if (button == null)
        {
            Console.WriteLine("No shown button " + name);
        }
        else if (!button.interactable)
        {
            Console.WriteLine(name + " can't be pressed");
        }
        else
        {
            button.onClick.Invoke();
        }
    }

    /// <summary>
    /// Holds the pointer for 11 frames, moving it in ten equal steps from the first point to the
    /// second (step 5 from 0,0 to 100,200 is 50,100), then releases it at the end for one more
    /// frame, so the first frame reads as a press and the last as a release.
    /// </summary>
    private static void Swipe(float[] points)
    {
        for (var step = 0; step <= 10; step++)
        {
            Input.SetMouse(true, new Vector3(points[0] + (points[2] - points[0]) * step / 10, points[1] + (points[3] - points[1]) * step / 10, 0));
            Player.Frame(FrameTime);
        }
        Input.SetMouse(false, Input.mousePosition);
        Player.Frame(FrameTime);
    }

    private static void Run(float seconds)
    {
        // Rounds to whole frames, so 0.5 s is 30 frames and 0.005 s is none, and stops early once
        // the game has quit.
        for (var frame = 0; frame < Math.Round(seconds / FrameTime) && !Player.HasQuit; frame++)
        {
            Player.Frame(FrameTime);
        }
    }

    public static string Describe()
    {
        // Anything found before a page object goes on the [Screen] line, which is left out when
        // nothing was added to it.
        var lines = new List<StringBuilder> { new StringBuilder("[Screen]") };
        foreach (var root in Roots)
        {
            Describe(root.transform, lines[0], lines);
        }
        return string.Join(Environment.NewLine, lines.Where(l => l != lines[0] || l.Length > "[Screen]".Length));
    }

    /// <summary>
    /// line is the current page's line: reaching a PageBase object starts a new one that its
    /// descendants append to, while the caller's line stays in use for later siblings.
    /// </summary>
    private static void Describe(Transform transform, StringBuilder line, List<StringBuilder> lines)
    {
        var item = transform.gameObject;
        // An inactive object hides its whole subtree, so hidden pages print nothing.
        if (!item.activeInHierarchy)
        {
            return;
        }
        if (item.GetComponent<PageBase>() != null)
        {
            line = new StringBuilder("[" + item.name + "]");
            lines.Add(line);
        }
        var text = item.GetComponent<Text>();
        if (text != null)
        {
            line.Append($" {item.name} \"{text.text}\"");
        }
        var image = item.GetComponent<Image>();
        if (image != null)
        {
            // Sprite name if set, else the fill amount to two decimals, e.g. Progress 0.50 for a
            // half-filled bar.
            line.Append($" {item.name} {(image.sprite != null ? image.sprite.name : image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture))}");
        }
        var button = item.GetComponent<Button>();
        // Only buttons that can't be pressed are listed; pressable ones show only through their
        // texts and images.
        if (button != null && !button.interactable)
        {
            line.Append($" {item.name} (can't be pressed)");
        }
        var render = item.GetComponent<SpriteRenderer>();
        if (render != null && render.sprite != null)
        {
            line.Append($" {item.name} {render.sprite.name}");
        }
        for (var i = 0; i < transform.childCount; i++)
        {
            Describe(transform.GetChild(i), line, lines);
        }
    }
}
