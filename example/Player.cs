using System;
using System.Globalization;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

namespace ixtador.brasatra.example
{
    /// <summary>
    /// What the player's devices and the camera rig deliver, one input line at a time.
    /// </summary>
    public static class Player
    {
        public const float FrameTime = 0.02f;

        /// <summary>
        /// Starts a new session with the game's scenes and loads one.
        /// </summary>
        public static void Begin(string scene)
        {
            Host.Reset();
            Scenes.Register();
            SceneManager.LoadScene(scene);
            Host.Frame(FrameTime);
        }

        /// <summary>
        /// The first element of that type and name in the scene's UI documents.
        /// </summary>
        public static T Ui<T>(string name) where T : VisualElement
        {
            return Host.Objects.SelectMany(o => o.GetComponents<UIDocument>()).Select(d => d.rootVisualElement.Q<T>(name)).FirstOrDefault(e => e != null);
        }

        /// <summary>
        /// The live virtual camera: the one with the highest priority.
        /// </summary>
        public static CinemachineVirtualCamera LiveCamera()
        {
            return Host.Objects.SelectMany(o => o.GetComponents<CinemachineVirtualCamera>()).OrderByDescending(c => c.Priority).FirstOrDefault();
        }

        /// <summary>
        /// Carries out one line and runs the frames it takes; false for a line it does not know.
        /// <c>press KEY</c>, <c>click BUTTON</c>, <c>look OBJECT</c>, <c>goto OBJECT</c>, <c>wait SECONDS</c>.
        /// </summary>
        public static bool Do(string line)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length != 2)
                return false;
            string what = words[1];
            var target = GameObject.Find(what);
            switch (words[0])
            {
                case "press":
                    InputDevice device = Keyboard.current.Has(what) ? Keyboard.current : Mouse.current.Has(what) ? Mouse.current : null;
                    if (device == null)
                        return false;
                    device.Press(what);
                    device.Release(what);
                    break;
                case "click":
                    var button = Ui<Button>(what);
                    if (button == null || !button.Click())
                        return false;
                    break;
                case "look" when target && Camera.main:
                    Camera.main.transform.LookAt(target.transform);
                    break;
                case "goto" when target && Camera.main:
                    GameObject.Find("Player").transform.position = Camera.main.transform.position = target.transform.position;
                    break;
                case "wait" when float.TryParse(what, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0:
                    for (int frame = (int)MathF.Round(seconds / FrameTime); frame > 1; frame--)
                        Host.Frame(FrameTime);
                    break;
                default:
                    return false;
            }
            Host.Frame(FrameTime);
            return true;
        }
    }
}
