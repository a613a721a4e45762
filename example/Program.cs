/*
 * Main boots through Scenes.Launch and prints the scene name and the commands. It then reads lines
 * and dispatches on the first word until a quit is requested or input ends, calling Host.Quit at
 * end of input if no quit was requested. Touch and key commands run one frame after the input,
 * while frames and seconds advance the host by a count or a time. Named resolves a slash path with
 * Host.Find and then a search through active children. Show prints a snapshot of what is active:
 * tagged objects, open panels, texts, input fields, badges, the menu car, music, health, boss
 * state and GameManager counters.
 */
using System;
using System.Globalization;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part. Boots, loads Splash_Scene, then runs typed commands from
/// standard input, one a line, until quit or the end of input.
/// </summary>
static class Program
{
    /// <summary>
    /// This text is printed at start and again for any unknown or incomplete command.
    /// </summary>
    const string Help = "frames N | seconds S | click NAME | touch down | touch move DX DY | touch up | key escape | type NAME TEXT | pause | resume | show | quit";

    static void Main()
    {
        Host.Echo = true;
        Scenes.Launch();
        Console.WriteLine("Scene " + Host.SceneName + ". Commands: " + Help);
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Splitting into at most three parts keeps the rest of the line together; for example,
            // "touch move 5 -3" gives ["touch", "move", "5 -3"], and the last part is split again.
            string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            switch (w[0])
            {
                case "frames": Host.RunFrames(int.Parse(w[1])); break;
                // Parsing with the invariant culture reads "0.5" the same way under any locale.
                case "seconds": Host.RunSeconds(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
                // The when guards send a "click" with no name to the default branch, which prints
                // Help.
                case "click" when w.Length > 1: if (!Host.Click(Named(w[1]))) Console.WriteLine("no active button " + w[1]); break;
                // The touch lands at half the width and a quarter of the height; at 1080×1920 that
                // is (540, 480).
                case "touch" when w.Length > 1 && w[1] == "down": Host.TouchDown(new Vector2(Screen.width / 2, Screen.height / 4)); Host.RunFrames(1); break;
                case "touch" when w.Length > 2 && w[1] == "move":
                    string[] d = w[2].Split(' ');
                    Host.TouchMove(new Vector2(float.Parse(d[0], CultureInfo.InvariantCulture), float.Parse(d[1], CultureInfo.InvariantCulture)));
                    Host.RunFrames(1);
                    break;
                case "touch" when w.Length > 1 && w[1] == "up": Host.TouchUp(); Host.RunFrames(1); break;
                case "key" when w.Length > 1 && w[1] == "escape": Host.PressKey(KeyCode.Escape); Host.RunFrames(1); break;
                case "type" when w.Length > 1:
                    InputField field = Named(w[1])?.GetComponent<InputField>();
                    // The text is everything after the name and one space; for example, "type
                    // nameField Bob Smith" types "Bob Smith", and a line that ends at the name
                    // types "".
                    int start = line.IndexOf(w[1]) + w[1].Length + 1;
                    if (field == null) Console.WriteLine("no input field " + w[1]); else Host.Type(field, start < line.Length ? line.Substring(start) : "");
                    break;
                case "pause": Host.Pause(); break;
                case "resume": Host.Resume(); break;
                case "show": Show(); break;
                case "quit": Host.Quit(); break;
                default: Console.WriteLine(Help); break;
            }
        }
        // Reached at end of input when no quit command was given.
        if (!Host.QuitRequested) Host.Quit();
    }

    /// <summary>
    /// The active object of that name (Host.Find). A path such as EnterYourNamePopUp/goToShopBtn picks the one inside that object.
    /// </summary>
    static GameObject Named(string path)
    {
        // The first part is found with Host.Find. Each later part is searched for among the active
        // descendants of the previous match, and a miss at any step gives null.
        string[] parts = path.Split('/');
        GameObject g = Host.Find(parts[0]);
        for (int i = 1; g != null && i < parts.Length; i++) g = Inside(g.transform, parts[i]);
        return g;
    }

    static GameObject Inside(Transform parent, string name)
    {
        // The search goes depth-first: a child's own name is checked before its descendants, and
        // the first match in child order wins. An inactive child is skipped together with
        // everything under it.
        foreach (Transform child in parent)
        {
            if (!child.gameObject.activeInHierarchy) continue;
            if (child.name == name) return child.gameObject;
            GameObject found = Inside(child, name);
            if (found != null) return found;
        }
        return null;
    }

