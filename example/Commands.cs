/*
 * Reads one typed command, checks and parses its arguments into a function right away, then runs
 * that function and advances the engine by one frame. Parse returns null for an unknown verb or
 * slot action, and Run reports both that and argument errors as unreadable without running a
 * frame. Failures while the function runs are returned as text instead of being thrown. Most verbs
 * become Input System messages sent to the player GameObject. The rest move the mouse, call a
 * slot's pointer handlers or an outfit change, wait out a number of frames, or build a text
 * snapshot of the game through Show.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using Object = UnityEngine.Object;

/// <summary>
/// Turns typed commands into the engine's input: Input System messages to the player, the mouse,
/// pointer events on the slots and UI button calls; each runs one frame after it.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Over becomes true once Application.Quit has been called or the player has been destroyed,
    /// because a destroyed Unity object tests false; Run then stops advancing frames and Program
    /// stops reading.
    /// </summary>
    public static bool Over => Application.Quitting || !PlayerController.Instance;

    /// <summary>
    /// The Animator sits on the same GameObject as VisualHandler's PlayerAnimation component; Show
    /// reads the walk, run and attack parameters from it.
    /// </summary>
    public static Animator PlayerAnimator => VisualHandler.Instance.PlayerAnimation.GetComponent<Animator>();

    public static string Run(string line)
    {
        // Runs of spaces count as one separator, so "move  2" parses like "move 2"; a blank line
        // gives no words and becomes a command that prints nothing but still advances one frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Func<string> command;
        try
        {
            // Argument errors surface here, before anything runs: a missing word gives an
            // IndexOutOfRangeException and a bad number or on/off word gives a FormatException.
            command = words.Length == 0 ? () => "" : Parse(words);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            command = null;
        }
        if (command == null)
        {
            // An unknown verb or slot action leaves no function, so the line is echoed back and no
            // frame runs.
            return "error: cannot read '" + line.Trim() + "'\n";
        }
        string output;
        try
        {
            output = command();
        }
        catch (Exception e)
        {
            // A failure while the command runs is printed with its stack trace, and the frame
            // below still runs.
            output = e + "\n";
        }
        if (!Over)
        {
            // Every accepted command is followed by exactly one frame, in which sent input and
            // mouse moves reach Update; after quitting or the player's death no frame runs.
            Engine.Frame();
        }
        return output;
    }

    /// <summary>
    /// Each slot is named after its Image's sprite, such as "Pistol" from the sprites World names
    /// after outfits, or "Empty" when it has none.
    /// </summary>
    public static string[] SlotNames() => InventorySlots.InventorySlotsList
        .Select(s => s.GetComponent<UnityEngine.UI.Image>().sprite?.name ?? "Empty").ToArray();

    private static Func<string> Parse(string[] words)
    {
        switch (words[0])
        {
            // Arguments are parsed here and captured by the returned function, so bad input fails
            // before any message is sent; move sets only x, so "move -1" sends (-1, 0).
            case "move": return Send("OnMove", new Vector2(Number(words[1]), 0));
            case "run": return Send("OnRun", OnOff(words[1]));
            case "jump": return Send("OnJump", true);
            case "fire": return Send("OnFire", OnOff(words[1]));
            case "hit": return Send("OnHit", true);
            case "light": return Send("OnFlashLight", OnOff(words[1]));
            case "use": return Send("OnUse", true);
            case "drop": return Send("OnDrop", true);
            case "scroll": return Send("OnInventory", Number(words[1]));
            case "exit": return Send("OnExit", true);
            case "mouse":
                var position = new Vector3(Number(words[1]), Number(words[2]), 0);
                // The new position is picked up by the engine's hover check in the next frame.
                return Do(() => Input.mousePosition = position);
            case "slot":
                // The slot index is read immediately, and each pointer call gets a fresh
                // PointerEventData.
                InventorySlots slot = InventorySlots.InventorySlotsList[int.Parse(words[1])];
                var data = new PointerEventData();
                switch (words[2])
                {
                    case "enter": return Do(() => slot.OnPointerEnter(data));
                    case "exit": return Do(() => slot.OnPointerExit(data));
                    case "click": return Do(() => slot.OnPointerClick(data));
                }
                return null;
            case "outfit":
                int number = int.Parse(words[1]);
                return Do(() => VisualHandler.Instance.ChangeFromInventory(number));
            case "wait":
                // Run adds one frame after every command, hence the minus one: "wait 1" gives 1 /
                // 0.02 = 50, so 49 frames here plus Run's makes 50, one second; "wait 0" gives -1,
                // leaving only Run's frame.
                int frames = (int)Math.Round(Number(words[1]) / Engine.DeltaTime) - 1;
                return Do(() =>
                {
                    // The loop stops early once the game is over, such as when the player dies
                    // mid-wait.
                    for (int i = 0; i < frames && !Over; i++)
                    {
                        Engine.Frame();
                    }
                });
            case "show": return Show;
        }
        return null;
    }

    private static Func<string> Do(Action action) => () =>
    {
        action();
        return "";
    };

    /// <summary>
    /// Wraps the value in an InputValue and delivers it through SendMessage under the On-prefixed
    /// action name.
    /// </summary>
    private static Func<string> Send(string message, object value) =>
        Do(() => PlayerController.Instance.gameObject.SendMessage(message, new InputValue(value)));

    /// <summary>
    /// The invariant culture makes "0.5" parse the same way in every locale.
    /// </summary>
    private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// Only the exact words on and off are accepted; anything else throws a FormatException, which
    /// Run reports as unreadable.
    /// </summary>
    private static bool OnOff(string word) => word == "on" ? true : word == "off" ? false : throw new FormatException();

    /// <summary>
    /// Builds a multi-line snapshot: scene, player state, lives text, outfit and flashlight, slots
    /// with the selected one bracketed (for example "slots Pistol [Bat]"), the highlighted object
    /// with its Outline child count, the camera, and a line per zombie.
    /// </summary>
    private static string Show()
    {
        Transform player = PlayerController.Instance.transform;
        Animator animator = PlayerAnimator;
        var selected = UsableHandler.Instance.CurrentSelectedObject as Component;
        CinemachineVirtualCamera virtualCamera = Object.FindObjectOfType<CinemachineVirtualCamera>();
        // facing prints localScale.x, the sign Gun shoots along; light reads on when any child of
        // the Gun is active, and World gives each Gun only its FlashLight.
        var text = new StringBuilder()
            .AppendLine("scene " + Engine.SceneName)
            .AppendLine($"player {player.position} velocity {player.GetComponent<Rigidbody2D>().velocity} "
                + $"facing {player.localScale.x} walk {animator.GetInteger("walk")} "
                + $"isRunning {animator.GetBool("isRunning")} attack {animator.GetInteger("attack")}")
            .AppendLine(Object.FindObjectOfType<TextMeshProUGUI>().text)
            .AppendLine("outfit " + VisualHandler.Instance.CurrentVisual.name + ", light "
                + (VisualHandler.Instance.Gun.transform.Cast<Transform>().Any(t => t.gameObject.activeSelf) ? "on" : "off"))
            .AppendLine("slots " + string.Join(" ", SlotNames().Select((name, i) =>
                i == InventorySlots.CurrentSelectedNumber ? "[" + name + "]" : name)))
            .AppendLine("highlighted " + (selected ? selected.name + " with "
                + selected.transform.Cast<Transform>().Count(t => t.name == "Outline") + " outlines" : "nothing"))
            .AppendLine($"camera follows {virtualCamera.Follow?.name} lens {virtualCamera.m_Lens.OrthographicSize}");
        foreach (ZombieController zombie in Object.FindObjectsOfType<ZombieController>())
        {
            Animator zombieAnimator = zombie.GetComponentInChildren<Animator>();
            text.AppendLine($"zombie {zombie.transform.position} health {zombie.GetComponent<Health>().CurrentHealth} "
                + $"isWalking {zombieAnimator.GetBool("isWalking")} isRunning {zombieAnimator.GetBool("isRunning")} "
                + $"attack {zombieAnimator.GetInteger("attack")}");
        }
        return text.ToString();
    }
}
