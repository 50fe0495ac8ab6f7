/*
 * Sets up in code what the game needs before it runs: layer names, three outfit assets and
 * builders for two connected scenes. It then loads Street and runs frames until the scene is
 * settled. Scene builders run whenever the engine performs a load, rebuilding camera, ground,
 * pickups and door each time. They build the kept player, canvas and bullet pool only on the first
 * load. Private serialized fields are filled through Engine.Set, before the components wake.
 */
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part that a Unity project keeps in its settings, assets and scene files: the
/// layers, the outfits, and the Street and House scenes, built in code.
/// </summary>
public static class World
{
    /// <summary>
    /// Order matters: index 0 (Empty) is the starting outfit and the only active child under
    /// Visuals, and Player builds one child per entry in this order for VisualHandler.
    /// </summary>
    private static Visuals[] _visuals;

    public static void Start()
    {
        // These names give LayerMask.GetMask and NameToLayer, used below and by Gun, something to
        // resolve.
        Engine.Layers[6] = "Ground";
        Engine.Layers[7] = "Player";
        Engine.Layers[8] = "Zombie";
        _visuals = new[] { Outfit("Empty", false), Outfit("Pistol", true), Outfit("Bat", false) };
        // Street leads to House, with its door at x 0, a zombie and both the Pistol and Bat
        // pickups; House leads back to Street, with its door at x -3, no zombie and only a Bat.
        Engine.Scenes["Street"] = () => Scene("House", 0, true, "Pistol", "Bat");
        Engine.Scenes["House"] = () => Scene("Street", -3, false, "Bat");
        // LoadScene only queues the load; the first of the frames below runs the Street builder.
        SceneManager.LoadScene("Street");
        // The load, every Start, then MainPanel's selection one frame later.
        for (int i = 0; i < 3; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Array.Find gives null for a name that is not an outfit.
    /// </summary>
    public static Visuals Visuals(string name) => System.Array.Find(_visuals, v => v.name == name);

    private static Visuals Outfit(string name, bool canFire)
    {
        Visuals visuals = ScriptableObject.CreateInstance<Visuals>();
        visuals.name = name;
        // The Object name is what Visuals() matches, and the sprite carries the same name, which
        // is what slots display.
        visuals.Name = name;
        visuals.CanFire = canFire;
        visuals.Sprite = new Sprite { name = name };
        visuals.Prefab = Engine.Prefab(name + "Outfit");
        // The prefab only carries these children; Player copies them into each outfit, so every
        // outfit gets a Gun at (0.4, 1.2) with an inactive FlashLight 0.5 further along.
        GameObject gun = Child(visuals.Prefab, "Gun", 0.4f, 1.2f);
        GameObject flashLight = Child(gun, "FlashLight", 0.5f, 0);
        flashLight.SetActive(false);
        Engine.Set(gun.AddComponent<Gun>(), "_flashLight", flashLight);
        // Empty has no pickup prefab; the others get a sprite, highlight and take behaviour, and a
        // 0.6-wide trigger raised 0.3 so it rests on the ground.
        if (name != "Empty")
        {
            visuals.GunPrefab = Engine.Prefab(name);
            visuals.GunPrefab.AddComponent<SpriteRenderer>().sprite = visuals.Sprite;
            visuals.GunPrefab.AddComponent<HighLightObject>();
            visuals.GunPrefab.AddComponent<TakableObject>();
            Box<BoxCollider2D>(visuals.GunPrefab, 0.6f, 0.6f, 0.3f, true);
        }
        return visuals;
    }

    /// <summary>
    /// The player, the canvas and the bullet pool keep themselves across loads, so they are built
    /// with the first load only.
    /// </summary>
    private static void Scene(string connectedScene, float doorX, bool zombie, params string[] pickups)
    {
        // The player survives loads, so Instance is set on every load after the first; player
        // stays null then, and the block at 251 is skipped.
        GameObject player = PlayerController.Instance ? null : Player();
        // A fresh camera at z -10 is built per scene, since ordinary scene objects are destroyed
        // on each load.
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        GameObject virtualCamera = new GameObject("Virtual Camera");
        virtualCamera.AddComponent<CinemachineVirtualCamera>().m_Lens.OrthographicSize = 5;
        virtualCamera.AddComponent<ToNewScene>();
        // The ground is 200 wide and 1 tall with offset -0.5, so its top edge sits at y 0, where
        // every other box starts.
        Box<BoxCollider2D>(Child(null, "Ground", 0, 0, "Ground"), 200, 1, -0.5f, false);
        new GameObject("Game").AddComponent<UsableHandler>();
        GameObject items = new GameObject("Items");
        // Pickups line up from x 2 in list order: Street gets the Pistol at 2 and the Bat at 3.
        for (int i = 0; i < pickups.Length; i++)
        {
            GameObject pickup = Object.Instantiate(Visuals(pickups[i]).GunPrefab, items.transform);
            // Renaming drops the "(Clone)" suffix that Instantiate appends, so the pickup carries
            // the bare outfit name.
            pickup.name = pickups[i];
            pickup.transform.localPosition = new Vector3(2 + i, 0, 0);
        }
        GameObject doorObject = Child(null, "Door1", doorX, 0);
        doorObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Door" };
        doorObject.AddComponent<HighLightObject>();
        doorObject.AddComponent<ClickableObject>();
        Box<BoxCollider2D>(doorObject, 1, 2, 1, true);
        Door door = doorObject.AddComponent<Door>();
        // Both scenes name their door Door1; each door records its own scene and the one it leads
        // to.
        Engine.Set(door, "_name", "Door1");
        Engine.Set(door, "_sceneName", Engine.SceneName);
        Engine.Set(door, "_connectedDoorSceneName", connectedScene);
        if (player)
        {
            // The door is handed to the player only when the player is built, on the first load.
            player.GetComponent<PlayerController>().CurrentDoor = door;
            Canvas(player.GetComponent<Health>());
            new GameObject("BulletPool").AddComponent<BulletPool>();
        }
        if (zombie)
        {
            Zombie(10);
        }
    }

    /// <summary>
    /// Builds the player on the Player layer with a 1×2 body whose offset of 1 puts its bottom at y
    /// 0, and marker children at y 1 and y 0 for the centre and feet.
    /// </summary>
    private static GameObject Player()
    {
        GameObject player = Child(null, "Player", 0, 0, "Player");
        player.AddComponent<Rigidbody2D>();
        BoxCollider2D collider = Box<BoxCollider2D>(player, 1, 2, 1, false);
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.Collider = collider;
        controller.PlayerCenterTransform = Child(player, "Center", 0, 1).transform;
        Engine.Set(controller, "_feetTransform", Child(player, "Feet", 0, 0).transform);
        // A 0.5 by 0.1 box is given for checking ground under the feet against the Ground layer.
        Engine.Set(controller, "_gruondCheck", new Vector2(0.5f, 0.1f));
        Engine.Set(controller, "_groundMask", (LayerMask)LayerMask.GetMask("Ground"));
        player.AddComponent<Health>();
        player.AddComponent<PlayerInput>();
        // The hit area is a trigger 0.75 in front of the body.
        Box<PolygonCollider2D>(Child(player, "HitArea", 0.75f, 0), 1, 2, 1, true);
        GameObject visualsObject = Child(player, "Visuals", 0, 0);
        var outfits = new GameObject[_visuals.Length];
        for (int i = 0; i < _visuals.Length; i++)
        {
            // Each outfit child keeps the outfit's name, and only the first is active.
            GameObject outfit = outfits[i] = Child(visualsObject, _visuals[i].name, 0, 0);
            outfit.SetActive(i == 0);
            outfit.AddComponent<IVisual>();
            outfit.AddComponent<Animator>();
            outfit.AddComponent<PlayerAnimation>();
            outfit.AddComponent<PlayerAttack>();
            foreach (Transform part in _visuals[i].Prefab.transform)
            {
                // Copies are renamed so the children keep names like Gun rather than Gun(Clone).
                Object.Instantiate(part.gameObject, outfit.transform).name = part.name;
            }
        }
        VisualHandler handler = visualsObject.AddComponent<VisualHandler>();
        Engine.Set(handler, "_currentVisual", _visuals[0]);
        Engine.Set(handler, "_visuals", _visuals);
        Engine.Set(handler, "_visualsOjects", outfits);
        return player;
    }

    private static void Canvas(Health health)
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<MainCanvas>();
        canvas.AddComponent<Inventory>();
        // Each slot sits under a holder named by its index at x = index, with a Border image
        // child.
        for (int i = 0; i < InventorySlots.InventorySlotsLength; i++)
        {
            GameObject slot = Child(Child(canvas, i.ToString(), i, 0), "Slot", 0, 0);
            slot.AddComponent<Image>();
            slot.AddComponent<InventorySlots>();
            Child(slot, "Border", 0, 0).AddComponent<Image>();
        }
        GameObject panel = Child(canvas, "MainPanel", 0, 0);
        MainPanel mainPanel = panel.AddComponent<MainPanel>();
        // The lives text lives on the panel itself, with the player's Health to read from.
        Engine.Set(mainPanel, "_livesText", panel.AddComponent<TextMeshProUGUI>());
        Engine.Set(mainPanel, "_health", health);
    }

    private static void Zombie(float x)
    {
        // The zombie stands at the given x on the Zombie layer, which is the mask Gun's raycast
        // hits.
        GameObject zombie = Child(null, "Zombie", x, 0, "Zombie");
        zombie.AddComponent<Rigidbody2D>();
        Box<BoxCollider2D>(zombie, 1, 2, 1, false);
        zombie.AddComponent<ZombieController>();
        zombie.AddComponent<Health>();
        GameObject body = Child(zombie, "Body", 0, 0);
        body.AddComponent<Animator>();
        ZombieAnimation animation = body.AddComponent<ZombieAnimation>();
        GameObject hit = Child(zombie, "Hit", 0.75f, 0);
        // The attack on the Hit child is given the Body's ZombieAnimation.
        Engine.Set(hit.AddComponent<ZombieAttack>(), "_animation", animation);
        Box<PolygonCollider2D>(hit, 1, 2, 1, true);
        // Triggers strips the ten-character prefix; the zones stay off the Zombie layer, so a
        // swing only finds the body.
        foreach ((string zone, float width) in new[] { ("Move", 10f), ("Agressive", 5f), ("Hit", 1.5f) })
        {
            GameObject trigger = Child(zombie, "ZombieZone" + zone, 0, 0);
            Box<BoxCollider2D>(trigger, width, 2, 1, true);
            trigger.AddComponent<Triggers>();
        }
    }

    private static GameObject Child(GameObject parent, string name, float x, float y, string layer = null)
    {
        // Without a layer name the object stays on layer 0; with a null parent it becomes a root.
        var child = new GameObject(name) { layer = layer == null ? 0 : LayerMask.NameToLayer(layer) };
        child.transform.SetParent(parent?.transform);
        child.transform.localPosition = new Vector3(x, y, 0);
        return child;
    }

    /// <summary>
    /// Both collider types take a box here; an offset of 1 with height 2 spans y 0 to 2.
    /// </summary>
    private static T Box<T>(GameObject owner, float width, float height, float y, bool trigger) where T : Collider2D, new()
    {
        T box = owner.AddComponent<T>();
        box.size = new Vector2(width, height);
        box.offset = new Vector2(0, y);
        box.isTrigger = trigger;
        return box;
    }
}
