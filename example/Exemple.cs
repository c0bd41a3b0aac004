// The program's start, doing the host's part on the stand-ins: it loads the scene `menu` (or the one
// named by its argument) and plays it from commands read on standard input, one a line:
// wait S, tap left, tap right, click NAME, key K. After each it prints what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives a scene frame by frame from text commands and prints the visible state after each one.
/// </summary>
public static class Exemple
{
    /// <summary>
    /// Each command advances time in whole frames of this length.
    /// </summary>
    const float frame = 1 / 60f;
    /// <summary>
    /// Names that Mostra reports. Instantiated clones carry the "(Clone)" suffix that Instantiate
    /// adds.
    /// </summary>
    static readonly string[] vistos = { "upLevel", "maxLevel", "esquerra", "dret", "mesU(Clone)", "boom(Clone)",
        "explosioOcell(Clone)", "explosion1", "explosion2", "wall1", "wall2" };

    public static int Main(string[] args)
    {
        // So that wait arguments parse with a '.' decimal point and the printed times format the
        // same way on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Escenes.Registra();
        // A fixed seed makes every run with the same input repeat the same random choices.
        UnityEngine.Random.InitState(2);
        try
        {
            Host.Load(args.Length > 0 ? args[0] : "menu");
        }
        catch (KeyNotFoundException)
        {
            // Reaching this means an argument was given, because "menu", the default, is always
            // registered by Registra.
            Console.WriteLine("error: there is no scene " + args[0]);
            return 1;
        }
        Console.WriteLine(Estat());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Ordre(line);
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException)
            {
                // A bad command or an unparsable number prints an error, and the state below is
                // still printed before the next line is read.
                Console.WriteLine("error: " + e.Message);
            }
            Console.WriteLine(Estat());
        }
        return 0;
    }

    public static void Ordre(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Anything other than exactly two words leaves ordre empty, and the line falls through to
        // "unknown command".
        string ordre = words.Length == 2 ? words[0] : "", nom = words.Length == 2 ? words[1] : "";
        if (ordre == "wait")
        {
            string abans = Host.scene + ", showing: " + Mostra();
            // Frame count is S divided by the frame length, rounded: "wait 2" gives 120 frames,
            // "wait 0.01" gives round(0.6) = 1, and a negative S gives none.
            for (int i = 1; i <= Math.Round(float.Parse(nom) / frame); i++)
            {
                Host.Frame(frame);
                // Assigns the new description while comparing it with the old one. A line is
                // printed only when the scene or the set of shown objects changes, timed at i
                // frames.
                if (abans != (abans = Host.scene + ", showing: " + Mostra()))
                    Console.WriteLine("  at " + (i * frame).ToString("f2") + " s: " + abans);
            }
        }
        else if (ordre == "tap" && (nom == "left" || nom == "right"))
            Host.Frame(frame, new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(Screen.width * (nom == "left" ? 0.25f : 0.75f), 100) } });
        else if (ordre == "click")
        {
            // Takes the first active object of that name that has a Button. The frame after the
            // click lets a scene change it asked for take effect.
            Button boto = Host.objects.Where(g => g.name == nom && g.activeInHierarchy).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
            (boto ?? throw new ArgumentException("there is no button " + nom + " in " + Host.scene)).onClick.Invoke();
            Host.Frame(frame);
        }
        else if (ordre == "key" && Enum.TryParse(nom, out KeyCode key) && Enum.IsDefined(key))
            Host.Frame(frame, null, key);
        else
            throw new ArgumentException("unknown command: " + line);
    }

    /// <summary>
    /// Buttons are left out, an object with a disabled Image is left out, and several clones with
    /// one name are listed once.
    /// </summary>
    static string Mostra() => string.Join(", ", Host.objects
        .Where(g => vistos.Contains(g.name) && g.activeInHierarchy && g.GetComponent<Button>() == null && (g.GetComponent<Image>()?.enabled ?? true))
        .Select(g => g.name).Distinct());

    /// <summary>
    /// Prints the scene name, then every active Text with its content, then the player's position,
    /// then what is shown.
    /// </summary>
    static string Estat()
    {
        IEnumerable<string> lines = Host.objects.Where(g => g.activeInHierarchy && g.GetComponent<Text>() != null)
            .Select(g => "  " + g.name + ": " + g.GetComponent<Text>().text)
            .Concat(Host.objects.Where(g => g.name == "jugador").Select(g => "  car at " + g.transform.position));
        return string.Join("\n", lines.Prepend("[" + Host.scene + "]").Append("  showing: " + Mostra()));
    }
}
