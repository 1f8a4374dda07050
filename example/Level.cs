/*
 * Sets up a level in code and lets the host play it. The constructor places ground, two
 * half-damaged buildings, two attackers with their projectile prefabs and the enemy spawners. It
 * then adds the player camera, the fire button and three special weapons, whose holders start
 * inactive while basicGun is active. Take, Aim and Press change the player's weapon, view and
 * button. Play steps the engine and clones a stone each time the stone thrower's isAttacking flag
 * turns on, and Status prints one line of state.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// A level as its scene would hold it, built in code with the fields the editor would set, and
/// the player's part: aiming, taking a weapon and pressing the fire button.
/// </summary>
public class Level
{
    public Attackable_Health[] buildings;
    public Stone_Attack stoneThrower;
    public Blob_Attack blob;
    public GameObject stone, wave, basicGun, blasterHolder, boomerangHolder;
    public Camera playerCam;
    public Button fireButton;
    public Automatic_Blaster blaster;
    public Boomerang boomerang;
    public AirStrikeCaller airStrike;
    /// <summary>
    /// This is isAttacking as seen after the last frame Play ran. It persists between Play calls,
    /// so an attack still running when one call ends is not counted again by the next.
    /// </summary>
    bool wasThrowing;

    /// <summary>
    /// The object is tagged at creation and placed in world space; with parent null,
    /// SetParent(null) leaves it at the root.
    /// </summary>
    public static T Make<T>(string name, Vector3 position, string tag = "Untagged", GameObject parent = null) where T : Component
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = position;
        g.transform.SetParent(parent?.transform);
        return g.AddComponent<T>();
    }

    public static GameObject Prefab(string name, string tag, params Type[] components)
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.tag = tag;
        foreach (Type type in components)
        {
            prefab.AddComponent(type);
        }
        return prefab;
    }

    public static AudioManager Sounds()
    {
        var g = new GameObject("AudioManager");
        // Unity calls Awake when the object becomes active, so filling sounds while it is inactive
        // lets AudioManager wake with all five entries in place.
        g.SetActive(false);
        var audio = g.AddComponent<AudioManager>();
        audio.sounds = new[] { "MenuChange", "BlobSplat", "FirstGun", "Horn", "Explosion" }.Select(n => new Sound { name = n, clip = new AudioClip { name = n } }).ToArray();
        g.SetActive(true);
        return audio;
    }

    // A thrown or dropped ball: a trigger that gravity leaves alone until a script says otherwise.
    static GameObject Ball(string name, Type script)
    {
        GameObject ball = Prefab(name, "Untagged", typeof(SphereCollider), typeof(Rigidbody), script);
        ball.GetComponent<SphereCollider>().isTrigger = true;
        ball.GetComponent<Rigidbody>().useGravity = false;
        return ball;
    }

    static GameObject Enemy(GameObject enemy, float health)
    {
        // A default box is 1 high, so a centre at y 0.5 spans y = 0 to 1 above the enemy's origin.
        enemy.AddComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
        enemy.AddComponent<Enemy_Health>().health = health;
        return enemy;
    }

    static T Attacker<T>(string name, float x) where T : Attack_Attackables
    {
        // At (x, 0, 0) the attacker is about 10.2 units from the building at (x, 2, 10) that
        // shares its x, inside its attack_range of 15.
        var enemy = Make<T>(name, new Vector3(x, 0, 0), "Enemy");
        enemy.gameObject.AddComponent<Animator>();
        Enemy(enemy.gameObject, 15);
        enemy.attack_range = 15;
        enemy.wait_time = 1;
        enemy.attack_wait = 1;
        enemy.position_offset = 1;
        return enemy;
    }

    static Attackable_Health Building(string name, float x, GameObject fire, Material burnt)
    {
        var building = Make<Attackable_Health>(name, new Vector3(x, 2, 10), "Attackable");
        // Each building starts at health 50 of original_health 100; fire and burnt are the same
        // objects for every building.
        building.health = 50;
        building.original_health = 100;
        building.gameObject.AddComponent<Renderer>().material = new Material { name = "brick" };
        building.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
        building.fire = fire;
        building.attacked = burnt;
        building.currentHealthBar = new GameObject(name + "Bar", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        building.ratioText = Make<Text>(name + "Text", Vector3.zero);
        return building;
    }

    static GameObject Holder(string name)
    {
        var holder = new GameObject(name);
        // An inactive holder keeps the weapon scripts parented under it dormant until Take
        // activates it.
        holder.SetActive(false);
        return holder;
    }

    public Level()
    {
        Sounds();
        // The box is 20 high and centred at y = -10, so its top lies at y = 0, where the attackers
        // stand.
        Make<BoxCollider>("Ground", new Vector3(0, -10, 0), "Ground").size = new Vector3(400, 20, 400);
        GameObject fire = Prefab("Fire", "Untagged", typeof(ParticleSystem));
        var burnt = new Material { name = "burnt" };
        buildings = new[] { Building("Library", -6, fire, burnt), Building("Bakery", 6, fire, burnt) };
        stoneThrower = Attacker<Stone_Attack>("StoneThrower", -6);
        stone = Ball("Stone", typeof(Stone_Ball_Attack));
        stone.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 15);
        stone.GetComponent<Stone_Ball_Attack>().damage = 25;
        blob = Attacker<Blob_Attack>("Blob", 6);
        blob.blob_ball = Ball("BlobBall", typeof(Blob_Ball_Attack));
        var blobBall = blob.blob_ball.GetComponent<Blob_Ball_Attack>();
        blobBall.blob_force = 50;
        blobBall.damage = 25;
        blobBall.blob_splat = Prefab("BlobSplat", "Untagged", typeof(ParticleSystem));
        blob.blob_ball_offset = 1;
        var spawner = Make<SpawnManager>("SpawnManager", Vector3.zero);
        // The Mage prefab gets 20 health and is registered before Spawn(0, 0) runs; spawn point 0
        // is placed at (0, 0, 4) just before the call.
        spawner.spawnPrefabs.Add(Enemy(Prefab("Mage", "Mage"), 20));
        spawner.spawnPoint.Add(new GameObject("MageSpawn").transform);
        spawner.spawnPoint[0].position = new Vector3(0, 0, 4);
        SpawnManager.Instance.Spawn(0, 0);
        var boss = Make<BossSpawnner>("BossSpawner", new Vector3(0, 0, 25));
        boss.bosses = new[] { Enemy(Prefab("Boss", "Enemy"), 50) };
        boss.maxBoss = 2;
        wave = Make<WaveText>("Wave1Text", Vector3.zero).gameObject;

        // The player: a camera, the one fire button, the basic gun and the special weapons.
        playerCam = Make<Camera>("PlayerCam", new Vector3(0, 2, -12));
        fireButton = Make<Button>("FireButton", Vector3.zero);
        // A click only sets FireButton.isFiring, and does not while WaitFire holds the button.
        fireButton.onClick.AddListener(fireButton.gameObject.AddComponent<FireButton>().Fire);
        basicGun = new GameObject("BasicGun");
        blasterHolder = Holder("AutomaticBlaster");
        boomerangHolder = Holder("Boomerang");
        // Parented to the inactive holder, the blaster at (0.5, 1.5, -11) sits just right of and
        // below the camera at (0, 2, -12).
        blaster = Make<Automatic_Blaster>("Blaster", new Vector3(0.5f, 1.5f, -11), parent: blasterHolder);
        blaster.damage = 10;
        blaster.range = 100;
        blaster.ammo = 3;
        blaster.muzzle_flash = new[] { "Flash1", "Flash2", "Flash3" }.Select(n => Prefab(n, "Untagged", typeof(ParticleSystem))).ToArray();
        blaster.player_cam = playerCam;
        blaster.basicGun = basicGun;
        blaster.FX_spawnner = blaster.gameObject;
        blaster.fireButtton = fireButton.gameObject;
        boomerang = Make<Boomerang>("BoomerangBlade", new Vector3(1, 1, -13), parent: boomerangHolder);
        boomerang.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        boomerang.boomerangModel = Make<BoomerangRotate>("BoomerangModel", boomerang.transform.position, parent: boomerang.gameObject).gameObject;
        boomerang.boomerangModel.GetComponent<BoomerangRotate>().enabled = false;
        boomerang.posHolder = new GameObject("BoomerangPlace").transform;
        boomerang.posHolder.position = boomerang.transform.position;
        boomerang.marker = Prefab("Marker", "Marker");
        boomerang.maxAttacks = 2;
        boomerang.speed = 4;
        boomerang.damage = 30;
        boomerang.playerCam = playerCam;
        boomerang.basicGun = basicGun;
        boomerang.FireButton = fireButton.gameObject;
        GameObject plane = Prefab("Plane", "Untagged", typeof(Air_Move));
        GameObject balloon = Ball("Balloon", typeof(Balloon_Drop));
        // Because the balloon is the plane's child, Engine.Clone copies it with the plane and
        // points the copy's bomb field at the copied balloon.
        balloon.transform.SetParent(plane.transform);
        balloon.GetComponent<SphereCollider>().enabled = false;
        balloon.GetComponent<Balloon_Drop>().splash = Prefab("Splash", "Untagged", typeof(ParticleSystem));
        GameObject explosion = Prefab("Explosion", "Untagged", typeof(SphereCollider), typeof(Air_Bomb));
        explosion.GetComponent<SphereCollider>().radius = 12;
        explosion.GetComponent<Air_Bomb>().lifeTime = 1;
        explosion.GetComponent<Air_Bomb>().damage = 10;
        balloon.GetComponent<Balloon_Drop>().bomb = explosion;
        var planeMove = plane.GetComponent<Air_Move>();
        planeMove.bomb = balloon;
        planeMove.speed = 10;
        planeMove.dropDist = 20;
        airStrike = Holder("AirStrike").AddComponent<AirStrikeCaller>();
        airStrike.dropZone = Prefab("DropZone", "Drop_Zone", typeof(Air_Strike));
        airStrike.dropZone.GetComponent<Air_Strike>().airAttacker = plane;
        airStrike.basicGun = basicGun;
        airStrike.fireButton = fireButton.gameObject;
    }

    // Frames with the stone thrower's animation event: a stone each time it starts attacking.
    public void Play(float seconds, float frame = 0.1f)
    {
        // t advances by frame, so Play(20, 0.25f) runs exactly 80 frames; with 0.1 steps the float
        // sum can drift, so Play(6) runs about 60.
        for (float t = 0; t < seconds; t += frame)
        {
            Engine.Frame(frame);
            bool throwing = stoneThrower != null && stoneThrower.GetComponent<Animator>().GetBool("isAttacking");
            // Only the rising edge spawns: false then true gives one stone, and further true
            // frames give none until the flag drops and rises again.
            if (throwing && !wasThrowing)
            {
                // The stone appears 1 up and 1 ahead in z of the thrower, takes its rotation, and
                // is queued for destruction 2 seconds later.
                Object.Destroy(Object.Instantiate(stone, stoneThrower.transform.position + new Vector3(0, 1, 1), stoneThrower.transform.rotation), 2);
            }
            wasThrowing = throwing;
        }
    }

    public void Take(GameObject weapon)
    {
        // Only basicGun is switched off; a weapon taken earlier is left active.
        basicGun.SetActive(false);
        weapon.SetActive(true);
    }

    public void Aim(Vector3 target)
    {
        // From the camera at (0, 2, -12), aiming at (-6, 0.5, 0) gives the direction (-6, -1.5,
        // 12): a turn to the left, a slight tilt down and no roll.
        playerCam.transform.rotation = Quaternion.LookRotation(target - playerCam.transform.position);
    }

    public void Press(float seconds)
    {
        fireButton.onClick.Invoke();
        Play(seconds);
    }

    public void Status(string part)
    {
        // First throws InvalidOperationException when none of the four is active; when several are
        // active, it names the earliest in this order.
        string weapon = new[] { basicGun, blasterHolder, boomerangHolder, airStrike.gameObject }.First(g => g.activeSelf).name;
        string enemies = string.Join(" ", Object.FindObjectsOfType<Enemy_Health>().Select(e => $"{e.name}({e.health})"));
        Console.WriteLine($"== {part}: " + string.Join(", ", buildings.Select(b => $"{b.name} {b.health} {b.tag} {b.ratioText.text}")) + $"; enemies: {enemies}; wave text shown {wave.activeSelf}; weapon: {weapon}");
    }
}
