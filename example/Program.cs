// The start: a console stand-in for the Unity player, which is not rebuilt here. It loads the scene
// the scripts look up, with the project's components and their scene values, and plays typed
// commands, one a line, running one frame after each. The screen goes to standard output, the log
// to standard error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using BelviNia.LANLANIA;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Builds the scene once, then hands each line of standard input to Scene.Do until the input
    /// ends, with Console.Out as the screen.
    /// </summary>
    public static void Main()
    {
        Scene.Load();
        string line;
        while ((line = Console.ReadLine()) != null)
            Scene.Do(line, Console.Out);
    }
}

public static class Scene
{
    /// <summary>
    /// Seconds of game time per frame; wait divides its seconds by this, so wait 1 runs 50 frames.
    /// </summary>
    private const float Frame = 0.02f;
    /// <summary>
    /// Scene roots in the order they were built; Load activates them in this order and All walks
    /// them in it.
    /// </summary>
    private static readonly List<GameObject> roots = new List<GameObject>();
    /// <summary>
    /// Kept for the commands: canvas holds the panels, mainCamera feeds show, and player receives
    /// hit.
    /// </summary>
    private static GameObject canvas, mainCamera, player;

    public static void Load()
    {
        // Calls to "__Internal" from the assembly holding ApplePay load libstore.so from the
        // program folder; returning IntPtr.Zero for any other name leaves it to the runtime's
        // usual lookup.
        NativeLibrary.SetDllImportResolver(typeof(ApplePay).Assembly, (name, assembly, path) =>
            name == "__Internal" ? NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, "libstore.so")) : IntPtr.Zero);

        mainCamera = Root("Main Camera");
        mainCamera.AddComponent<CameraRotControler>().MainCam = mainCamera;
        var audio = Root("AudioManager").AddComponent<AudioManager>();
        audio.AudioCp = new[] { new AudioClip("Sound0") };
        audio.MusicAudioCp = Enumerable.Range(0, 5).Select(i => new AudioClip("Music" + i)).ToArray();
        var mask = Root("UIMaskPanel");
        // Fields are set right after AddComponent while the root is still inactive, so no Awake
        // has run yet and each one sees these values.
        mask.AddComponent<UIMaskPanel>().UiMaskPanel = Child(mask, "Mask", false);
        Root("MessageTip").AddComponent<MessageTip>();
        Root("LevelsManage").AddComponent<LevelsManage>();
        var push = Root("PushIconPanel");
        push.AddComponent<PushIconPanel>().PushIcon = Child(push, "PushIcon", false);
        Root("TJSDK").AddComponent<TJSDKBase>();
        player = Root("Player");
        player.AddComponent<Controller>();
        player.AddComponent<TrailControler>().Trail = Child(player, "Trail", false);
        player.AddComponent<ReviveControler>().ReviveSprite = Child(player, "ReviveSprite", false);
        // Supplies the Collider2D that the hit command passes to the player.
        Root("Obstacle").AddComponent<Collider2D>();

        Root("Spinner").AddComponent<RotateSelf>();
        var heart = Root("Heart").AddComponent<ScaleYouyu>();
        heart.mScale = 1.5f;
        heart.mScaleTime = 1;
        var cloudTarget = Root("CloudTarget");
        cloudTarget.transform.localPosition = new Vector3(4, 0, 0);
        var cloud = Root("Cloud").AddComponent<MoveTarget>();
        cloud.TargetPosition = cloudTarget.transform;
        cloud.IntervalTime = 2;

        canvas = Root("Canvas");
        canvas.AddComponent<SceneManager>();
        var commit = canvas.AddComponent<Commit>();

        var start = Panel<StartPanel>("StartPanel");
        start.BgmSprite = new[] { new Sprite("MusicOn"), new Sprite("MusicOff") };
        Labels(start, "StartPanelGoldText", "StartPanelReviveCountText", "StartPanelHighScoreText");
        Child(start.gameObject, "SwitchSoundBtn").AddComponent<Image>().gameObject.AddComponent<Button>();
        Buttons(start, "EndlessModeBtn", "ClassicModeBtn", "StartPanelShopBtn", "StartPanelGiftBtn");

        Labels(Panel<GamePanel>("GamePanel"), "GameTipText", "HighScoreText", "ScoreText", "GamePanelGoldCoinText", "GamePanelReviveCountText");

        var levels = Panel<LevelsModePanel>("LevelsModePanel");
        levels.LockImage = new Sprite("Lock");
        levels.UnLockImage = new Sprite("UnLock");
        Buttons(levels, "BackBtn");
        var content = Child(levels.gameObject, "Content");
        content.AddComponent<LevelItemController>();
        // Five level buttons under Content, each with an Image, a LevelItemClick and a LevelNumber
        // label.
        for (int i = 0; i < 5; i++)
        {
            var item = Child(content, "LevelItem");
            item.AddComponent<Button>();
            item.AddComponent<Image>();
            item.AddComponent<LevelItemClick>();
            Child(item, "LevelNumber").AddComponent<Text>();
        }

        var shop = Panel<ShopPanel>("ShopPanel");
        Buttons(shop, "ShopPanelCloseBtn", "FillFrame1Btn", "FillFrame2Btn", "FillFrame3Btn", "FillFrame4Btn", "WatchAdBtn");
        Labels(shop, "WatchAdText", "LeftText", "ShopPanelGoldText", "ShopPanelReviveCountText");

        var gift = Panel<GiftPanel>("GiftPanel");
        Buttons(gift, "GiftPanelBackBtn", "GiftPanelConfirmBtn");
        Labels(gift, "GiftPanelResultTipText");
        Child(gift.gameObject, "GiftPanelInputField").AddComponent<InputField>();

        var end = Panel<EndPanel>("EndPanel");
        // Created inactive; Commit turns it on only while its one-second show runs.
        commit.EndPanelCommit = Child(end.gameObject, "Commit", false);
        Labels(end, "EndPanelTipText", "EndPanelScoreText", "EndPanelHighScoreText");

        var revive = Panel<RevivePanel>("RevivePanel");
        // These label names repeat EndPanel's; Find picks the one under whichever panel is active.
        Labels(revive, "RevivePanelReviveCountText", "EndPanelTipText", "EndPanelScoreText", "EndPanelHighScoreText");
        Buttons(revive, "RevivePanelConfirmBtn", "RevivePanelCancelBtn");
        commit.RevivePanelCommit = Child(revive.gameObject, "RevivePanelCommit", false);

        // Awake and OnEnable run here for scripts on active objects, root by root in build order
        // and each parent before its children; the panels, built inactive, wake later when they
        // are opened.
        foreach (var root in roots)
            root.SetActive(true);
        // The first frame runs every pending Start, among them SceneManager's, which opens
        // StartPanel.
        Engine.RunFrame(Frame);
    }

    /// <summary>
    /// Runs one typed command, then one frame (wait runs its own frames).
    /// </summary>
    public static void Do(string line, TextWriter screen)
    {
        line = line.Trim();
        // A blank line runs no frame.
        if (line.Length == 0)
            return;
        // The split limit keeps spaces in the last word: send gets four parts so its argument may
        // hold spaces, and "type Box a b" sets the text "a b".
        string[] words = line.Split(' ', line.StartsWith("send ") ? 4 : 3);
        try
        {
            switch (words[0])
            {
                case "click":
                    // An unknown name, an inactive button or one that is not interactable does
                    // nothing, and the frame still runs.
                    var button = Find(words[1])?.GetComponent<Button>();
                    if (button != null && button.gameObject.activeInHierarchy && button.interactable)
                        button.onClick.Invoke();
                    break;
                case "tap":
                    // Presses the open panel, if a component on it handles pointer-down; otherwise
                    // nothing happens.
                    OpenPanel()?.GetComponent<IPointerDownHandler>()?.OnPointerDown(new PointerEventData());
                    break;
                case "type":
                    // An unknown name throws here and the catch below logs it; with no text given
                    // the field is cleared.
                    Find(words[1]).GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
                    break;
                case "wait":
                    // Seconds become whole frames by rounding: wait 0.5 runs 25 frames.
                    for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Frame); i > 0; i--)
                        Engine.RunFrame(Frame);
                    // Returns so that no extra frame follows the wait's own frames.
                    return;
                case "hit":
                    // Delivers a collision with Obstacle to every script on Player; Controller
                    // opens RevivePanel only while GameReady and CanTrigger are both true.
                    player.SendMessage("OnTriggerEnter2D", Find("Obstacle").GetComponent<Collider2D>());
                    break;
                // GameObject.Find sees only active objects; a fourth word is passed as the string
                // argument, as the TJSDK callbacks take it.
                case "send":
                    if (words.Length > 3)
                        GameObject.Find(words[1]).SendMessage(words[2], words[3]);
                    else
                        GameObject.Find(words[1]).SendMessage(words[2]);
                    break;
                case "show":
                    // The open panel's name, or nothing after the colon when no panel is active.
                    screen.WriteLine("panel: " + OpenPanel()?.name);
                    // Every Text on an active object, in tree order, with each newline printed as
                    // a backslash and n so a label stays on one line.
                    foreach (var text in All().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Text>()).Where(t => t != null))
                        screen.WriteLine(text.name + ": " + text.text.Replace("\n", "\\n"));
                    // Two decimals in the invariant culture, so the output reads the same on any
                    // locale.
                    screen.WriteLine("camera z: " + mainCamera.transform.eulerAngles.z.ToString("F2", CultureInfo.InvariantCulture));
                    break;
                case "look":
                    // Prints the object's own active flag, which can be true under an inactive
                    // parent.
                    var target = Find(words[1]).transform;
                    screen.WriteLine($"{target.name}: active={target.gameObject.activeSelf} position={target.localPosition} scale={target.localScale} angle={target.eulerAngles}");
                    break;
                default:
                    Debug.LogError("unknown command: " + line);
                    break;
            }
        }
        catch (Exception e)
        {
            // Any exception from a command is logged to standard error, and the frame below still
            // runs.
            Debug.LogError(e);
        }
        // One frame after every command lets Start, Update, coroutines and tweens react before the
        // next line is read.
        Engine.RunFrame(Frame);
    }

    private static GameObject OpenPanel()
    {
        // The open panel is the first Canvas child whose own flag is on; SceneManager.Open turns
        // the previous one off before showing the next.
        return Enumerable.Range(0, canvas.transform.childCount).Select(i => canvas.transform.GetChild(i).gameObject).FirstOrDefault(p => p.activeSelf);
    }

    private static IEnumerable<GameObject> All()
    {
        // Every object under the scene roots, active or not, in tree order.
        return roots.SelectMany(Tree);
    }

    private static IEnumerable<GameObject> Tree(GameObject gameObject)
    {
        // Pre-order: an object, then each child's subtree in child order.
        return new[] { gameObject }.Concat(Enumerable.Range(0, gameObject.transform.childCount).SelectMany(i => Tree(gameObject.transform.GetChild(i).gameObject)));
    }

    // The active one first where several share the name.
    private static GameObject Find(string name)
    {
        // OrderBy is stable, so among equals tree order holds; null when no object has the name.
        return All().Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
    }

    // Built inactive, so that the scene values are set before Awake.
    private static GameObject Root(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        // Listed so that Load can activate it and All can walk it.
        roots.Add(gameObject);
        return gameObject;
    }

    private static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent.transform);
        // A child created inactive stays off when its root is activated, since activation only
        // descends into children whose own flag is on.
        gameObject.SetActive(active);
        return gameObject;
    }

    private static T Panel<T>(string name) where T : Component
    {
        // Panels start inactive under Canvas, so only SceneManager shows them.
        return Child(canvas, name, false).AddComponent<T>();
    }

    private static void Labels(Component panel, params string[] names)
    {
        foreach (var name in names)
            Child(panel.gameObject, name).AddComponent<Text>();
    }

    private static void Buttons(Component panel, params string[] names)
    {
        foreach (var name in names)
            Child(panel.gameObject, name).AddComponent<Button>();
    }
}
