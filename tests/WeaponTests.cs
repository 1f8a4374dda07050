using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : World
{
    readonly FireButton fire;
    readonly GameObject basicGun, weapons;
    readonly Camera playerCam;

    // Runs after World's constructor has emptied the world.
    public WeaponTests()
    {
        fire = Make<FireButton>("Fire", Vector3.zero);
        basicGun = new GameObject("BasicGun");
        playerCam = Make<Camera>("PlayerCam", new Vector3(0, 1, 0));
        weapons = new GameObject("Weapons");
        Audio("FirstGun", "Horn", "Explosion");
        basicGun.SetActive(false);
    }

    // A weapon as the player picks it: an inactive child of the weapons object.
    T Weapon<T>() where T : MonoBehaviour
    {
        var g = new GameObject(typeof(T).Name);
        g.transform.SetParent(weapons.transform);
        g.SetActive(false);
        return g.AddComponent<T>();
    }

    Automatic_Blaster Blaster()
    {
        var blaster = Weapon<Automatic_Blaster>();
        blaster.damage = 10;
        blaster.range = 50;
        blaster.ammo = 2;
        blaster.muzzle_flash = new[] { Effect("Flash1"), Effect("Flash2"), Effect("Flash3") };
        blaster.player_cam = playerCam;
        blaster.basicGun = basicGun;
        blaster.FX_spawnner = blaster.gameObject;
        blaster.fireButtton = fire.gameObject;
        blaster.gameObject.SetActive(true);
        return blaster;
    }

    [Fact]
    public void EnemyIsGoneAtZeroHealth()
    {
        Enemy_Health enemy = Enemy(Vector3.zero, 10);
        enemy.TakeDamage(4);
        Engine.Frame(0.1f);
        Assert.Equal(6, enemy.health);
        enemy.TakeDamage(6);
        Engine.Frame(0.1f);
        Assert.True(enemy == null);
    }

    [Fact]
    public void BlasterFiresOneShotAPressUntilAmmoRunsOut()
    {
        Enemy_Health enemy = Enemy(new Vector3(0, 1, 10), 100);
        Automatic_Blaster blaster = Blaster();
        fire.Fire();
        Engine.Run(1);
        Assert.Equal(1, blaster.ammo);
        Assert.InRange(enemy.health, 91, 97);
        Assert.True(Played("FirstGun"));
        Assert.True(Object.FindObjectOfType<ParticleSystem>().isPlaying);

        fire.Fire();
        Engine.Run(1);
        Assert.Equal(0, blaster.ammo);
        Assert.True(basicGun.activeSelf);
        Assert.False(weapons.activeSelf);
    }

    [Fact]
    public void BlasterHealsABurningBuildingAndIgnoresPressesWhileHeld()
    {
        Attackable_Health building = Building(new Vector3(0, 1, 10), 100);
        building.health = 50;
        building.tag = "Attacked";
        Automatic_Blaster blaster = Blaster();
        fire.Fire();
        Engine.Frame(0.1f);
        fire.Fire();
        Engine.Run(1);
        Assert.Equal(1, blaster.ammo);
        Assert.InRange(building.health, 53, 59);
    }

    [Fact]
    public void BoomerangMarksEachTargetOnceThenHitsThemAndComesBack()
    {
        Enemy_Health enemy = Enemy(new Vector3(0, 1, 10), 100);
        Attackable_Health building = Building(new Vector3(6, 1, 14), 100);
        building.health = 50;
        building.tag = "Attacked";
        var boomerang = Weapon<Boomerang>();
        boomerang.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        var model = new GameObject("Model");
        model.transform.SetParent(boomerang.transform);
        model.AddComponent<BoomerangRotate>().enabled = false;
        boomerang.boomerangModel = model;
        boomerang.posHolder = new GameObject("Holder").transform;
        boomerang.marker = Engine.Prefab("Marker");
        boomerang.marker.tag = "Marker";
        boomerang.maxAttacks = 2;
        boomerang.speed = 4;
        boomerang.damage = 30;
        boomerang.playerCam = playerCam;
        boomerang.basicGun = basicGun;
        boomerang.FireButton = fire.gameObject;
        boomerang.gameObject.SetActive(true);

        Engine.Run(0.5f);
        Assert.Single(enemy.transform.Cast<Transform>(), t => t.tag == "Marker");
        playerCam.transform.LookAt(building.transform);
        Engine.Frame(0.1f);
        Assert.Single(building.transform.Cast<Transform>(), t => t.tag == "Marker");

        fire.Fire();
        Engine.Frame(0.1f);
        Assert.True(model.GetComponent<BoomerangRotate>().enabled);
        Engine.Run(5);
        Assert.Equal(70, enemy.health);
        Assert.Equal(80, building.health);
        Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.tag == "Marker");
        Assert.Equal(boomerang.posHolder.position, boomerang.transform.position);
        Assert.False(model.GetComponent<BoomerangRotate>().enabled);
        Assert.False(fire.isFiring);
        Assert.True(basicGun.activeSelf);
        Assert.False(weapons.activeSelf);
    }

    [Fact]
    public void AirStrikeDropsABalloonBombOnTheZone()
    {
        var ground = Make<BoxCollider>("Ground", new Vector3(0, -0.5f, 0), "Ground");
        ground.size = new Vector3(400, 1, 400);
        Enemy_Health enemy = Enemy(new Vector3(3, 0.5f, 0), 100);
        playerCam.transform.position = new Vector3(0, 10, -20);
        playerCam.transform.LookAt(ground.transform);

        GameObject explosion = Engine.Prefab("Explosion");
        explosion.AddComponent<SphereCollider>().radius = 15;
        var bomb = explosion.AddComponent<Air_Bomb>();
        bomb.lifeTime = 0.5f;
        bomb.damage = 2;
        GameObject plane = Engine.Prefab("Plane");
        var balloon = new GameObject("Balloon");
        balloon.transform.SetParent(plane.transform);
        balloon.AddComponent<Rigidbody>().useGravity = false;
        var balloonCollider = balloon.AddComponent<SphereCollider>();
        balloonCollider.enabled = false;
        balloonCollider.isTrigger = true;
        var drop = balloon.AddComponent<Balloon_Drop>();
        drop.bomb = explosion;
        drop.splash = Effect("Splash");
        var move = plane.AddComponent<Air_Move>();
        move.bomb = balloon;
        move.speed = 10;
        move.dropDist = 20;
        GameObject zone = Engine.Prefab("DropZone");
        zone.tag = "Drop_Zone";
        zone.AddComponent<Air_Strike>().airAttacker = plane;

        var caller = Weapon<AirStrikeCaller>();
        caller.dropZone = zone;
        caller.basicGun = basicGun;
        caller.fireButton = fire.gameObject;
        caller.gameObject.SetActive(true);
        Engine.Frame(0.1f);
        GameObject zoneInstance = GameObject.FindGameObjectWithTag("Drop_Zone");
        Assert.Equal("(0.0, 0.0, -1.0)", zoneInstance.transform.position.ToString());

        fire.Fire();
        Engine.Frame(0.1f);
        Assert.True(Played("Horn"));
        var planeInstance = Object.FindObjectOfType<Air_Move>();
        Assert.Equal(new Vector3(-100, 20, -20).ToString(), planeInstance.transform.position.ToString());
        Assert.False(fire.isFiring);
        Assert.True(basicGun.activeSelf);
        Assert.False(caller.gameObject.activeSelf);

        Engine.Run(15);
        Assert.True(planeInstance.bomb == null);
        Assert.True(zoneInstance == null);
        Assert.True(Played("Explosion"));
        Assert.InRange(enemy.health, 50, 90);
        Engine.Run(10);
        Assert.True(planeInstance == null);
    }
}
