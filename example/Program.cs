// The host's part, in place of the Unity editor and player: it holds the scenes the scripts expect
// (shared/scenes.md) and drives frames, button presses and trigger contacts from commands on standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using SWS;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Seconds per frame. "wait" divides its argument by this and truncates, so "wait 0.01" runs no
    /// frames of its own, only the one frame that Run always ends with.
    /// </summary>
    const float FrameTime = 1f / 30;

    /// <summary>
    /// Each line of standard input is one command, and end of input ends the program. A failing
    /// command prints one error line and the loop goes on, so a bad word never stops a list of
    /// commands.
    /// </summary>
    public static void Main()
    {
        RegisterScenes();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // Script methods reached through MethodInfo.Invoke throw
                // TargetInvocationException, so the inner exception carries the message worth
                // printing.
                Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    // Runs one command, then one frame.
    public static void Run(string line)
    {
        // Repeated spaces are dropped, and a blank line returns before any frame runs.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string[] rest = words.Skip(1).ToArray();
        switch (words[0])
        {
            case "load":
                // A missing scene name throws IndexOutOfRangeException, which Main reports. The
                // trailing frame below is what gives the new scene's enabled behaviours their
                // Start.
                Application.LoadLevel(rest[0]);
                break;
            case "wait":
                for (int i = (int)(float.Parse(rest[0], CultureInfo.InvariantCulture) / FrameTime); i > 0; i--) Host.Frame(FrameTime);
                break;
            case "enter":
                // Both objects must be active in the hierarchy. Touch then sends OnTriggerEnter
                // both ways, each side getting the other's collider.
                Host.Touch(Active(rest[0]), Active(rest[1]));
                break;
            case "show":
                Show();
                break;
            default:
                Call(words[0], rest);
                break;
        }
        // Every command, load and wait included, ends with one more frame, so pending Starts,
        // finished waits and Updates have happened before the next command reads any state.
        Host.Frame(FrameTime);
    }

    static GameObject Active(string name)
    {
        // Only objects active in the hierarchy can be found. A null result is false through
        // Object's bool conversion.
        GameObject g = GameObject.Find(name);
        if (!g) throw new ArgumentException("No active object " + name);
        return g;
    }

    // A button press or a script's call: the public method of the first active script that takes these words.
    static void Call(string method, string[] words)
    {
        foreach (MonoBehaviour script in Host.Active().SelectMany(g => g.GetComponents<MonoBehaviour>()))
        {
            // A method qualifies when it takes no parameter and no words were given, or takes one
            // parameter and at least one word was given. Methods with more parameters never match.
            foreach (MethodInfo m in script.GetType().GetMethods().Where(m => m.Name == method && m.GetParameters().Length == Math.Min(words.Length, 1)))
            {
                // The single parameter's type chooses how the words are passed. A GameObject
                // parameter gets the first scene object named by the first word, found among
                // inactive objects too, so "ActiveNext Enemy2" can pass an object Find cannot see;
                // First throws when no object has that name. Any other type moves on to the next
                // candidate.
                Type type = words.Length == 0 ? null : m.GetParameters()[0].ParameterType;
                if (type == null) m.Invoke(script, null);
                else if (type == typeof(string[])) m.Invoke(script, new object[] { words });
                else if (type == typeof(GameObject)) m.Invoke(script, new object[] { Host.objects.First(g => g.name == words[0]) });
                else continue;
                // Only the first fitting method runs, in the order of Host.Active and then of each
                // object's components.
                return;
            }
        }
        // Reached when no active script has a fitting method. An exception thrown inside an
        // invoked method reaches Main wrapped by reflection instead.
        throw new ArgumentException("No active script has " + method + " for that");
    }

    /// <summary>
    /// Prints one line per active object: its name, its Text in quotes if it has one, and the type
    /// names of its disabled behaviours, e.g. "ChasingEnemy off: minmapOff". All PlayerPrefs
    /// follow, in key order.
    /// </summary>
    static void Show()
    {
        foreach (GameObject g in Host.Active())
        {
            Text text = g.GetComponent<Text>();
            string[] off = g.GetComponents<Behaviour>().Where(b => !b.enabled).Select(b => b.GetType().Name).ToArray();
            Console.WriteLine(g.name + (text ? " \"" + text.text + "\"" : "") + (off.Length > 0 ? " off: " + string.Join(", ", off) : ""));
        }
        Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
    }

    /// <summary>
    /// The tag and parent are set before SetActive so that activeInHierarchy is judged with the
    /// parent in place. While a scene is being built, SetActive(true) wakes nothing; LoadLevel
    /// wakes the roots afterwards, and objects made inactive stay asleep until something activates
    /// them.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name) { tag = tag };
        if (parent) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Each builder runs anew on every load of its scene, so objects and script fields start fresh
    /// while PlayerPrefs and static fields carry over.
    /// </summary>
    public static void RegisterScenes()
    {
        Host.RegisterScene("MainMenu", () =>
        {
            GameObject player = Make("Player");
            player.AddComponent<Animator>().SetBool("Run", true);
            player.AddComponent<splineMove>();
            // The menu canvas starts inactive and reaches the handler only through this field,
            // since Find cannot see it.
            player.AddComponent<MenuWaypointHandler>().canvas = Make("MenuCanvas", active: false).AddComponent<Canvas>();
            Make("FinalPoint", "FinalPoint").AddComponent<Collider>();
            foreach (string friend in new[] { "Friend1", "Friend2" })
            {
                GameObject g = Make(friend);
                g.AddComponent<Animator>();
                g.AddComponent<AnimationRandom>().animnames = new[] { "Wave", "Cheer" };
            }
        });

        Host.RegisterScene("BusSelection", () =>
        {
            BusSelectionScriptNew picker = Make("BusSelection").AddComponent<BusSelectionScriptNew>();
            picker.BusPriceText = Make("BusPrice").AddComponent<Text>();
            picker.cashText = Make("Cash").AddComponent<Text>();
            picker.BuyButton = Make("Buy", active: false);
            picker.Locked = Make("locked", active: false);
            picker.BuyDialog = Make("BuyDialog", active: false);
            picker.NotEnoughCashDialog = Make("NotEnoughCashDialog", active: false);
            picker.leftButton = Make("Left");
            picker.rightButton = Make("Right");
            picker.VideoButton = Make("Video");
            picker.unlockAll = Make("unlockall");
            picker.busPrices = new[] { 1000, 3000, 5000 };
            picker.introAnims = new[] { "Intro1", "Intro2" };
            picker.Cars = new GameObject[4];
            picker.animator = new Animator[4];
            for (int i = 0; i < 4; i++)
            {
                picker.Cars[i] = Make("Bus" + (i + 1), active: i == 0);
                picker.animator[i] = picker.Cars[i].AddComponent<Animator>();
            }
            Make("Ads").AddComponent<GoogleMobileAdsDemoScript>();
        });

        Host.RegisterScene("Gameplay", () =>
        {
            GameplayScript game = Make("GameManager").AddComponent<GameplayScript>();
            game.FightControls = Make("FightControls");
            game.TimeText = Make("TimeText").AddComponent<Text>();
            game.LevelTime = 90;
            game.PauseDialog = Make("PauseDialog", active: false);
            game.GameCompleteDialog = Make("GameCompleteDialog", active: false);
            game.GameFailDialog = Make("GameFailDialog", active: false);
            game.waitImg = Make("WaitImage", active: false);
            game.enemiesShouldKilled = new[] { 1, 2, 3 };
            game.victorynames = new[] { "Victory" };
            game.Mapsystem = Make("MiniMap");
            Make("killtext").AddComponent<Text>();
            Make("FailedIMG").AddComponent<Image>().enabled = false;
            Make("ComplteIMG").AddComponent<Image>().enabled = false;
            Make("LevelFailSound").AddComponent<AudioSource>();
            Make("LevelCompleteSound").AddComponent<AudioSource>();
            Make("Gameplay").AddComponent<AudioSource>().Play();
            GameObject heroes = Make("HeroParent", "HeroParent");
            for (int i = 1; i <= 4; i++)
            {
                // The four heroes share the Player tag and start inactive under HeroParent, so
                // none is shown until a script activates one.
                GameObject hero = Make("Hero" + i, "Player", heroes, false);
                hero.AddComponent<Animator>();
                hero.AddComponent<Collider>();
            }
            GameObject finishLine = Make("FinishLine");
            finishLine.AddComponent<Collider>();
            finishLine.AddComponent<GameOverScript>();
            // The chaser sits under Chasers, so hiding Chasers hides the chaser too. Its fighting
            // counterpart starts inactive.
            GameObject chaser = Make("ChasingEnemy", "Enemy", Make("Chasers"));
            chaser.AddComponent<Collider>();
            chaser.AddComponent<splineMove>();
            chaser.AddComponent<OnlyChasingEnemy>().FightingEnemy = Make("FightingEnemy", active: false);
            chaser.AddComponent<minmapOff>().enabled = false;
            chaser.AddComponent<bl_MiniMapItem>();
            Make("Enemy2", active: false);
            Make("ItemPrefab(Clone)");
            Make("FinalPoint", "FinalPoint").AddComponent<Collider>();
            GameObject playerText = Make("PlayerText", parent: Make("PlayerBubble"));
            playerText.AddComponent<Text>();
            playerText.AddComponent<TeleType>().PlayerLabels = new[] { "Catch me!", "Too slow!" };
            GameObject enemyBubble = Make("EnemyBubble");
            enemyBubble.AddComponent<CameraActivation>();
            GameObject enemyText = Make("EnemyText", parent: enemyBubble);
            enemyText.AddComponent<Text>();
            enemyText.AddComponent<TeleTypeEnemy>();
            Make("EnemyDialogCam", "EnemydialogCam").AddComponent<Camera>().enabled = false;
            Make("Ads").AddComponent<GoogleMobileAdsDemoScript>();
        });
    }
}
