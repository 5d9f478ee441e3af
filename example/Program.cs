// The host example: lays out the scenes, starts in Main and plays the game from commands typed on
// standard input, one line at a time (several commands may share a line, separated by ';'):
//   hold KEY...   release KEY...   frames N   click METHOD   quit
// After each line it prints what a player would see.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Start("Main");
        Console.WriteLine(Screen());
        string line;
        while (!Engine.Quitting && (line = Console.ReadLine()) != null)
        {
            foreach (string command in line.Split(';'))
            {
                if (Engine.Quitting) break;
                string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                if (words[0] == "quit") return;
                try { Run(words[0], words.Skip(1).ToArray()); }
                catch (Exception e) when (e is ArgumentException || e is FormatException || e is OverflowException || e is InvalidOperationException)
                {
                    Console.WriteLine("? " + e.Message);
                }
            }
            Console.WriteLine(Screen());
        }
        if (Engine.Quitting) Console.WriteLine("(the game quit)");
    }

    /// <summary>One command; `click` calls one of SceneDirector's own button methods, as a UI Button would.</summary>
    public static void Run(string verb, params string[] args)
    {
        KeyCode[] Keys() => args.Select(a => Enum.Parse<KeyCode>(a, true)).ToArray();
        switch (verb)
        {
            case "hold": Engine.Hold(Keys()); break;
            case "release": Engine.Release(Keys()); break;
            case "frames": Engine.Frames(args.Length > 0 ? int.Parse(args[0]) : 1); break;
            case "click":
                var director = Engine.Objects.Select(o => o.GetComponent<SceneDirector>()).FirstOrDefault(d => d != null)
                    ?? throw new InvalidOperationException("no menu in " + Engine.SceneName);
                var method = typeof(SceneDirector).GetMethod(args.FirstOrDefault() ?? "",
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes)
                    ?? throw new ArgumentException("no button " + args.FirstOrDefault());
                method.Invoke(director, null);
                break;
            default: throw new ArgumentException("unknown command " + verb);
        }
    }

    static IEnumerable<GameObject> Live => Engine.Objects.Where(o => o.activeInHierarchy);

    static T Find<T>(string name) where T : class => GameObject.Find(name)?.GetComponent<T>();

    /// <summary>Sprite names of the named images in order, repeats folded as name×count.</summary>
    static string Sprites(string prefix, int count)
    {
        var names = Enumerable.Range(1, count).Select(i => Find<Image>(prefix + i)?.sprite?.name ?? "-").ToList();
        var parts = new List<string>();
        for (int i = 0; i < names.Count;)
        {
            int j = i;
            while (j < names.Count && names[j] == names[i]) j++;
            parts.Add(j - i > 1 ? names[i] + "×" + (j - i) : names[i]);
            i = j;
        }
        return string.Join(" ", parts);
    }

    static string At(GameObject o) => $"({o.transform.position.x:0.0}, {o.transform.position.y:0.0})";

    /// <summary>What the screen shows now.</summary>
    public static string Screen()
    {
        var lines = new List<string>
        {
            $"[{Engine.SceneName}] t={Engine.FrameCount * Engine.FrameTime:0.00}s timeScale={Time.timeScale} stageNum={CutSceneManager.stageNum} " +
            $"monsters={SceneDirector.stage1Mob}/{SceneDirector.stage2Mob}/{SceneDirector.stage3Mob}"
        };
        var fade = Find<FadeManager>("FadeManager")?.image;
        if (fade != null && fade.enabled && fade.color.a > 0) lines.Add($"  fade: black {fade.color.a:0.00}");
        foreach (var text in Live.Select(o => o.GetComponent<Text>()).Where(t => t != null && t.enabled && t.color.a > 0 && t.text != ""))
            lines.Add($"  {text.gameObject.name}: {text.text}");
        var player = Find<PlayerController>("Player");
        if (player != null)
        {
            lines.Add($"  player {At(player.gameObject)} hp={player.hp} role={(player.playerRole ? "1P" : "2P")} " +
                      $"jumpCount={player.jumpCount} shootCount={player.shootCount} layer={player.gameObject.layer}");
            lines.Add($"  gauges: jump={Find<Image>("jumpgauge")?.sprite?.name} at x={GameObject.Find("jumpgauge").transform.position.x} " +
                      $"shoot={Find<Image>("shootgauge")?.sprite?.name} at x={GameObject.Find("shootgauge").transform.position.x} " +
                      $"hp=[{Sprites("hpGauge_", 10)}]");
        }
        var enemies = Live.Select(o => o.GetComponent<EnemyHit>()).Count(e => e != null && e.enemyHP > 0);
        var portal = Live.FirstOrDefault(o => o.tag == "Portal");
        if (portal != null) lines.Add($"  monsters left={enemies} portal layer={portal.layer} ({(portal.layer == 11 ? "open" : "closed")})");
        var boss = Find<BossHit>("Boss");
        if (boss != null) lines.Add($"  boss {At(boss.gameObject)} hp={boss.bossHP} gauge=[{Sprites("bossGauge_", 20)}]");
        var one = Find<PlayerController1P>("1P");
        var two = Find<PlayerController2P>("2P");
        if (one != null && two != null)
        {
            lines.Add($"  1P {At(one.gameObject)} hp={one.hp_1P} gauge=[{Sprites("hpGauge_1P_", 10)}]");
            lines.Add($"  2P {At(two.gameObject)} hp={two.hp_2P} gauge=[{Sprites("hpGauge_2P_", 10)}]");
        }
        var camera = Camera.main;
        if (camera != null) lines.Add($"  camera x={camera.transform.position.x:0.0}");
        lines.Add("  kept: " + string.Join(", ", Engine.Objects.Where(o => o.transform.parent == null &&
            (o.GetComponent<DontDestroyOnLoad>() != null || o.GetComponent<GameDestroyManager>() != null)).Select(o => o.name)));
        return string.Join(Environment.NewLine, lines);
    }
}
