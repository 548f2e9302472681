// The host's part: the three scenes, built in code the way the editor would set them up.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The array order sets the build indexes used by LoadScene(int): 0 is Menu, 1 is HowTo and 2
    /// is Main.
    /// </summary>
    public static void Register() => Engine.scenes = new (string, Action)[] { ("Menu", MenuScene), ("HowTo", HowToScene), ("Main", MainScene) };

    static void MenuScene()
    {
        // Play has no Button, so the engine delivers a click on it to its LoadScene as
        // OnMouseDown.
        var play = new GameObject("Play").AddComponent<LoadScene>();
        // HowTo has a Button, so a click runs this listener on the Play object's LoadScene
        // instead.
        new GameObject("HowTo").AddComponent<Button>().onClick.AddListener(play.loadSceneHowTo);
    }

    static void HowToScene() => new GameObject("Play").AddComponent<LoadScene>();

    static void MainScene()
    {
        // GM holds the music, the GameController and the BuildManager, and its tag lets
        // FindGameObjectWithTag find it.
        var gm = new GameObject("GM") { tag = "GM" };
        gm.AddComponent<AudioSource>().clip = Clip("Music");
        var controller = gm.AddComponent<GameController>();
        var buildManager = gm.AddComponent<BuildManager>();
        controller.cockRoachCounter = Text("DeadCockroaches");
        buildManager.text = Text("Pylons");

        var generator = Place(new GameObject("Generator"), 9, 0);
        var power = generator.AddComponent<Generator>();
        power.healthBar = generator.AddComponent<Image>();
        power.gameController = gm;
        generator.AddComponent<AudioSource>().clip = Clip("Death");
        controller.generator = generator;

        var waypoints = new GameObject("Waypoints").AddComponent<Waypoints>();
        // The numbers are flat x, y pairs: (-4, 0), (0, 3), (4, 0) and (9, 0), the last being the
        // generator's spot. i / 2 names them Waypoint0 to Waypoint3, and they become children of
        // Waypoints in that order.
        float[] path = { -4, 0, 0, 3, 4, 0, 9, 0 };
        for (int i = 0; i < path.Length; i += 2)
        {
            Place(new GameObject("Waypoint" + i / 2), path[i], path[i + 1]).transform.SetParent(waypoints.transform);
        }

        controller.gs = new GameObject("GameOver");
        // The overlay starts at alpha 0 and Restart starts inactive, so neither shows until game
        // over.
        controller.gs.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        var restart = new GameObject("Restart");
        controller.button = restart.AddComponent<Button>();
        controller.button.onClick.AddListener(controller.loadScene);
        restart.SetActive(false);

        // Prefab takes each template out of Engine.objects, so templates get no frames, triggers
        // or tag searches. Instantiate copies them, tag included.
        var pickup = Engine.Prefab("Pickup");
        pickup.AddComponent<Pickup>();
        pickup.AddComponent<Collider2D>();
        var enemy = Engine.Prefab("Enemy");
        enemy.tag = "Enemy";
        var roach = enemy.AddComponent<Enemy>();
        roach.enemyMovespeed = 2;
        roach.HealthBar = enemy.AddComponent<Image>();
        // Instantiate remaps fields that point at the enemy's own components, such as HealthBar,
        // to the copy's. pickup points outside the enemy, so every copy shares this one template.
        roach.pickup = pickup;
        enemy.AddComponent<AudioSource>().clip = Clip("Squish");
        var bullet = Engine.Prefab("Bullet");
        bullet.AddComponent<Bullet>();
        var turret = Engine.Prefab("Turret");
        turret.tag = "Turret";
        var gun = turret.AddComponent<Turret>();
        gun.healthBar = turret.AddComponent<Image>();
        gun.bulletPrefab = bullet;
        turret.AddComponent<AudioSource>().clip = Clip("Shot");
        turret.AddComponent<Collider2D>();
        buildManager.standardTurretPrefab = turret;

        var spawner = new GameObject("WaveSpawner").AddComponent<WaveSpawner>();
        spawner.EnemyPrefab = enemy.transform;
        spawner.SpawnPoint = Place(new GameObject("SpawnPoint"), -8, 0).transform;
        spawner.waveCountdownText = Text("Countdown");

        for (int i = 0; i < 3; i++)
        {
            // i = 0, 1, 2 gives Node1 at (-4, -2), Node2 at (0, 0) and Node3 at (4, -2).
            var node = Place(new GameObject("Node" + (i + 1)), 4 * i - 4, i == 1 ? 0 : -2);
            node.AddComponent<Node>();
            node.AddComponent<Renderer>();
        }

        var player = Place(new GameObject("Player") { tag = "Player" }, 0, -3);
        player.AddComponent<Player>().playerSpeed = 3;
        player.AddComponent<Rigidbody2D>();
        var animator = player.AddComponent<Animator>();
        player.AddComponent<AudioSource>().clip = Clip("Repair");
        player.AddComponent<Collider2D>();
        var wrench = Place(new GameObject("Wrench"), 0.5f, -3);
        // SetParent keeps the world point, so the wrench keeps a local offset of (0.5, 0) and
        // moves with the player.
        wrench.transform.SetParent(player.transform);
        wrench.AddComponent<Wrench>().player = player;
        wrench.AddComponent<Collider2D>();
        wrench.SetActive(false);
        // The wrench starts hidden; SetBool("IsRepairing", value) on this Animator shows or hides
        // it.
        animator.shows["IsRepairing"] = wrench;
    }

    static GameObject Place(GameObject o, float x, float y)
    {
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    static TextMeshProUGUI Text(string name) => new GameObject(name).AddComponent<TextMeshProUGUI>();

    /// <summary>
    /// A clip carries only its name, which the stub AudioSource prints.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };
}
