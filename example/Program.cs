using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the engine's part: builds the scenes, feeds the player's input from standard input, runs
/// frames and prints what the screen would show.
/// </summary>
public static class Program
{
    static readonly string[] menus = { "PausedMenu", "WinMenu", "GameOverMenu" };

    public static void Main(string[] args)
    {
        Boot(!args.Contains("pc"));
        Status();
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            if (!Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
                Console.WriteLine("usage: frames N | tilt X Y | keys X Y | hold | lift | escape | hit NAME | click METHOD [ARG]");
            Status();
        }
        if (Application.quit)
            Console.WriteLine("The game has quit.");
    }

    // Starts a build as the engine does: its scene list, its platform, then scene 0.
    public static void Boot(bool mobile)
    {
        SceneManager.scenes = new[] { "Main Menu", "Level 1", "Level 2" };
        SceneManager.build = Build;
        Application.isMobilePlatform = mobile;
        SceneManager.LoadScene(0);
    }

    // Level 1 has the Bonus and Malus items, Level 2 the tagged items that PlayerItems handles.
    static void Build(int index)
    {
        new GameObject("MasterController", typeof(AudioSource), typeof(MasterController)) { tag = "MasterController" };
        if (index == 0)
            return;
        new GameObject("Score", typeof(Text)) { tag = "Score" };
        foreach (var menu in menus)
            new GameObject(menu, typeof(Canvas)) { tag = menu };
        new GameObject("Spawn", typeof(WarpController)).transform.position = new Vector3(-4, 2, 0);
        var player = new List<Type> { typeof(Rigidbody2D), typeof(Collider2D), typeof(Animator), typeof(AudioSource), typeof(PlayerMovement) };
        if (index == 2)
            player.Add(typeof(PlayerItems));
        new GameObject("Player", player.ToArray()) { tag = "Player" };
        for (int i = 1; i <= (index == 1 ? 4 : 5); i++)
        {
            if (index == 1)
            {
                new GameObject("Bonus" + i, typeof(Collider2D), typeof(AudioSource), typeof(Bonus));
                new GameObject("Malus" + i, typeof(Collider2D), typeof(AudioSource), typeof(Malus));
            }
            else
            {
                new GameObject("Bonus" + i, typeof(Collider2D)) { tag = "Bonus" };
                new GameObject("Malus" + i, typeof(Collider2D)) { tag = "Malus" };
            }
        }
        if (index == 1)
            new GameObject("Finish", typeof(Collider2D), typeof(FinishPoint));
        else
            new GameObject("Finish", typeof(Collider2D)) { tag = "FinishPoint" };
    }

    // The player's collider meets the trigger of the named object: both get OnTriggerEnter2D.
    public static void Hit(string name)
    {
        var item = GameObject.Find(name);
        var player = GameObject.FindWithTag("Player");
        if (!item || !player)
            return;
        item.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        player.SendMessage("OnTriggerEnter2D", item.GetComponent<Collider2D>());
    }

    static bool Command(string[] word)
    {
        float x = 0, y = 0;
        int n = 0;
        bool two = word.Length == 3 && float.TryParse(word[1], out x) && float.TryParse(word[2], out y);
        switch (word.FirstOrDefault())
        {
            case "frames" when word.Length == 2 && int.TryParse(word[1], out n):
                for (int i = 0; i < n; i++)
                    Time.Frame();
                return true;
            case "tilt" when two:
                Input.acceleration = new Vector3(x, y, 0);
                return true;
            case "keys" when two:
                Input.axes["Horizontal"] = x;
                Input.axes["Vertical"] = y;
                return true;
            case "hold":
                Input.touches = new[] { new Touch { phase = TouchPhase.Stationary } };
                return true;
            case "lift":
                Input.touches = new Touch[0];
                return true;
            case "escape":
                Input.released = KeyCode.Escape;
                return true;
            case "hit" when word.Length == 2:
                Hit(word[1]);
                return true;
            case "click" when word.Length == 2 || word.Length == 3:
                object arg = null;
                if (word.Length == 3 && int.TryParse(word[2], out n))
                    arg = n;
                else if (word.Length == 3 && bool.TryParse(word[2], out var flag))
                    arg = flag;
                else if (word.Length == 3)
                    return false;
                GameObject.FindWithTag("MasterController").SendMessage(word[1], arg);
                return true;
        }
        return false;
    }

    static void Status()
    {
        var status = SceneManager.GetActiveScene().name;
        var score = GameObject.FindWithTag("Score");
        if (score)
            status += " | " + score.GetComponent<Text>().text;
        foreach (var menu in menus.Where(m => GameObject.FindWithTag(m)?.GetComponent<Canvas>().enabled == true))
            status += " | " + menu + " shown";
        status += " | time " + Time.timeScale;
        var player = GameObject.FindWithTag("Player");
        if (player)
        {
            var position = player.transform.position;
            var anim = player.GetComponent<Animator>();
            status += $" | player ({position.x:0.00}, {position.y:0.00}) drag {player.GetComponent<Rigidbody2D>().drag:0.0}"
                + $" {anim.runtimeAnimatorController?.name} walking {anim.parameters.GetValueOrDefault("is_walking", false)}"
                + $" walk sound {player.GetComponent<AudioSource>().isPlaying}";
        }
        Console.WriteLine(status + " | ambient " + GameObject.FindWithTag("MasterController").GetComponent<AudioSource>().isPlaying);
    }
}
