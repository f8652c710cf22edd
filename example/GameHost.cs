/*
 * Reads commands from standard input and turns each into a change in the running game, then runs
 * one engine step so the change takes effect before the next line is read. Main fixes the culture,
 * starts the scenes through GameScenes.Start and passes every line to Execute until input ends.
 * Execute picks a command by its first word. Commands that alter the game end in a shared
 * Engine.Flush and Engine.Run(Engine.step), while wait, show and the help text return before that
 * step. Click calls a method by reflection, Touch sends physics and gizmo messages, and Show and
 * ShowObjects only print.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host that starts the game: it loads the gameplay scene, then takes the player's commands
/// from standard input, one a line, and prints what happens.
/// </summary>
public static class GameHost
{
    public static void Main()
    {
        // Both the default and the current thread culture become invariant, so "0.5" parses and
        // prints the same on every machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        GameScenes.Start();
        string line;
        // The loop ends when ReadLine returns null at end of input.
        while ((line = Console.ReadLine()) != null)
            Execute(line);
    }

    /// <summary>Runs one command; the frame it happens in then completes.</summary>
    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines whose first word starts with "#" are dropped before the echo, so
        // they run no frame.
        if (words.Length == 0 || words[0].StartsWith("#"))
            return;
        Console.WriteLine("> " + line.Trim());
        // Only a command with at least one argument reaches the named cases; a lone word goes to
        // default, so "show" prints the summary while "show Car" lists objects, and a bare "wait"
        // prints the help instead of reading a missing argument.
        switch (words.Length > 1 ? words[0] : "")
        {
            case "wait":
                // Runs the engine for that many seconds and returns, skipping the extra step at
                // the end.
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            case "play":
                // As the level menu does: episode 1, the level chosen, then the gameplay scene.
                UserPrefs.currentEpisode = 1;
                UserPrefs.currentLevel = int.Parse(words[1]);
                // The state goes to GAMEPLAY before the scene loads, and GameManager closes any
                // open pop-up on that state.
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
                Application.LoadLevel(GameScenes.GamePlay);
                break;
            case "load":
                Application.LoadLevel(words[1]);
                break;
            case "state":
                // The name must match a GameState member exactly, as in "state LEVELCOMPLETE".
                SingeltonBase<GameManager>.Instance.ChangeState(Enum.Parse<GameManager.GameState>(words[1]));
                break;
            case "click":
                Click(words);
                break;
            case "enter":
            case "exit":
            case "hit":
            case "select":
                Touch(words);
                break;
            case "show":
                ShowObjects(words[1]);
                return;
            default:
                if (words[0] == "show")
                    Show();
                else
                    Console.WriteLine("commands: play N, load SCENE, wait S, click Component method, state NAME, enter|exit|hit Object Other, select Object, show [NAME]");
                return;
        }
        // Flush then one step, so what the command started finishes within its own frame.
        Engine.Flush();
        Engine.Run(Engine.step);
    }

    /// <summary>A button or an outside caller: the method on the active component of that type.</summary>
    static void Click(string[] words)
    {
        // The type name is looked up in the game's assembly first, then the engine's, and the
        // first hit wins; a namespaced type needs its full name.
        Type type = new[] { typeof(GameplayScript).Assembly, typeof(GameObject).Assembly }.Select(a => a.GetType(words[1])).FirstOrDefault(t => t != null);
        UnityEngine.Object target = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
        // Instance methods are found whether public or not; with no method word the empty name
        // matches nothing.
        MethodInfo method = type?.GetMethod(words.Length > 2 ? words[2] : "", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (target == null || method == null)
        {
            Console.WriteLine("no active " + words[1] + " with that method");
            return;
        }
        ParameterInfo[] parameters = method.GetParameters();
        // Parameter i takes word 3+i, converted to its type: "click GameManager AddTime 30" calls
        // AddTime(30).
        object[] args = parameters.Select((p, i) => Convert.ChangeType(words[3 + i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        try
        {
            method.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            // Exceptions thrown by the called method are printed as type and message, so the input
            // loop keeps running.
            Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
        }
    }

    /// <summary>What physics and the editor would send: triggers, collisions and gizmo drawing.</summary>
    static void Touch(string[] words)
    {
        GameObject target = GameObject.Find(words[1]);
        // Without a second name the object touches itself.
        GameObject other = words.Length > 2 ? GameObject.Find(words[2]) : target;
        if (target == null || other == null)
        {
            Console.WriteLine("no active object named " + (target == null ? words[1] : words[2]));
            return;
        }
        // select asks for gizmo drawing, hit wraps the other object in a Collision, and enter or
        // exit pass the other object's Collider.
        if (words[0] == "select")
            target.SendMessage("OnDrawGizmosSelected");
        else if (words[0] == "hit")
            target.SendMessage("OnCollisionEnter", new Collision(other));
        else
            target.SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider>());
    }

    static void Show()
    {
        GameManager manager = SingeltonBase<GameManager>.Instance;
        Console.WriteLine("state " + manager.GetCurrentGameState() + " (previous " + manager.GetPreviousGameState() + "), scene " + Application.loadedLevelName);
        LevelsManager levels = UnityEngine.Object.FindObjectOfType<LevelsManager>();
        string active = levels == null ? "none" : string.Join(" ", levels.gameLevels.Where(l => l.activeSelf).Select(l => l.name));
        Console.WriteLine("level " + UserPrefs.currentLevel + " of episode " + UserPrefs.currentEpisode + " (active: " + active + "), stars "
            + UserPrefs.starsAgainstLevel[Math.Clamp(UserPrefs.currentLevel - 1, 0, 23)] + ", coins " + UserPrefs.totalCoins + ", sound " + (UserPrefs.isSound ? "on" : "off"));
        NotificationsHandler notifications = UnityEngine.Object.FindObjectOfType<NotificationsHandler>();
        if (notifications != null)
            Console.WriteLine("countdown " + notifications.time.ToString("0.0") + " s, " + (notifications.timeLevelStart ? "running" : "standing") + ", label \"" + notifications.timetext.text + "\"");
        GameObject screen = manager.currentPopUp;
        // Only direct children of the pop-up that carry no UILabel are listed, each with its
        // sprite; labels are printed by the loop below.
        Console.WriteLine("screen " + (screen ? screen.name + " showing " + string.Join(" ", screen.GetComponentsInChildren<Transform>()
            .Where(t => t != screen.transform && t.GetComponent<UILabel>() == null && t.parent == screen.transform).Select(Sprite)) : "none"));
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.text != ""))
            Console.WriteLine("  " + label.name + ": \"" + label.text + "\"");
    }

    /// <summary>A shown object's name, with the sprite it or a child of it shows.</summary>
    static string Sprite(Transform shown)
    {
        // GetComponentInChildren also checks the object itself, so a sprite on the shown object
        // wins over one on a child.
        UISprite sprite = shown.GetComponentInChildren<UISprite>();
        return shown.name + (sprite == null ? "" : " (" + sprite.spriteName + ")");
    }

    /// <summary>What the renderer would show of each object of that name, active or not.</summary>
    static void ShowObjects(string name)
    {
        // Matching is by exact name, and each match gets its own line, so duplicates show up
        // separately.
        GameObject[] found = Engine.objects.Where(g => g.name == name).ToArray();
        if (found.Length == 0)
            Console.WriteLine("no object named " + name);
        foreach (GameObject g in found)
            Console.WriteLine(name + ": " + (g.activeInHierarchy ? "active" : "inactive") + ", at " + g.transform.position + ", facing "
                + g.transform.rotation.eulerAngles + ", parent " + (g.transform.parent == null ? "none" : g.transform.parent.name));
    }
}
