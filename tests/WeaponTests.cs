using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The weapons as the start joins them, in its level.
/// </summary>
public class WeaponTests : World
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a fresh level.
    /// </summary>
    readonly Level level;

    // Runs after World's constructor has emptied the world.
    public WeaponTests()
    {
        level = new Level();
    }

    /// <summary>
    /// Enumerating a Transform yields only its direct children.
    /// </summary>
    static int Markers(Component target) => target.transform.Cast<Transform>().Count(t => t.tag == "Marker");

    [Fact]
    public void EnemyIsGoneAtZeroHealth()
    {
        Enemy_Health enemy = Enemy(Vector3.zero, 10);
        enemy.TakeDamage(4);
        Engine.Frame(0.1f);
        // 10 - 4 = 6. The next 6 damage reaches 0 and destroys the enemy.
        Assert.Equal(6, enemy.health);
        enemy.TakeDamage(6);
        Engine.Frame(0.1f);
        Assert.True(enemy == null);
    }

    [Fact]
    public void BlasterFiresOneShotAPressUntilAmmoRunsOut()
    {
        level.Take(level.blasterHolder);
        // The aim is 0.5 above the thrower's position.
        level.Aim(level.stoneThrower.transform.position + new Vector3(0, 0.5f, 0));
        var thrower = level.stoneThrower.GetComponent<Enemy_Health>();
        level.Press(1);
        // A one-second hold still fires a single shot.
        Assert.Equal(2, level.blaster.ammo);
        Assert.InRange(thrower.health, 6, 12);
        Assert.True(Played("FirstGun"));
        Assert.Contains(Object.FindObjectsOfType<ParticleSystem>(), p => p.name.StartsWith("Flash") && p.isPlaying);

        level.Press(0.3f);
        level.Press(0.3f);
        // The two further presses use up the last two shots. Empty ammo swaps the weapon back to
        // the basic gun.
        Assert.Equal(0, level.blaster.ammo);
        Assert.True(level.basicGun.activeSelf);
        Assert.False(level.blasterHolder.activeSelf);
    }

    [Fact]
    public void BlasterHealsABurningBuildingAndIgnoresPressesWhileHeld()
    {
        // Six seconds of play leave the library tagged "Attacked".
        level.Play(6);
        Attackable_Health library = level.buildings[0];
        Assert.Equal("Attacked", library.tag);
        level.Take(level.blasterHolder);
        level.Aim(library.transform.position);
        // The click made while the blaster is held fires nothing. Only the later press spends
        // ammo.
        level.fireButton.onClick.Invoke();
        Engine.Frame(0.1f);
        level.Press(1);
        Assert.Equal(2, level.blaster.ammo);
        Assert.InRange(library.health, 3, 9);
    }

    [Fact]
    public void BoomerangMarksEachTargetOnceThenHitsThemAndComesBack()
    {
        level.Play(6);
        Attackable_Health bakery = level.buildings[1];
        level.Take(level.boomerangHolder);
        level.Aim(level.blob.transform.position + new Vector3(0, 0.5f, 0));
        // Half a second of aiming still leaves one marker: each target is marked only once.
        level.Play(0.5f);
        Assert.Equal(1, Markers(level.blob));
        level.Aim(bakery.transform.position);
        level.Play(0.2f);
        Assert.Equal(1, Markers(bakery));

        level.Press(0.1f);
        var spin = level.boomerang.boomerangModel.GetComponent<BoomerangRotate>();
        Assert.True(spin.enabled);
        level.Play(8);
        Assert.True(level.blob == null);
        // Once the boomerang has hit its targets, their markers are cleared, and it returns to
        // posHolder and stops spinning.
        Assert.Equal(30, bakery.health);
        Assert.Equal(0, Markers(bakery));
        Assert.Equal(level.boomerang.posHolder.position, level.boomerang.transform.position);
        Assert.False(spin.enabled);
        Assert.False(level.fireButton.GetComponent<FireButton>().isFiring);
        Assert.True(level.basicGun.activeSelf);
        Assert.False(level.boomerangHolder.activeSelf);

        // A second throw marks and kills in the same way.
        level.Take(level.boomerangHolder);
        level.Aim(level.stoneThrower.transform.position + new Vector3(0, 0.5f, 0));
        level.Play(0.2f);
        Assert.Equal(1, Markers(level.stoneThrower));
        level.Press(8);
        Assert.True(level.stoneThrower == null);
    }

    [Fact]
    public void AirStrikeDropsABalloonBombOnTheZone()
    {
        level.Play(6);
        level.Take(level.airStrike.gameObject);
        level.Aim(new Vector3(-2, 0, 6));
        level.Play(0.2f);
        GameObject zone = GameObject.FindGameObjectWithTag("Drop_Zone");
        Assert.Equal("(-2.0, 0.0, 6.0)", zone.transform.position.ToString());

        level.Press(0.1f);
        Assert.True(Played("Horn"));
        var plane = Object.FindObjectOfType<Air_Move>();
        // The plane always appears at this fixed point, whatever the zone is.
        Assert.Equal("(-100.0, 12.0, -12.0)", plane.transform.position.ToString());
        Assert.False(level.fireButton.GetComponent<FireButton>().isFiring);
        Assert.True(level.basicGun.activeSelf);
        Assert.False(level.airStrike.gameObject.activeSelf);

        level.Play(15, 0.25f);
        Assert.True(plane.bomb == null);
        Assert.True(zone == null);
        Assert.True(Played("Explosion"));
        Assert.DoesNotContain(Object.FindObjectsOfType<Enemy_Health>(), e => e.tag == "Mage");
        Assert.Equal(40, level.buildings[0].health);
        level.Play(10);
        Assert.True(plane == null);
    }
}
