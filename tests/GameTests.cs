/*
 * Drives the game only through Commands.Run, which takes typed lines such as "mouse x y", "move
 * 1", "wait 1" and "fire on", and then reads player, zombie, inventory and scene state through the
 * helper properties. xUnit builds a new GameTests for each test, so the constructor runs before
 * every test: it resets the static fields, then World.Start builds the first scene, and no test
 * sees another's objects. The helpers find objects with FindObjectOfType, which looks only at
 * active objects. Once no active zombie is left, Zombie gives null and the zombie helpers built on
 * it throw.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test a job of the game, then the rules they rest on, each run through the start's scenes
/// and typed commands.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Expected border colours of an inventory slot: base when idle, highlight while the pointer is
    /// over it, selected for the current slot. Border is compared with these exactly.
    /// </summary>
    private static readonly Color _base = new Color32(255, 255, 255, 255);
    private static readonly Color _highlight = new Color32(255, 180, 0, 255);
    private static readonly Color _selected = new Color32(30, 255, 0, 255);

    /// <summary>
    /// Every static of the engine, the game and the start as a new process has it; the collections
    /// they start with are all empty.
    /// </summary>
    private static readonly (FieldInfo Field, object Value)[] _freshStatics =
        new[] { typeof(Engine), typeof(PlayerController), typeof(World) }
        .SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.IsGenericTypeDefinition)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, Fresh(f.GetValue(null))))
        .ToArray();

    /// <summary>
    /// Each field captured in _freshStatics is given back its value from when the class was loaded.
    /// Literal and readonly fields are left out of the capture because they cannot be reassigned.
    /// Open generic types are skipped because reading their static fields throws.
    /// </summary>
    public GameTests()
    {
        foreach ((FieldInfo field, object value) in _freshStatics)
        {
            field.SetValue(null, Fresh(value));
        }
        // World.Start runs after the reset, so the scene it builds is registered in the emptied
        // engine collections.
        World.Start();
    }

    /// <summary>
    /// Arrays are shallow-cloned. Other collections (strings excluded) are replaced by a new
    /// instance of their own type made with its parameterless constructor, so they start empty.
    /// Strings, null and every other value come back as they are. Fresh runs both when a value is
    /// captured and when it is restored, so a live static never shares its array or collection with
    /// the stored copy.
    /// </summary>
    private static object Fresh(object value) => value is Array array ? array.Clone()
        : value is IEnumerable && !(value is string) ? Activator.CreateInstance(value.GetType()) : value;

    private static Transform Player => PlayerController.Instance.transform;
    private static Vector2 Velocity => Player.GetComponent<Rigidbody2D>().velocity;
    private static ZombieController Zombie => Object.FindObjectOfType<ZombieController>();
    private static int ZombieHealth => Zombie.GetComponent<Health>().CurrentHealth;
    private static Animator ZombieAnimator => Zombie.GetComponentInChildren<Animator>();
    private static string Lives => Object.FindObjectOfType<TextMeshProUGUI>().text;
    private static string Outfit => VisualHandler.Instance.CurrentVisual.name;
    private static string[] Pickups => Object.FindObjectsOfType<TakableObject>().Select(p => p.name).ToArray();
    /// <summary>
    /// Reads the colour of the second Image found under the slot.
    /// </summary>
    private static Color Border(int slot) => InventorySlots.InventorySlotsList[slot].GetComponentsInChildren<UnityEngine.UI.Image>()[1].color;

    /// <summary>
    /// Runs the lines in order and joins what each returns. OutfitByNumber checks that this joined
    /// output is empty.
    /// </summary>
    private static string Run(params string[] lines) => string.Concat(lines.Select(Commands.Run));

    /// <summary>
    /// The pistol lies under the mouse at (2, 0.3): "use" takes it, and the mouse then moves far to
    /// the right, which makes the player face right.
    /// </summary>
    private static void TakePistol() => Run("mouse 2 0.3", "use", "mouse 20 1");

    [Fact]
    public void Walk()
    {
        Run("mouse 20 1", "move 1", "wait 1");
        // One second at walking speed 1.5 moves x by about 1.5. The range allows for frame steps.
        Assert.Equal(1.5f, Velocity.x, 3);
        Assert.InRange(Player.position.x, 1.4f, 1.6f);
        Assert.Equal(1, Commands.PlayerAnimator.GetInteger("walk"));
        Run("mouse -20 1", "move 1");
        Assert.Equal(-1, Commands.PlayerAnimator.GetInteger("walk"));
    }

    [Fact]
    public void RunIsCappedAgainstTheFacing()
    {
        Run("mouse 20 1", "run on", "move 1");
        Assert.Equal(3f, Velocity.x, 3);
        Assert.True(Commands.PlayerAnimator.GetBool("isRunning"));
        Run("move -1");
        // Running right gives 3. Moving left while still facing right gives -2.25, that is 0.75 of
        // the run speed.
        Assert.Equal(-2.25f, Velocity.x, 3);
    }

    [Fact]
    public void JumpOnlyFromTheGround()
    {
        Run("jump");
        float impulse = Velocity.y;
        Assert.InRange(impulse, 2.5f, 3f);
        Run("jump");
        // A jump in the air adds no impulse, so only gravity has changed y since the first jump.
        Assert.True(Velocity.y < impulse);
        Run("wait 1");
        // After landing on the ground collider, the body rests at y 0 with no vertical speed.
        Assert.Equal(0f, Velocity.y);
        Assert.Equal(0f, Player.position.y, 3);
    }

    [Fact]
    public void FacingFollowsTheMouse()
    {
        Run("mouse -5 0");
        Assert.Equal(-1f, Player.localScale.x);
        Run("mouse 5 0");
        Assert.Equal(1f, Player.localScale.x);
    }

    [Fact]
    public void MeleeSwingsOncePerCooldown()
    {
        // Puts the player near enough to the zombie that a swing to the right lands.
        Player.position = new Vector3(8.5f, 0, 0);
        Run("mouse 20 1", "hit");
        Assert.Equal(1, Commands.PlayerAnimator.GetInteger("attack"));
        Run("wait 0.1", "hit", "wait 0.2");
        Assert.Equal(0, Commands.PlayerAnimator.GetInteger("attack"));
        // The second "hit" came inside the cooldown, so only one point of health is lost: 3 to 2.
        // The attack parameter is back at 0 by then.
        Assert.Equal(2, ZombieHealth);
        Run("wait 0.8", "fire on", "wait 0.2");
        // Once the cooldown has passed, "fire on" with nothing equipped swings again, and health
        // goes from 2 to 1.
        Assert.Equal(1, ZombieHealth);
    }

    [Fact]
    public void MeleeHitsOnlyAZombieOnTheZombieLayer()
    {
        Player.position = new Vector3(8.5f, 0, 0);
        Zombie.name = "Walker";
        Run("mouse 20 1", "hit", "wait 1.2");
        Zombie.name = "Zombie";
        Zombie.gameObject.layer = 0;
        Run("hit", "wait 0.2");
        // Neither swing lands, first with the name changed and then on layer 0, so a hit needs
        // both the name "Zombie" and its layer.
        Assert.Equal(3, ZombieHealth);
    }

    [Fact]
    public void ShootWithItsCooldownUntilTheZombieDies()
    {
        TakePistol();
        Run("fire on");
        Assert.Equal(2, ZombieHealth);
        Run("wait 0.2");
        // A second shot within 0.2 s is still in the cooldown.
        Assert.Equal(2, ZombieHealth);
        Run("wait 0.5");
        // Within another 0.5 s the further shots kill it, and no active zombie is left.
        Assert.Null(Zombie);
    }

    [Fact]
    public void FlashLight()
    {
        // The flashlight is the gun's only child; Single fails the test if there are more.
        GameObject light = VisualHandler.Instance.Gun.transform.Cast<Transform>().Single().gameObject;
        Run("light on");
        Assert.True(light.activeSelf);
        Run("light off");
        Assert.False(light.activeSelf);
    }

    [Fact]
    public void HighlightUnderTheMouse()
    {
        Run("mouse 2 0.3");
        var pistol = (Component)UsableHandler.Instance.CurrentSelectedObject;
        Assert.Equal("Pistol", pistol.name);
        // Highlighting hangs eight "Outline" children on the pickup, and they are all removed once
        // the mouse leaves it.
        Assert.Equal(8, pistol.transform.Cast<Transform>().Count(t => t.name == "Outline"));
        Run("mouse 0 5");
        Assert.Null(UsableHandler.Instance.CurrentSelectedObject);
        Assert.Empty(pistol.transform.Cast<Transform>());
    }

    [Fact]
    public void TakeIntoTheFirstFreeSlot()
    {
        TakePistol();
        Assert.Equal("Pistol", Commands.SlotNames()[0]);
        Assert.Equal(0, InventorySlots.CurrentSelectedNumber);
        Assert.Equal("Pistol", Outfit);
        Assert.Equal(new[] { "Bat" }, Pickups);
    }

    [Fact]
    public void NoNinthItemIsTaken()
    {
        for (int i = 0; i < InventorySlots.InventorySlotsLength; i++)
        {
            // Every slot is filled directly, so taking the pistol finds no room and leaves it in
            // the scene.
            Inventory.Add(World.Visuals("Bat"));
        }
        TakePistol();
        Assert.DoesNotContain("Pistol", Commands.SlotNames());
        Assert.Contains("Pistol", Pickups);
    }

    [Fact]
    public void SlotsScrollAndWrapSwitchingTheOutfit()
    {
        // Slot 0 starts selected. Scrolling wraps over the eight slots: -1 from 0 gives 7, and +1
        // from 7 gives 0 again.
        Assert.Equal(_selected, Border(0));
        TakePistol();
        Run("scroll 1");
        Assert.Equal(1, InventorySlots.CurrentSelectedNumber);
        Assert.Equal("Empty", Outfit);
        Run("scroll -1");
        Assert.Equal("Pistol", Outfit);
        Run("scroll -1");
        Assert.Equal(7, InventorySlots.CurrentSelectedNumber);
        Run("scroll 1");
        Assert.Equal(0, InventorySlots.CurrentSelectedNumber);
    }

    [Fact]
    public void SlotPointerEventsBlockFireAndSelect()
    {
        TakePistol();
        // While the pointer is over slot 3, holding fire does not shoot, so health stays 3.
        // Leaving the slot lets the held fire shoot, which takes health to 2.
        Run("slot 3 enter", "fire on", "wait 0.1");
        Assert.Equal(_highlight, Border(3));
        Assert.Equal(3, ZombieHealth);
        Run("slot 3 exit");
        Assert.Equal(_base, Border(3));
        Assert.Equal(2, ZombieHealth);
        Run("fire off", "slot 3 click");
        // Clicking selects slot 3 and takes the selected border off slot 0. Entering and leaving a
        // selected slot keeps its selected colour.
        Assert.Equal(_selected, Border(3));
        Assert.Equal(_base, Border(0));
        Run("slot 3 enter", "slot 3 exit");
        Assert.Equal(_selected, Border(3));
        Assert.Equal(3, InventorySlots.CurrentSelectedNumber);
        Assert.Equal("Empty", Outfit);
    }

    [Fact]
    public void DropIntoTheSceneAndTakeAgain()
    {
        Run("drop");
        // Dropping from an empty slot adds nothing: the scene still holds only its two pickups.
        Assert.Equal(new[] { "Pistol", "Bat" }, Pickups);
        TakePistol();
        // Walks about 1.5 right before dropping, so the check on x shows the pistol lands at the
        // player's new position under "Items".
        Run("move 1", "wait 1", "move 0", "drop");
        Assert.Equal("Empty", Commands.SlotNames()[0]);
        Assert.Equal("Empty", Outfit);
        TakableObject dropped = Object.FindObjectsOfType<TakableObject>().Single(p => p.name == "Pistol");
        Assert.Equal("Items", dropped.transform.parent.name);
        Assert.Equal(Player.position.x, dropped.transform.position.x, 3);
        Run($"mouse {dropped.transform.position.x} 0.3", "use");
        Assert.Equal("Pistol", Commands.SlotNames()[0]);
    }

    [Fact]
    public void OutfitByNumber()
    {
        Run("outfit 2");
        Assert.Equal("Bat", Outfit);
        // Outfits are numbered from 1: 1 is the pistol and 2 the bat. Number 9 prints nothing and
        // leaves the outfit as it was.
        Assert.Equal("", Run("outfit 9"));
        Assert.Equal("Bat", Outfit);
        Run("outfit 1");
        Assert.Equal("Pistol", Outfit);
    }

    [Fact]
    public void DoorsLeadToTheOtherSceneAndBack()
    {
        // The player is kept before the door, to prove the same instance survives the scene load.
        PlayerController player = PlayerController.Instance;
        TakePistol();
        Run("mouse 0 1", "use");
        var virtualCamera = Object.FindObjectOfType<Cinemachine.CinemachineVirtualCamera>();
        Assert.Equal("Door1", virtualCamera.Follow.name);
        Run("wait 0.3");
        // Using the door makes the camera follow it and shrinks the lens, from 2.5 at 0.3 s to
        // 1.25 at 0.4 s, before House loads.
        Assert.Equal(2.5f, virtualCamera.m_Lens.OrthographicSize);
        Run("wait 0.1");
        Assert.Equal(1.25f, virtualCamera.m_Lens.OrthographicSize);
        Run("wait 1");
        Assert.Equal("House", Engine.SceneName);
        Assert.Same(player, PlayerController.Instance);
        // In House the player arrives at x -3 with the inventory and the bullet pool kept. The
        // door there leads back to x 0 on the Street.
        Assert.Equal(-3f, Player.position.x);
        Assert.Equal("Player", Object.FindObjectOfType<Cinemachine.CinemachineVirtualCamera>().Follow.name);
        Assert.Equal("Pistol", Commands.SlotNames()[0]);
        Assert.True(BulletPool.Instance);
        Run("mouse -3 1", "use", "wait 1");
        Assert.Equal("Street", Engine.SceneName);
        Assert.Equal(0f, Player.position.x);
    }

    [Fact]
    public void ZombieWalksAtThePlayerAndStopsWhenItLeaves()
    {
        Run("mouse 20 1", "move 1", "wait 3.2");
        Assert.True(ZombieAnimator.GetBool("isWalking"));
        Assert.False(ZombieAnimator.GetBool("isRunning"));
        // The zombie walks toward the player on its left at speed 1 without running, and it stops
        // once the player has moved away for 2 s.
        Assert.Equal(-1f, Zombie.GetComponent<Rigidbody2D>().velocity.x);
        Run("move -1", "wait 2");
        Assert.False(ZombieAnimator.GetBool("isWalking"));
    }

    [Fact]
    public void ZombieRunsAndHitsUntilThePlayerDies()
    {
        Assert.Equal("Lives: 3", Lives);
        Run("mouse 20 1", "move 1", "wait 4", "move 0");
        // Near the player the zombie runs, and standing still lets it hit, which costs one life
        // after 1.5 s.
        Assert.True(ZombieAnimator.GetBool("isRunning"));
        Run("wait 1.5");
        Assert.Equal("Lives: 2", Lives);
        Assert.Equal(1, ZombieAnimator.GetInteger("attack"));
        Run("wait 5");
        // Losing every life ends the game without quitting, while "exit" does both.
        Assert.True(Commands.Over);
        Assert.False(Application.Quitting);
    }

    [Fact]
    public void ExitQuits()
    {
        Run("exit");
        Assert.True(Application.Quitting);
        Assert.True(Commands.Over);
    }
}
