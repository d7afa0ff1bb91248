/*
 * Turns each typed line into a command word and its rest, then acts on the scene SceneBuilder
 * built the way input would reach it. Time passes through Engine.Run and Engine.Step. Handler
 * names listed in SceneBuilder.ClickHandlers are called by reflection. Buttons' onClick and the
 * slider's and jump button's pointer handlers are invoked directly, and touches or the Escape key
 * are queued before one step. Find resolves slash paths from Engine.Roots for press and show;
 * Describe prints a subtree one object a line, and State reads the game's singletons into one
 * line. Exceptions thrown by game code during clicks, presses and pointer events go to
 * Engine.Report.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Drives the built scene from typed commands, one a line, as a player and Unity's event system
/// would: frames, the buttons' On Click, the slider and jump button, touches and the back key.
/// What each command shows and what the game logs is written through Engine.Output.
/// </summary>
public static class Host
{
    /// <summary>
    /// Numbers are parsed and formatted with the invariant culture, so "0.5" reads as a half and
    /// coordinates print with a dot whatever the machine's locale.
    /// </summary>
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    static void Print(string text) => Engine.Output(text);

    public static void Execute(string line)
    {
        // Blank lines and lines starting with '#' after trimming are skipped, the same lines
        // Program does not echo.
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return;
        }
        // The first word is the command; rest keeps everything after the first space, inner spaces
        // included, and args splits it on runs of spaces. For "click UIScript.SpeedRunChapterClick
        // 4" rest is "UIScript.SpeedRunChapterClick 4" and args has two entries. press and show
        // take rest whole, so a path such as "Main Camera" keeps its space.
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (command)
        {
            case "wait":
                // A missing or malformed number makes float.Parse throw, and that exception leaves
                // Execute.
                Engine.Run(float.Parse(rest, Invariant));
                break;
            case "click":
                // Only the first two words count; anything after a second word is ignored.
                Click(args[0], args.Length > 1 ? args[1] : null);
                break;
            case "press":
                Press(rest);
                break;
            case "slider":
                Slide(float.Parse(rest, Invariant));
                break;
            case "pointer":
                // Any first word other than "down" is a release, and any control other than "jump"
                // means the speed slider.
                Pointer(args[0] == "down", args[1]);
                break;
            case "touch":
                // Only "began" and "moved" are recognised; every other word becomes Ended. The
                // finger id is optional and defaults to 0, and the touch is queued before one
                // Engine.Step.
                TouchPhase phase = args[0] == "began" ? TouchPhase.Began : args[0] == "moved" ? TouchPhase.Moved : TouchPhase.Ended;
                Input.AddTouch(new Touch
                {
                    phase = phase,
                    position = new Vector2(float.Parse(args[1], Invariant), float.Parse(args[2], Invariant)),
                    fingerId = args.Length > 3 ? int.Parse(args[3], Invariant) : 0
                });
                Engine.Step();
                break;
            case "key":
                // The argument is ignored: the key sent is always Escape, followed by one step.
                Input.PressKey(KeyCode.Escape);
                Engine.Step();
                break;
            case "show":
                Show(rest);
                break;
            case "state":
                Print(State());
                break;
            default:
                Print("unknown command: " + line);
                break;
        }
    }

    /// <summary>A scene object by path: a root's name, then child names or indexes, '/'-separated.</summary>
    public static Transform Find(string path)
    {
        // The first segment must equal a root's name; the first root with that name in
        // Engine.Roots order wins.
        string[] parts = path.Split('/');
        Transform t = null;
        foreach (GameObject root in Engine.Roots)
        {
            if (root.name == parts[0])
            {
                t = root.transform;
                break;
            }
        }
        for (int i = 1; i < parts.Length && t != null; i++)
        {
            // A segment that parses as an integer below childCount is a child index, like the
            // numbers Show prints; otherwise it is looked up by name, so a larger number still
            // finds a child literally named with it. "HomeCanvas/1/2" gives the third child of
            // HomeCanvas's second child. Once a step finds nothing the loop stops and null comes
            // back.
            t = int.TryParse(parts[i], out int index) && index < t.childCount ? t.GetChild(index) : t.Find(parts[i]);
        }
        return t;
    }

    /// <summary>The first component of the type in the scene, active or not, as a button's On Click names it.</summary>
    public static Component FindComponent(Type type)
    {
        // Walks the hierarchy depth first with an explicit stack. Roots, and later each object's
        // children, are pushed in reverse so they pop in listed order, making the first match the
        // one a top-down reading of Show's output meets first. Inactive objects are visited too,
        // since the walk goes by transforms, not by active state.
        var stack = new Stack<Transform>();
        for (int i = Engine.Roots.Count - 1; i >= 0; i--)
        {
            stack.Push(Engine.Roots[i].transform);
        }
        while (stack.Count > 0)
        {
            Transform t = stack.Pop();
            Component c = t.gameObject.GetComponent(type);
            if (c != null)
            {
                return c;
            }
            for (int i = t.childCount - 1; i >= 0; i--)
            {
                stack.Push(t.GetChild(i));
            }
        }
        return null;
    }

    /// <summary>What a scene button's On Click does: a handler, with its argument, that one of the scene's
    /// buttons calls (SceneBuilder.ClickHandlers), on the scene's component of that type.</summary>
    public static void Click(string handler, string arg = null)
    {
        // The handler, with its argument joined by one space, must match a ClickHandlers entry
        // exactly, so "UIScript.SpeedRunChapterClick 4" is accepted but the same handler with 3 is
        // refused.
        if (Array.IndexOf(SceneBuilder.ClickHandlers, arg == null ? handler : handler + " " + arg) < 0)
        {
            Print("no handler " + handler);
            return;
        }
        // Every accepted entry contains a dot: the type name is what comes before the last one,
        // looked up in the assembly that defines GameManager, and the method name is what follows.
        int dot = handler.LastIndexOf('.');
        Type type = typeof(GameManager).Assembly.GetType(handler.Substring(0, dot));
        Component target = type == null ? null : FindComponent(type);
        MethodInfo method = null;
        if (target != null)
        {
            // Public instance methods are matched on name and on parameter count, none without an
            // argument and one with it; when several match, the last one GetMethods returns is
            // kept.
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                if (m.Name == handler.Substring(dot + 1) && m.GetParameters().Length == (arg == null ? 0 : 1))
                {
                    method = m;
                }
            }
        }
        if (method == null)
        {
            Print("no handler " + handler);
            return;
        }
        // The text argument is converted to the parameter's type, so "4" becomes an int and
        // "false" a bool, while a string parameter receives it as is.
        object[] values = arg == null ? null : new[] { Convert.ChangeType(arg, method.GetParameters()[0].ParameterType, Invariant) };
        try
        {
            method.Invoke(target, values);
        }
        catch (TargetInvocationException e)
        {
            // Reflection wraps the handler's own exception, so the inner one is reported; the
            // frame is ended whether or not the handler threw.
            Engine.Report(e.InnerException);
        }
        Engine.EndFrame();
    }

    /// <summary>Taps the Button at the path; a hidden or non-interactable one does nothing.</summary>
    public static void Press(string path)
    {
        Transform t = Find(path);
        Button button = t == null ? null : t.GetComponent<Button>();
        if (button == null)
        {
            Print("no button at " + path);
        }
        else if (!button.gameObject.activeInHierarchy || !button.interactable)
        {
            // An interactable button can only get here through an inactive hierarchy, so the
            // message says hidden; one both hidden and not interactable is reported as not
            // interactable.
            Print(path + " does nothing (" + (button.interactable ? "hidden" : "not interactable") + ")");
        }
        else
        {
            try
            {
                // The listeners SceneBuilder wired run directly; an exception from them is
                // reported and the frame still ends.
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                Engine.Report(e);
            }
            Engine.EndFrame();
        }
    }

    /// <summary>Holds the speed slider and drags it to the value (0 to 100).</summary>
    public static void Slide(float value)
    {
        Slider slider = InputScript.Instance.speedSlider;
        if (!slider.gameObject.activeInHierarchy)
        {
            Print("the slider is hidden");
            return;
        }
        // If the game does not already count the slider as held, a pointer-down goes to its
        // SliderController first, so the value change arrives as a drag of a held slider. Unlike
        // Pointer, exceptions here are not caught.
        if (!InputScript.Instance.sliderPressed)
        {
            slider.GetComponent<SliderController>().OnPointerDown(new PointerEventData());
        }
        if (slider.interactable)
        {
            // A non-interactable slider keeps its value, though the press above has already been
            // sent.
            slider.value = value;
        }
    }

    /// <summary>
    /// Sends a bare pointer-down or pointer-up event to the jump button or the speed slider; the
    /// first component on that object implementing the matching handler interface receives it. A
    /// release is sent without checking that a press came first.
    /// </summary>
    public static void Pointer(bool down, string control)
    {
        Component target = control == "jump" ? InputScript.Instance.jumpButton : InputScript.Instance.speedSlider;
        if (!target.gameObject.activeInHierarchy)
        {
            Print("the " + control + " control is hidden");
            return;
        }
        try
        {
            if (down)
            {
                target.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData());
            }
            else
            {
                target.GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData());
            }
        }
        catch (Exception e)
        {
            Engine.Report(e);
        }
    }

    public static void Show(string path)
    {
        Transform t = Find(path);
        if (t == null)
        {
            Print("nothing at " + path);
            return;
        }
        // The whole subtree is rendered into one buffer and printed at once, with the trailing
        // newline trimmed.
        var text = new StringBuilder();
        Describe(t, 0, text);
        Print(text.ToString().TrimEnd());
    }

    static void Describe(Transform t, int depth, StringBuilder text)
    {
        // Each object takes one line: two spaces of indent per depth, its sibling index, which
        // Find accepts as a path segment, and its name, then markers for what it holds.
        text.Append(' ', depth * 2).Append(t.GetSiblingIndex()).Append(' ').Append(t.name);
        // activeSelf is read, so only the object switched off itself is marked; its children show
        // no marker.
        if (!t.gameObject.activeSelf)
        {
            text.Append(" [inactive]");
        }
        Text label = t.GetComponent<Text>();
        if (label != null)
        {
            // Line breaks in a label are written as \n so each object stays on one line.
            text.Append(" text=\"").Append(label.text.Replace("\n", "\\n")).Append('"');
        }
        Image image = t.GetComponent<Image>();
        if (image != null)
        {
            text.Append(" image=").Append(Hex(image.color));
            if (image.sprite != null)
            {
                text.Append(" sprite=").Append(image.sprite.name);
            }
        }
        Button button = t.GetComponent<Button>();
        if (button != null && !button.interactable)
        {
            text.Append(" [not interactable]");
        }
        SpriteRenderer sprite = t.GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            // Sprites show their world position to two decimals, e.g. " at (0.00, 0.50)" for the
            // player as built.
            text.Append(" color=").Append(Hex(sprite.color)).Append(string.Format(Invariant, " at ({0:F2}, {1:F2})", t.position.x, t.position.y));
        }
        // Only the x scale is checked and printed, so a change in y alone does not show.
        if (t.localScale.x != 1)
        {
            text.Append(string.Format(Invariant, " scale={0:F2}", t.localScale.x));
        }
        AudioSource source = t.GetComponent<AudioSource>();
        if (source != null)
        {
            text.Append(source.mute ? " [muted]" : "").Append(source.isPlaying ? " [playing]" : "");
        }
        Camera camera = t.GetComponent<Camera>();
        if (camera != null)
        {
            text.Append(" background=").Append(Hex(camera.backgroundColor));
        }
        text.Append('\n');
        for (int i = 0; i < t.childCount; i++)
        {
            Describe(t.GetChild(i), depth + 1, text);
        }
    }

    /// <summary>
    /// Each channel is scaled to 0–255 and rounded, then printed as two hex digits in RGBA order:
    /// Color(1, 0.5, 0, 1) gives 255, 128, 0, 255, so "#FF8000FF".
    /// </summary>
    static string Hex(Color c) => string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", (int)Math.Round(c.r * 255), (int)Math.Round(c.g * 255), (int)Math.Round(c.b * 255), (int)Math.Round(c.a * 255));

    /// <summary>
    /// Reads GameManager, UIScript, LivesManagerScript, SpeedPlayer and the main camera into one
    /// line, positions and timer to two decimals.
    /// </summary>
    public static string State()
    {
        GameManager gm = GameManager.Instance;
        UIScript ui = UIScript.Instance;
        LivesManagerScript lives = LivesManagerScript.Instance;
        SpeedPlayer player = SpeedPlayer.Instance;
        // Lives print as "infinite" when infiniteLives is set, else the count; stars come from
        // speedRunCoinCount in SpeedRun mode and from currentCoinCount otherwise.
        return string.Format(Invariant,
            "screen={0} mode={1} chapter={2} level={3} lives={4} stars={5} deaths={6} timer={7:F2} player=({8:F2}, {9:F2}) playing={10} camera=({11:F2}, {12:F2})",
            gm.androidBackHandler.currentScreen, gm.gameMode, gm.CurrentChapterInt, gm.CurrentLevelInt,
            lives.infiniteLives ? "infinite" : lives.currentLives.ToString(Invariant),
            gm.gameMode == GameMode.SpeedRun ? ui.speedRunCoinCount : ui.currentCoinCount, ui.deathCount, ui.secondsToComplete,
            player.transform.position.x, player.transform.position.y, player.isPlaying,
            Camera.main.transform.position.x, Camera.main.transform.position.y);
    }
}
