using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BuildingTests : World
{
    [Fact]
    public void DamageSetsTheBarBurnsAtZeroAndFullHealRestores()
    {
        // Health 200 is the base every ratio and the Heal cap in this test are measured against.
        Attackable_Health building = Building(Vector3.zero, 200);
        // The original materials are kept so the test can check that a full heal gives each
        // renderer back its own material, not one shared one.
        Material brick = building.GetComponent<Renderer>().material, glass = new Material();
        var window = new GameObject("Window");
        window.transform.SetParent(building.transform);
        window.AddComponent<Renderer>().material = glass;
        building.currentHealthBar = new GameObject("Bar", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        building.ratioText = Make<Text>("Ratio", Vector3.zero);
        building.fire = Effect("Fire");
        building.attacked = new Material();
        Engine.Frame(0.1f);

        // 200 - 150 leaves 50, and 50 / 200 gives a bar scale of 0.25 and the text "25%".
        building.TakeDamage(150);
        Assert.Equal(0.25f, building.currentHealthBar.rectTransform.localScale.x);
        Assert.Equal("25%", building.ratioText.text);

        // This brings health to exactly 0, which is what switches the tag, the fire and the
        // attacked material.
        building.TakeDamage(50);
        Engine.Frame(0.1f);
        Assert.Equal("Attacked", building.tag);
        ParticleSystem[] fires = Object.FindObjectsOfType<ParticleSystem>();
        // There are two renderers here, the building and its window, and each of them burns.
        Assert.Equal(2, fires.Length);
        Assert.All(fires, f => Assert.True(f.isPlaying));
        Assert.Same(building.attacked, building.GetComponent<Renderer>().material);
        Assert.Same(building.attacked, window.GetComponent<Renderer>().material);

        // 250 would overshoot, so health stops at original_health (200).
        building.Heal(250);
        Engine.Frame(0.1f);
        Assert.Equal(200, building.health);
        Assert.Equal("Attackable", building.tag);
        Assert.Same(brick, building.GetComponent<Renderer>().material);
        Assert.Same(glass, window.GetComponent<Renderer>().material);
        Assert.Empty(Object.FindObjectsOfType<ParticleSystem>());
    }

    [Fact]
    public void BlobEnemyHitsTheBuildingAheadWithABlobBall()
    {
        var level = new Level();
        Animator animator = level.blob.GetComponent<Animator>();
        // After 1.2 seconds the blob is mid-attack with one ball in flight. The next 0.8 seconds
        // let that ball land on buildings[1].
        level.Play(1.2f);
        Assert.True(animator.GetBool("isAttacking"));
        Assert.Single(Object.FindObjectsOfType<Blob_Ball_Attack>());

        level.Play(0.8f);
        Assert.Equal(25, level.buildings[1].health);
        Assert.Empty(Object.FindObjectsOfType<Blob_Ball_Attack>());
        Assert.Contains(Object.FindObjectsOfType<ParticleSystem>(), p => p.name.StartsWith("BlobSplat") && p.isPlaying);
        Assert.True(Played("BlobSplat"));

        level.Play(0.4f);
        Assert.False(animator.GetBool("isAttacking"));
    }

    [Fact]
    public void EnemyLeavesABurningBuildingAlone()
    {
        Attackable_Health building = Building(new Vector3(0, 0, 10), 100);
        building.tag = "Attacked";
        // The building sits 10 units ahead, inside attack_range 20. So the only thing that holds
        // the stone back is the "Attacked" tag.
        var stone = Make<Stone_Attack>("Stone", Vector3.zero, "Enemy");
        Animator animator = stone.gameObject.AddComponent<Animator>();
        stone.attack_range = 20;
        stone.wait_time = 1;
        stone.attack_wait = 1;
        // 1.5 seconds is past wait_time, so an attack would already have begun if tagged buildings
        // were allowed.
        Engine.Run(1.5f);
        Assert.False(animator.GetBool("isAttacking"));

        building.tag = "Attackable";
        Engine.Run(1);
        Assert.True(animator.GetBool("isAttacking"));
    }

    [Fact]
    public void StoneDamagesOnlyTheIntactBuildingItTouches()
    {
        Attackable_Health intact = Building(new Vector3(0, 0, 10), 100);
        Attackable_Health burning = Building(new Vector3(20, 0, 10), 100);
        burning.tag = "Attacked";
        foreach (Attackable_Health target in new[] { intact, burning })
        {
            // Each stone starts 10 units short of its target and moves at 20 units a second with
            // no gravity. It arrives after about 0.5 seconds, well inside Run(1).
            var stone = Make<Stone_Ball_Attack>("Stone", target.transform.position - new Vector3(0, 0, 10));
            stone.damage = 20;
            stone.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            stone.gameObject.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
            stone.GetComponent<Rigidbody>().useGravity = false;
        }
        Engine.Run(1);
        // 100 - 20 = 80 on the intact building. The burning one keeps its full 100.
        Assert.Equal(80, intact.health);
        Assert.Equal(100, burning.health);
    }
}