    static void Show()
    {
        // Counts the active tagged objects per tag, for example "Enemy x3".
        var tagged = Host.Objects().Where(o => o.activeInHierarchy && o.tag != "Untagged").GroupBy(o => o.tag).Select(g => g.Key + " x" + g.Count());
        Console.WriteLine("scene: " + Host.SceneName + (tagged.Any() ? " (" + string.Join(", ", tagged) + ")" : ""));
        // Lists the active objects whose names mark them as panels or popups.
        var open = Host.Objects().Where(o => o.activeInHierarchy && (o.name.Contains("Panel") || o.name.Contains("PopUp") || o.name.Contains("Popup")));
        if (open.Any()) Console.WriteLine("open: " + string.Join(", ", open.Select(o => o.name)));
        // Starts at the root objects only, because ShowTexts walks down through their children.
        foreach (GameObject g in Host.Objects().Where(o => o.transform.parent == null)) ShowTexts(g);
        foreach (InputField field in Active<InputField>()) Console.WriteLine("  " + field.name + " holds: \"" + field.text + "\"");
        var badges = Active<NotificationIcon>().Where(b => b.notificationIcon != null);
        if (badges.Any()) Console.WriteLine("badges: " + string.Join(", ", badges.Select(b => b.name + (b.notificationIcon.activeSelf ? " on" : " off"))));
        foreach (MainHudView hud in Active<MainHudView>())
        {
            PlayerCarIconScript car = hud.playerCarIcon.GetComponent<PlayerCarIconScript>();
            // The car part is reported by its Image's sprite name, and the weapons by object name
            // without "(Clone)".
            var parts = new[] { car.car, car.mainWeapon, car.leftWeapon, car.rightWeapon }.Where(o => o != null);
            Console.WriteLine("menu car: " + string.Join(", ", parts.Select(o => o == car.car ? o.GetComponent<Image>().sprite?.name : o.name.Replace("(Clone)", ""))));
        }
        // Collects music from both the menu HUD and the race controller, so one loop covers either
        // scene.
        foreach (AudioSource music in Active<MainHudView>().Select(h => h.GetComponent<AudioSource>()).Concat(Active<Done_GameController>().Select(c => c.GetComponent<AudioSource>())))
            Console.WriteLine("music: " + (music.clip == null ? "none" : music.clip.name) + (music.isPlaying ? " (playing)" : ""));
        var bars = Active<HPBarHandler>();
        // fillAmount runs from 0 to 1; for example, 0.456 prints as 46%.
        if (bars.Any()) Console.WriteLine("health: " + string.Join(", ", bars.Select(b => b.name + " " + Math.Round(b.GetComponent<Image>().fillAmount * 100) + "%")));
        foreach (GameplayProgressView end in Active<GameplayProgressView>())
            Console.WriteLine("boss: " + string.Join(", ", new[] { end.bossUnreached, end.bossReached, end.bossDefeated }.Where(o => o.activeSelf).Select(o => o.name)));
        GameManager gm = GameManager.instance;
        // With no GameManager instance there are no counters to print.
        if (gm == null) return;
        Console.WriteLine("cash: " + gm.currencyController.cash + "  gems: " + gm.currencyController.gems
            + "  gas: " + gm.GetComponent<GasBehaviour>().gasCurrentCount + " / " + gm.GetComponent<GasBehaviour>().gasCount
            + "  level: " + gm.stateController.currentGameLevel + "  tutorial step: " + gm.stateController.tutCurrStep
            + "  notifications: " + Host.Notifications.Count);
    }

    /// <summary>
    /// Returns the T components found on objects that are active in the hierarchy.
    /// </summary>
    static System.Collections.Generic.IEnumerable<T> Active<T>() where T : Component =>
        Host.Objects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null);

    static void ShowTexts(GameObject g)
    {
        if (!g.activeInHierarchy) return;
        Text text = g.GetComponent<Text>();
        // A label object named "Text" is printed under its parent's name, so a button's label
        // shows as that button.
        if (text != null && text.text != "") Console.WriteLine("  " + (g.name == "Text" ? g.transform.parent.name : g.name) + ": " + text.text);
        for (int i = 0; i < g.transform.childCount; i++) ShowTexts(g.transform.GetChild(i).gameObject);
    }
}
