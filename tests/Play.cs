using ixtador.brasatra.example;
using TMPro;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

// The engine stand-in is one process-wide player, so tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ixtador.brasatra.tests
{
    /// <summary>
    /// Loads the game's scenes in a new session and plays input lines, as example/ does.
    /// </summary>
    public static class Play
    {
        public static void Load(string scene, params string[] lines)
        {
            Player.Begin(scene);
            Lines(lines);
        }

        public static void Lines(params string[] lines)
        {
            foreach (var line in lines)
                Assert.True(Player.Do(line), line);
        }

        public static bool Shown(string name) => Player.Ui<VisualElement>(name).IsVisible();
        public static string Text(string name) => Player.Ui<TextElement>(name).text;
        public static string Looks(string name) => GameObject.Find(name).GetComponent<Renderer>().material.name;
        public static TextMeshPro Text3D(string name) => GameObject.Find(name).GetComponent<TextMeshPro>();
        public static bool Plays(string name) => GameObject.Find(name).GetComponent<AudioSource>().isPlaying;
        public static Vector3 At(string name) => GameObject.Find(name).transform.position;
    }
}
