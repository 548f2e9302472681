using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Releasing a key clears it from Input.held, and a key that was held is also added to
    /// Input.up, which the next frame clears. The time scale is reset because a game over leaves it
    /// at 0.0001. The Frame call performs the load and runs Awake; Start waits for the following
    /// frame.
    /// </summary>
    static void Load(int scene)
    {
        Scenes.Register();
        Time.timeScale = 1f;
        foreach (var key in Enum.GetValues<KeyCode>())
        {
            Engine.Key(key, false);
        }
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>
    /// Engine.Find gives null for an unknown name, so this throws NullReferenceException.
    /// </summary>
    static T Get<T>(string name) => Engine.Find(name).GetComponent<T>();

    static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    static Transform Spawn(float x, float y) => UnityEngine.Object.Instantiate(Get<WaveSpawner>("WaveSpawner").EnemyPrefab, new Vector3(x, y, 0), default);

    /// <summary>
    /// One frame delivers the click, and a scene change the click requests loads at the end of that
    /// same frame.
    /// </summary>
    static void Click(string name)
    {
        Engine.pointed = Engine.Find(name);
        Engine.clicked = true;
        Engine.Frame();
    }

    static bool EscapeQuits()
    {
        var quit = false;
        Application.quitting += () => quit = true;
        Engine.Key(KeyCode.Escape, true);
        Engine.Frame();
        return quit;
    }

    /// <summary>
    /// Debug.Log writes to Console.Out, so log lines such as the AudioSource messages are captured
    /// here.
    /// </summary>
    static string Output(Action act)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        act();
        Console.SetOut(console);
        return output.ToString();
    }

    [Fact]
    public void MenuPlaysShowsHowToAndQuits()
    {
        Load(0);
        Click("Play");
        Assert.Equal("Main", Engine.scene);
        Load(0);
        Click("HowTo");
        Assert.Equal("HowTo", Engine.scene);
        Load(0);
        Assert.True(EscapeQuits());
    }

    [Fact]
    public void HowToPlaysAndQuits()
    {
        Load(1);
        Click("Play");
        Assert.Equal("Main", Engine.scene);
        Load(1);
        Assert.True(EscapeQuits());
    }

    [Fact]
    public void WavesCountDownAndGrow()
    {
        Load(2);
        Engine.Wait(0.7f);
        Assert.Equal("1", Get<TextMeshProUGUI>("Countdown").text);
        Engine.Wait(1.2f);
        Assert.Empty(Tagged("Enemy"));
        // The first enemy appears between 1.9 s and 2.1 s, about 0.2 units from the spawn point at
        // x = -8. Five seconds later there are two enemies, and 0.2 s after that three.
        Engine.Wait(0.2f);
        Assert.Equal(-7.8f, Assert.Single(Tagged("Enemy")).transform.position.x, 0.2f);
        Engine.Wait(5f);
        Assert.Equal(2, Tagged("Enemy").Length);
        Engine.Wait(0.2f);
        Assert.Equal(3, Tagged("Enemy").Length);
    }

    [Fact]
    public void EnemyWalksThePathAndHurtsTheGeneratorOnceByAFifthOfItsHealth()
    {
        Load(2);
        Engine.Wait(2.1f);
        var enemy = Assert.Single(Tagged("Enemy")).GetComponent<Enemy>();
        // From (-8, 0) to (-4, 0) is 4 units and on to (0, 3) another 5, so at speed 2 the enemy
        // reaches y ≈ 3 about 4.5 s after it spawns. The last 10 units to the generator take 5 s
        // more.
        enemy.TakeDamage(50);
        Engine.Wait(4.45f);
        Assert.Equal(3f, enemy.transform.position.y, 0.3f);
        Engine.Wait(5.15f);
        Assert.True(enemy == null);
        Engine.Wait(1f);
        // Below, 30 damage gives a fill of 0.7, so an enemy has 100 health. After 50 damage, a
        // fifth of the remaining 50 is 10, which takes the generator from 100 to 90 and its fill
        // to 0.9.
        Assert.Equal(90f, Get<Generator>("Generator").health);
        Assert.Equal(0.9f, Get<UnityEngine.UI.Image>("Generator").fillAmount, 3);
    }

    [Fact]
    public void PointingTintsANodeAndAClickBuildsATurret()
    {
        Load(2);
        var node = Engine.Find("Node2").GetComponent<Renderer>();
        // The next frame sends OnMouseEnter, after which Node2 is blue; clearing pointed sends
        // OnMouseExit, and the node is white again.
        Engine.pointed = node.gameObject;
        Engine.Frame();
        Assert.Equal(Color.blue, node.material.color);
        Engine.pointed = null;
        Engine.Frame();
        Assert.Equal(Color.white, node.material.color);
        // With Node2 at (0, 0), the turret appears at (0, -0.5, -1) and the stock falls from 5 to
        // 4.
        Click("Node2");
        Engine.Frame();
        Assert.Equal(new Vector3(0, -0.5f, -1), Assert.Single(Tagged("Turret")).transform.position);
        Assert.Equal("Pylons Available: 4", Get<TextMeshProUGUI>("Pylons").text);
    }

    [Fact]
    public void BuiltNodeOrEmptyStockBuildsNothing()
    {
        Load(2);
        Click("Node2");
        Assert.Contains("Already built", Output(() => Click("Node2")));
        var buildManager = Get<BuildManager>("GM");
        Assert.Equal(4, buildManager.pylonInventory);
        buildManager.pylonInventory = 0;
        Click("Node3");
        Assert.Single(Tagged("Turret"));
        Assert.Equal(0, buildManager.pylonInventory);
    }

    [Fact]
    public void TurretShootsTheNearestEnemyInRangeAtItsFireRate()
    {
        Load(2);
        Click("Node2");
        Engine.Wait(0.1f);
        var turret = Assert.Single(Tagged("Turret")).GetComponent<Turret>();
        // Seen from the turret at (0, -0.5), this enemy is 7.5 units away and is not targeted. Of
        // the two enemies 3 and 2 units away, the nearer one becomes the target.
        Spawn(-7.5f, -0.5f);
        Engine.Wait(0.2f);
        Assert.True(turret.target == null);
        Spawn(-3, -0.5f);
        var near = Spawn(-2, -0.5f);
        Engine.Wait(0.2f);
        Assert.Equal(near, turret.target);
        // The turret's health reads 80 when it first holds a target and 60 after 0.6 s more, while
        // the target's fill of 0.7 shows 30 damage taken.
        Assert.Equal(80f, turret.health);
        Engine.Wait(0.5f);
        Assert.Equal(0.7f, near.GetComponent<Enemy>().HealthBar.fillAmount, 3);
        Engine.Wait(0.6f);
        Assert.Equal(60f, turret.health);
    }

    [Fact]
    public void TurretWithoutChargeHoldsFireAndAnOrphanedBulletGoes()
    {
        Load(2);
        Click("Node2");
        Engine.Wait(0.1f);
        var turret = Assert.Single(Tagged("Turret")).GetComponent<Turret>();
        turret.health = 10;
        var enemy = Spawn(-2, -0.5f);
        Engine.Wait(0.5f);
        Assert.Equal(enemy, turret.target);
        // With health 10 the turret keeps its target but fires nothing, so its health stays at 10
        // and no Bullet exists.
        Assert.Equal(10f, turret.health);
        Assert.Null(Engine.Find("Bullet"));
        var bullet = UnityEngine.Object.Instantiate(turret.bulletPrefab, new Vector3(5, 5, 0), default).GetComponent<Bullet>();
        bullet.Seek(enemy);
        UnityEngine.Object.Destroy(enemy.gameObject);
        Engine.Wait(0.04f);
        // A bullet seeking an enemy that is then destroyed is itself gone within two frames.
        Assert.True(bullet == null);
    }

    [Fact]
    public void DeadEnemyCountsPlaysItsClipAndMayDrop()
    {
        Load(2);
        // A fixed seed makes the random drops repeat from run to run.
        UnityEngine.Random.InitState(1);
        var enemy = Spawn(-8, 0).GetComponent<Enemy>();
        Engine.Frame();
        enemy.TakeDamage(30);
        Assert.Equal(0.7f, enemy.HealthBar.fillAmount, 3);
        var output = Output(() =>
        {
            enemy.TakeDamage(70);
            Engine.Frame();
        });
        Assert.True(enemy == null);
        Assert.Equal("Dead Cockroaches :1", Get<TextMeshProUGUI>("DeadCockroaches").text);
        Assert.Contains("GM plays Squish", output);
        for (int i = 0; i < 7; i++)
        {
            Spawn(-8, 0).GetComponent<Enemy>().TakeDamage(100);
        }
        Engine.Frame();
        // The Pickup template is not in Engine.objects, so only dropped copies are counted.
        Assert.InRange(Engine.objects.Count(o => o.name == "Pickup"), 1, 7);
    }

    [Fact]
    public void PickupPaysOnTouchAndVanishesUntouched()
    {
        Load(2);
        var prefab = Get<WaveSpawner>("WaveSpawner").EnemyPrefab.GetComponent<Enemy>().pickup;
        var buildManager = Get<BuildManager>("GM");
        // A pickup placed on the player overlaps the player's collider, so one frame delivers the
        // trigger. timeActive is set before that frame.
        GameObject Touch(float timeActive)
        {
            var touched = UnityEngine.Object.Instantiate(prefab, Engine.Find("Player").transform.position, default);
            touched.GetComponent<Pickup>().timeActive = timeActive;
            Engine.Frame();
            return touched;
        }
        // At a stock of 5, the touched pickup vanishes without raising it.
        Assert.True(Touch(6) == null);
        Assert.Equal(5, buildManager.pylonInventory);
        Click("Node2");
        Assert.True(Touch(0.8f) == null);
        for (int i = 0; i < 3; i++)
        {
            Touch(6);
        }
        // After the build leaves 4, the 0.8 touch and three more keep the stock at 4, and the
        // fifth touch raises it to 5.
        Assert.Equal(4, buildManager.pylonInventory);
        Touch(6);
        Assert.Equal(5, buildManager.pylonInventory);
        var untouched = UnityEngine.Object.Instantiate(prefab, new Vector3(5, 5, 0), default);
        Engine.Wait(4.9f);
        // Away from the player, a pickup survives 4.9 s and is gone by 5.1 s.
        Assert.False(untouched == null);
        Engine.Wait(0.2f);
        Assert.True(untouched == null);
    }

    [Fact]
    public void PlayerWalksAndRepairsOncePerHold()
    {
        Load(2);
        var player = Get<Player>("Player");
        var animator = player.GetComponent<Animator>();
        Engine.Key(KeyCode.D, true);
        Engine.Key(KeyCode.W, true);
        Engine.Wait(0.5f);
        Assert.True(animator.GetBool("IsWalking"));
        // Holding both keys for 0.5 s at speed 3 moves each axis 3 × 0.5 / √2 ≈ 1.06 if the
        // direction is normalized, which falls inside these ranges; an unnormalized 1.5 would not.
        Assert.InRange(player.transform.position.x, 0.9f, 1.1f);
        Assert.InRange(player.transform.position.y, -2.1f, -1.9f);
        Engine.Key(KeyCode.D, false);
        Engine.Key(KeyCode.W, false);
        Click("Node2");
        Engine.Frame();
        Assert.False(animator.GetBool("IsWalking"));
        var turret = Assert.Single(Tagged("Turret")).GetComponent<Turret>();
        turret.health = 50;
        // The wrench keeps its (0.5, 0) offset and lands at (-0.5, -0.5), which is 0.5 from the
        // turret at (0, -0.5). That is within the summed radii of 0.5 + 0.5, and trigger gaps
        // ignore z.
        player.transform.position = new Vector3(-1, -0.5f, 0);
        Engine.Key(KeyCode.Space, true);
        var output = Output(() => Engine.Wait(0.5f));
        Assert.True(animator.GetBool("IsRepairing"));
        Assert.Equal(80f, turret.health);
        Assert.Equal(0.8f, turret.healthBar.fillAmount, 3);
        Assert.Contains("Player plays Repair", output);
        Engine.Key(KeyCode.Space, false);
        Engine.Wait(0.1f);
        Engine.Key(KeyCode.Space, true);
        Engine.Wait(0.1f);
        // One hold repairs once, from 50 to 80; releasing Space and pressing it again repairs
        // again, to 110.
        Assert.Equal(110f, turret.health);
    }

    [Fact]
    public void GameOverFreezesAndRestartReloads()
    {
        Load(2);
        Engine.Frame();
        var output = Output(() => Get<Generator>("Generator").TakeDMG(100));
        Assert.Contains("Generator plays Death", output);
        Assert.Contains("GM pauses Music", output);
        Assert.Equal(1f, Get<SpriteRenderer>("GameOver").color.a);
        Assert.True(Engine.Find("Restart").activeSelf);
        Assert.Equal(0.0001f, Time.timeScale);
        Click("Restart");
        // The click loads a fresh Main, and the extra frame runs its Start methods before the time
        // scale and health are read.
        Engine.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(100f, Get<Generator>("Generator").health);
        Assert.False(Engine.Find("Restart").activeSelf);
    }

    [Fact]
    public void EscapeInMainGoesToTheMenuAndAfterAGameOverRestoresTime()
    {
        Load(2);
        Engine.Frame();
        Get<Generator>("Generator").TakeDMG(100);
        Assert.False(EscapeQuits());
        Assert.Equal("Menu", Engine.scene);
        Assert.Equal(1f, Time.timeScale);
        Click("Play");
        Engine.Wait(2.1f);
        // One enemy after 2.1 s, as in a fresh Main load, shows that time runs at full scale
        // again.
        Assert.Single(Tagged("Enemy"));
    }

    [Fact]
    public void EntityCarriesDamageAndSpeed()
    {
        Load(2);
        var enemy = Spawn(-8, 0).GetComponent<Enemy>();
        Engine.Frame();
        var player = Get<Player>("Player");
        Assert.Equal(3f, player.getMoveSpeed());
        Assert.Equal(2f, enemy.getMoveSpeed());
        Assert.True(player.takeDMG(-1));
        enemy.Attack(player);
        Assert.Equal(1, player.getHP());
        Assert.False(player.takeDMG(1));
    }
}
