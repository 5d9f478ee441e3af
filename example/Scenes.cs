// The host's part that the engine's scene files would play: each scene's objects laid out in code
// with the names, tags, layers, components and inspector fields that the scripts in src/ look up.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // Layers: 6 player, 7 player while hurt, 8 enemies and their shots, 9 bullets, 10 closed
    // portal, 11 open portal.
    public const int PlayerLayer = 6, HurtLayer = 7, EnemyLayer = 8, BulletLayer = 9, ClosedPortal = 10, OpenPortal = 11;
    const float GroundTop = -3f;

    /// <summary>The layer collision matrix and every scene name that the scripts load.</summary>
    public static void Register()
    {
        Physics2D.IgnoreLayerCollision(PlayerLayer, ClosedPortal);
        Physics2D.IgnoreLayerCollision(HurtLayer, ClosedPortal);
        Physics2D.IgnoreLayerCollision(EnemyLayer, ClosedPortal);
        Physics2D.IgnoreLayerCollision(HurtLayer, EnemyLayer);
        Physics2D.IgnoreLayerCollision(HurtLayer, BulletLayer);
        Physics2D.IgnoreLayerCollision(BulletLayer, BulletLayer);
        Engine.RegisterScene("Main", () => Menu("족쥐비", "Start", "Restart", "Quit"));
        Engine.RegisterScene("Dead", () => Menu("GAME OVER", "Restart", "Main"));
        Engine.RegisterScene("Prologue", Prologue);
        Engine.RegisterScene("Stage1", () => Stage(24, 2));
        Engine.RegisterScene("Stage2", () => Stage(14, 2));
        Engine.RegisterScene("Stage3", () => Stage(21, 3));
        Engine.RegisterScene("FinalStage", FinalStage);
        Engine.RegisterScene("FinalBattle", FinalBattle);
        Engine.RegisterScene("Epilogue", Epilogue);
    }

    static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = "Untagged", int layer = 0)
    {
        var o = new GameObject(name) { tag = tag, layer = layer };
        if (parent != null) o.transform.parent = parent.transform;
        o.transform.position = new Vector3(x, y);
        return o;
    }

    static BoxCollider2D Box(GameObject o, float width, float height, bool trigger = false)
    {
        var box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static Rigidbody2D Body(GameObject o, RigidbodyType2D type)
    {
        var body = o.AddComponent<Rigidbody2D>();
        body.bodyType = type;
        return body;
    }

    static Text Label(string name, string text, GameObject parent = null, float y = 0)
    {
        var label = Make(name, 0, y, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, GameObject parent, float x = 0, float y = 0) =>
        Make(name, x, y, parent).AddComponent<Image>();

    /// <summary>What every scene has: the camera, the fade, the music kept across loads and the
    /// object that keeps itself once.</summary>
    static GameObject Common()
    {
        var camera = Make("Main Camera", 0, 0, null, "MainCamera");
        camera.AddComponent<Camera>();
        var fade = Make("FadeManager", 0, 0).AddComponent<FadeManager>();
        fade.image = Picture("FadeImage", fade.gameObject);
        fade.image.color = new Color(0, 0, 0, 1);
        var music = Make("BGM", 0, 0);
        music.AddComponent<AudioSource>();
        music.AddComponent<DontDestroyOnLoad>();
        Make("GameManager", 0, 0).AddComponent<GameDestroyManager>();
        return camera;
    }

    static SceneDirector Director() => Make("SceneDirector", 0, 0).AddComponent<SceneDirector>();

    static void Menu(string title, params string[] buttons)
    {
        Common();
        Director();
        var canvas = Make("Canvas", 0, 0);
        Label("Title", title, canvas, 3);
        for (int i = 0; i < buttons.Length; i++) Label(buttons[i] + "Button", buttons[i], canvas, -i);
    }

    static T Texts<T>(T manager, string[] lines) where T : MonoBehaviour
    {
        for (int i = 0; i < lines.Length; i++)
            typeof(T).GetField("txt" + (i + 1)).SetValue(manager, Label("txt" + (i + 1), lines[i], manager.gameObject, 4 - i));
        return manager;
    }

    static void Prologue()
    {
        Common();
        Texts(Make("PrologueManager", 0, 0).AddComponent<PrologueManager>(), new[]
        {
            "어느 평화로운 숲에 쥐와 족제비가 살았습니다.",
            "둘은 서로를 무척 싫어했습니다.",
            "어느 날, 둘은 함께 덫에 걸렸습니다.",
            "눈을 떠 보니 낯선 실험실이었습니다.",
            "정신나간 과학자가 커다란 기계를 켰습니다.",
            "번쩍이는 빛이 실험실을 채웠습니다.",
            "기계가 멈추자 과학자는 사라졌습니다.",
            "둘은 무언가 이상하다는 것을 느꼈습니다.",
            "몸이 하나가 되어 있었습니다.",
            "이제 둘은 한 몸을 함께 움직여야 합니다.",
            "원래대로 돌아가기 위한 여정이 시작됩니다.",
            "Press Space"
        });
    }

    static void Epilogue()
    {
        Common();
        Texts(Make("EplilogueManager", 0, 0).AddComponent<EplilogueManager>(), new[]
        {
            "쥐와 족제비는 각자의 몸으로 돌아왔습니다.",
            "정신나간 과학자는 다시 나타나지 않았습니다.",
            "숲에는 다시 평화가 찾아왔습니다.",
            "둘은 여전히 서로를 싫어합니다.",
            "하지만 가끔은 함께 숲을 걷기도 합니다.",
            "한 몸이었던 시간을 떠올리면서.",
            "THE END",
            "Press Space"
        });
    }

    static void CutScene()
    {
        var box = Make("CutScene", 0, 0);
        var cut = box.AddComponent<CutSceneManager>();
        cut.TextBox = Picture("TextBox", box);
        cut.NameBox = Picture("NameBox", box);
        cut.Stand = Picture("Stand", box);
        cut.Chat = Label("Chat", "", box);
        cut.Name = Label("Name", "", box);
        cut.SpaceBar = Label("SpaceBar", "Space ▶", box);
    }

    static GameObject Ground(float from, float to, string tag = "Ground", float top = GroundTop, float height = 1f)
    {
        var ground = Make(tag, (from + to) / 2, top - height / 2, null, tag);
        Box(ground, to - from, height);
        return ground;
    }

    /// <summary>A floor with a wall at each end; in the stages the camera follows the player
    /// between them.</summary>
    static void Field(float from, float to, bool follow = true, float top = GroundTop)
    {
        Ground(from, to, "Ground", top);
        Box(Make("WallLeft", from - 0.5f, top + 5), 1, 10);
        Box(Make("WallRight", to + 0.5f, top + 5), 1, 10);
        var camera = Common();
        if (!follow) return;
        var manager = camera.AddComponent<CameraManager>();
        manager.limitMinX = from;
        manager.limitMaxX = to;
    }

    static GameObject Bullet(string name, bool right)
    {
        var bullet = Engine.Prefab(name);
        bullet.tag = "Bullet";
        bullet.layer = BulletLayer;
        bullet.AddComponent<SpriteRenderer>();
        Box(bullet, 0.5f, 0.5f);
        Body(bullet, RigidbodyType2D.Kinematic);
        if (right) bullet.AddComponent<BulletRightController>();
        else bullet.AddComponent<BulletLeftController>();
        return bullet;
    }

    static GameObject Fighter(string name, float x, float y)
    {
        var o = Make(name, x, y, null, "Player", PlayerLayer);
        Body(o, RigidbodyType2D.Dynamic);
        Box(o, 1, 1);
        o.AddComponent<SpriteRenderer>();
        o.AddComponent<Animator>();
        o.AddComponent<AudioSource>();
        return o;
    }

    static void Player(float x)
    {
        var player = Fighter("Player", x, GroundTop + 0.5f).AddComponent<PlayerController>();
        player.BulletPrefabLeft = Bullet("BulletLeft", false);
        player.BulletPrefabRight = Bullet("BulletRight", true);
    }

    static GameObject Gauges(string name, string prefix, int count, GameObject parent, float y)
    {
        var panel = Make(name, 0, y, parent);
        for (int i = 1; i <= count; i++) Picture(prefix + i, panel, i * 0.5f, 0);
        return panel;
    }

    /// <summary>The canvas "UI" with the jump and shot gauges and the ten health segments.</summary>
    static GameObject PlayerUI()
    {
        var ui = Make("UI", 0, 0);
        Picture("jumpgauge", ui, -6, 4);
        Picture("shootgauge", ui, -3, 4);
        Gauges("hpGauge", "hpGauge_", 10, ui, 3);
        return ui;
    }

    static void Item(float x) => Box(Make("Item", x, GroundTop + 0.25f, null, "Item"), 0.5f, 0.5f).gameObject.AddComponent<ItemManager>();

    /// <summary>A floor of the stage's monster count of enemies in a row, items among them and the
    /// portal, closed, at the far end.</summary>
    static void Stage(int enemies, int items)
    {
        float end = 12 + enemies * 4;
        Field(-12, end + 2);
        CutScene();
        Director().portal = Box(Make("portal", end, GroundTop + 1, null, "Portal", ClosedPortal), 1, 2).gameObject;
        PlayerUI().AddComponent<UIDirector>();
        Player(-8);
        for (int i = 0; i < enemies; i++)
        {
            var enemy = Make("Enemy", 6 + i * 4, GroundTop + 0.5f, null, "Enemy", EnemyLayer);
            Body(enemy, RigidbodyType2D.Dynamic);
            Box(enemy, 1, 1);
            enemy.AddComponent<SpriteRenderer>();
            enemy.AddComponent<Animator>();
            enemy.AddComponent<AudioSource>();
            enemy.AddComponent<EnemyMove>();
            enemy.AddComponent<EnemyHit>();
        }
        for (int i = 0; i < items; i++) Item(-4 + i * (end - 4) / items);
    }

    static GameObject Shot(string name, string tag, float width, float offset)
    {
        var shot = Engine.Prefab(name);
        shot.tag = tag;
        shot.layer = EnemyLayer;
        shot.AddComponent<SpriteRenderer>();
        Box(shot, width, 0.5f).offset = new Vector2(offset, 0);
        Body(shot, RigidbodyType2D.Kinematic);
        return shot;
    }

    /// <summary>A package of three bubble gums fanned out; the boss aims it and lets them go.</summary>
    static GameObject BubbleGums(string color)
    {
        var package = Engine.Prefab("bubbleGumPackage_" + color);
        for (int i = -1; i <= 1; i++)
        {
            var gum = Shot("BubbleGum", "BubbleGum", 0.5f, 0);
            gum.AddComponent<BubbleGum>();
            gum.transform.parent = package.transform;
            gum.transform.up = new Vector3(-i * 0.35f, 1);
        }
        return package;
    }

    static void FinalStage()
    {
        Field(-22, 32);
        CutScene();
        Player(-18);
        Item(-10);
        Item(26);
        var ui = PlayerUI();
        var bossHP = Gauges("bossHP", "bossGauge_", 20, ui, 5);
        Label("BossLabel", "정신나간 과학자", ui, 5.5f);
        ui.AddComponent<UIDirectorBoss>();
        var boss = Make("Boss", 5, 0, null, "Enemy", EnemyLayer);
        Body(boss, RigidbodyType2D.Kinematic);
        Box(boss, 4, 4);
        boss.AddComponent<SpriteRenderer>();
        boss.AddComponent<Animator>();
        boss.AddComponent<AudioSource>();
        var move = boss.AddComponent<BossMove>();
        move.moveSpeed = 2;
        move.flySpeed = 1;
        move.shootDelay = 1;
        move.FirePosLeft = Make("FirePosLeft", 2.5f, 0, boss).transform;
        move.FirePosRight = Make("FirePosRight", 7.5f, 0, boss).transform;
        move.LaserLeft = Shot("LaserLeft", "Laser", 12, -6);
        move.LaserRight = Shot("LaserRight", "Laser", 12, 6);
        foreach (GameObject laser in new[] { move.LaserLeft, move.LaserRight }) laser.AddComponent<Laser>();
        move.bubbleGumPackageFactory_B = BubbleGums("B");
        move.bubbleGumPackageFactory_G = BubbleGums("G");
        move.bubbleGumPackageFactory_Y = BubbleGums("Y");
        move.LaserWarning = Label("LaserWarning", "!! LASER !!", ui, 1);
        move.BubbleGumWarning = Label("BubbleGumWarning", "!! BUBBLE GUM !!", ui, 1);
        boss.AddComponent<BossHit>();
        var machine = Make("Machine", 29, GroundTop + 1.5f);
        Box(machine, 3, 3, true);
        machine.AddComponent<Animator>();
        machine.AddComponent<AudioSource>();
        machine.AddComponent<Machine>().MachineText = Label("MachineText", "기계 문 열기 : \"O\"", ui, -1);
    }

    /// <summary>1P and 2P each start on a drop-through floor above the ground.</summary>
    static void FinalBattle()
    {
        Field(-8.5f, 8.5f, false);
        CutScene();
        Ground(-8, -4, "Airground", 0, 0.5f);
        Ground(4, 8, "Airground", 0, 0.5f);
        var ui = Make("UI", 0, 0);
        Gauges("hpGauge_1P", "hpGauge_1P_", 10, ui, 4);
        Gauges("hpGauge_2P", "hpGauge_2P_", 10, ui, 3);
        ui.AddComponent<UIDirectorFinal>();
        var one = Fighter("1P", -6, 0.5f).AddComponent<PlayerController1P>();
        one.BulletPrefabLeft = Bullet("BulletLeft", false);
        one.BulletPrefabRight = Bullet("BulletRight", true);
        one.deadImage = Resources.Load("Dead_1P", typeof(Sprite)) as Sprite;
        var two = Fighter("2P", 6, 0.5f).AddComponent<PlayerController2P>();
        two.BulletPrefabLeft = one.BulletPrefabLeft;
        two.BulletPrefabRight = one.BulletPrefabRight;
        two.deadImage = Resources.Load("Dead_2P", typeof(Sprite)) as Sprite;
    }
}
