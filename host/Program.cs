using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using AI;

/// <summary>
/// Plays Unity's part: registers the scenes, loads "Menu", runs frames of 0.02 s and carries out
/// typed commands. Tests drive the same calls.
/// </summary>
public static class GameHost
{
    const float FrameTime = 0.02f;

    /// <summary>Set by the quit command and by Application.Quit.</summary>
    public static bool Quit;
    static bool hooked;
    static int loads;

    /// <summary>A fresh start: every object gone, the scenes registered, "Menu" loaded and one frame run.</summary>
    public static void Start()
    {
        if (!hooked)
        {
            Application.quitting += () => Quit = true;
            hooked = true;
        }
        Quit = false;
        EngineLoop.Reset();
        Build.MakePlayerInfo();
        EngineLoop.Scenes.Clear();
        Add("Menu", Menus.Menu);
        Add("LevelMenu", Menus.LevelMenu);
        Add("Level0", Levels.Tutorial);
        for (int i = 1; i <= 22; i++)
        {
            int n = i;
            Add("Level" + n, () => Levels.Level(n));
        }
        EngineLoop.Load("Menu");
        EngineLoop.Frame(FrameTime);
    }

    static void Add(string name, Action build)
    {
        EngineLoop.Scenes[name] = () =>
        {
            loads++;
            build();
        };
    }

    /// <summary>
    /// One frame; when it loaded a scene, one more, so the new scene's Start has run before the
    /// next command, as a player would only see it then.
    /// </summary>
    static void Frame()
    {
        int before = loads;
        EngineLoop.Frame(FrameTime);
        if (loads != before)
        {
            EngineLoop.Frame(FrameTime);
        }
    }

    /// <summary>Runs one command line and returns what it prints.</summary>
    public static string Run(string line)
    {
        string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return "";
        }
        try
        {
            switch (w[0])
            {
                case "click":
                    return Click(w[1]);
                case "tap":
                    EngineLoop.Tap(Number(w[1]), Number(w[2]));
                    Frame();
                    return "";
                case "key":
                    EngineLoop.Key(w[1]);
                    Frame();
                    return "";
                case "wait":
                    int frames = (int)Math.Round(Number(w[1]) / FrameTime);
                    for (int i = 0; i < frames && !Quit; i++)
                    {
                        Frame();
                    }
                    return "";
                case "net":
                    Application.internetReachability = w[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                    return "";
                case "show":
                    return Show();
                case "quit":
                    Quit = true;
                    return "";
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
        }
        return "commands: click NAME, tap X Z, key NAME, wait SECONDS, net off|on, show, quit\n";
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static string F(float v)
    {
        // Rounded first, so a tiny negative shows as 0, not -0.
        float r = (float)Math.Round(v, 1);
        return (r == 0 ? 0 : r).ToString("0.#", CultureInfo.InvariantCulture);
    }

    static string Click(string name)
    {
        Button[] found = UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.name == name).ToArray();
        if (found.Length == 0)
        {
            return "no active button " + name + "\n";
        }
        Button button = found.FirstOrDefault(b => b.interactable);
        if (button == null)
        {
            return name + " is not interactable\n";
        }
        button.onClick.Invoke();
        Frame();
        return "";
    }

    /// <summary>The screen: panels, texts, buttons, units, markers, sounds and flags.</summary>
    static string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine("scene " + EngineLoop.SceneName);
        var active = EngineLoop.Objects.Where(g => g.activeInHierarchy).ToList();
        s.AppendLine("panels: " + string.Join(", ", active.Where(g => g.name.EndsWith("Panel") || g.name == "playerSelection").Select(g => g.name)));
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text != ""))
        {
            s.AppendLine("  " + t.name + ": " + t.text.Replace("\n", " "));
        }
        s.AppendLine("buttons: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Button>().Select(Label)));
        // The HUD's stars left and the complete panel's star.
        var stars = active.Where(g => g.GetComponent<Image>() && g.transform.parent
            && (g.transform.parent.name == "PlayerInfoStars" || g.transform.parent.name == "StarHolder")).Select(g => g.name);
        if (stars.Any())
        {
            s.AppendLine("stars: " + string.Join(", ", stars));
        }
        foreach (CharacterStates u in UnityEngine.Object.FindObjectsOfType<CharacterStates>())
        {
            Vector3 p = u.transform.position;
            s.Append("  " + u.name + " (" + F(p.x) + ", " + F(p.z) + ") health " + F(u.health) + "/" + F(u.MaxHealth));
            string[] flags = { u.dead ? "dead" : "", u.crouch ? "crouch" : "", u.run ? "run" : "", u.attack ? "attack" : "",
                u.selected ? "selected" : "", u.thisEnemySelected ? "targeted" : "", Behaviour(u.GetComponent<EnemyAI>()) };
            s.AppendLine(string.Concat(flags.Where(f => f != "").Select(f => " " + f)));
        }
        var marks = UnityEngine.Object.FindObjectsOfType<CheckPoint>().Select(c => c.name + " (" + F(c.transform.position.x) + ", " + F(c.transform.position.z) + ")");
        if (marks.Any())
        {
            s.AppendLine("checkpoints: " + string.Join(", ", marks));
        }
        if (AudioManager.instance)
        {
            s.AppendLine("sounds: " + string.Join(", ", AudioManager.instance.sounds.Where(x => x.source && x.source.isPlaying).Select(x => x.name)));
        }
        string fieldOfView = GameManager.Instance ? GameManager.Instance.ShowFieldOfView.ToString() : TutorialScript.Instance ? TutorialScript.Instance.ShowFieldOfView.ToString() : "";
        if (GameManager.Instance)
        {
            s.Append("invisible " + GameManager.Instance.invisible + ", sniper " + GameManager.Instance.sniper + ", ");
        }
        if (fieldOfView != "")
        {
            s.Append("fieldOfView " + fieldOfView + ", ");
        }
        s.AppendLine("timeScale " + F(Time.timeScale));
        return s.ToString();
    }

    /// <summary>A button's name, "(off)" when not interactable, and a level button's stars shown.</summary>
    static string Label(Button b)
    {
        string label = b.interactable ? b.name : b.name + " (off)";
        Transform stars = b.transform.Find("Stars");
        if (stars && stars.gameObject.activeSelf)
        {
            int n = 0;
            for (int i = 0; i < stars.childCount; i++)
            {
                n += stars.GetChild(i).gameObject.activeSelf ? 1 : 0;
            }
            label += " (" + n + " stars)";
        }
        return label;
    }

    /// <summary>The enemy's enabled AI behaviour, by its state name.</summary>
    static string Behaviour(EnemyAI ai)
    {
        if (!ai || !ai.enabled)
        {
            return "";
        }
        MonoBehaviour[] all = { ai.commonBehaviour, ai.chaseBehaviour, ai.searchBehaviour, ai.attackBehaviour, ai.alliesBehavior, ai.alertBehaviour };
        MonoBehaviour on = all.FirstOrDefault(b => b && b.enabled);
        return on ? "ai " + on.GetType().Name.Replace("AI_State_", "").ToLowerInvariant() : "";
    }
}

public static class Program
{
    public static void Main()
    {
        GameHost.Start();
        string line;
        while (!GameHost.Quit && (line = Console.ReadLine()) != null)
        {
            // Echo piped commands, so the output reads as a session.
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            Console.Write(GameHost.Run(line));
        }
    }
}
