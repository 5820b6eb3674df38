/*
 * Drives the game as a text session: once the title scene is loaded it takes a snapshot of what is
 * visible as name-to-text pairs, then runs each input line through Player.Do and prints only the
 * pairs that changed since the last snapshot. Screen builds a snapshot, ReadUi walks the UI trees
 * for it, and Print compares two snapshots. The session ends at the end of input, on quit, or once
 * Host.Running turns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UIElements;

namespace ixtador.brasatra.example
{
    /// <summary>
    /// Does the engine's part: loads the title scene, then takes one input line at a time from
    /// standard input and prints what a player would see and hear change.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Player.Begin("TitleScreen");
            // Player.Begin has already run one frame, and that frame loads the scene, so this
            // first snapshot holds the scene's objects.
            var seen = Screen();
            // Against an empty dictionary every entry is printed except positions, because Print
            // shows a position only for a key it has seen before.
            Print(new Dictionary<string, string>(), seen);
            string line;
            // Running is checked before the next read, so a quit raised by the last line ends the
            // loop without waiting for more input.
            while (Host.Running && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim().Length == 0)
                    continue;
                Console.WriteLine("> " + line.Trim());
                if (!Player.Do(line))
                {
                    Console.WriteLine("  bad line, skipped: say press KEY, click BUTTON, look OBJECT, goto OBJECT, wait SECONDS or quit");
                    continue;
                }
                var now = Screen();
                Print(seen, now);
                seen = now;
            }
            Console.WriteLine(Host.Running ? "bye" : "the game quit");
        }

        private static void Print(Dictionary<string, string> before, Dictionary<string, string> now)
        {
            bool sameScene = before.GetValueOrDefault("scene") == now["scene"];
            // A changed entry is printed unless it is a position key seen for the first time, so a
            // new object shows its looks but not where it is, while later moves are printed.
            foreach (var (key, value) in now.Where(e => before.GetValueOrDefault(e.Key) != e.Value))
                if (!key.EndsWith(" at") || before.ContainsKey(key))
                    Console.WriteLine($"  {key}: {value}");
            // A vanished position counts as gone only within one scene, so a scene change drops
            // the old objects silently; key[..^3] trims the trailing " at".
            foreach (var key in before.Keys.Where(k => sameScene && k.EndsWith(" at") && !now.ContainsKey(k)))
                Console.WriteLine($"  {key[..^3]}: gone");
        }

        /// <summary>
        /// The scene, the UI, 3D texts, materials, the live virtual camera, the clips playing and
        /// where each object is.
        /// </summary>
        private static Dictionary<string, string> Screen()
        {
            var seen = new Dictionary<string, string> { ["scene"] = Host.ActiveScene, ["cursor"] = Cursor.lockState.ToString() };
            var live = Player.LiveCamera();
            if (live)
                seen["live camera"] = live.name;
            foreach (var o in Host.Objects)
            {
                // Keys are built from object names, so a later object with the same name
                // overwrites an earlier one's entries.
                seen[o.name + " at"] = o.transform.position.ToString();
                foreach (var renderer in o.GetComponents<Renderer>())
                    seen[o.name + " looks"] = renderer.material?.name;
                foreach (var text in o.GetComponents<TextMeshPro>())
                    seen[o.name + " shows"] = $"\"{text.text}\" in {Colour(text.color)}";
                foreach (var audio in o.GetComponents<AudioSource>())
                    seen[o.name + " plays"] = audio.isPlaying ? audio.clip.name : "nothing";
                foreach (var document in o.GetComponents<UIDocument>())
                    ReadUi(document.rootVisualElement, true, seen);
            }
            return seen;
        }

        private static void ReadUi(VisualElement element, bool shown, Dictionary<string, string> seen)
        {
            // Once an ancestor has display None, every descendant is reported hidden too.
            shown &= element.style.display.value != DisplayStyle.None;
            if (element.name != null)
                seen["ui " + element.name] = !shown ? "hidden" : element is TextElement t ? $"\"{t.text}\"" : "shown";
            foreach (var child in element.Children())
                ReadUi(child, shown, seen);
        }

        private static string Colour(Color c)
        {
            return c.Equals(Color.white) ? "white" : c.Equals(Color.cyan) ? "cyan" : c.ToString();
        }
    }
}
