// Stands in for the Unity engine's player: loads FirstScene, runs the frames and turns typed lines
// into what a player does on screen.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
    /// <summary>
    /// dotnet run --project stubs/Player [host:port]; the server also comes from env IPET_SERVER,
    /// default 127.0.0.1:5055. One command a line on standard input (README); end of input quits.
    /// </summary>
    public static class Program
    {
        /// <summary>Game time of one frame: 30 frames a second.</summary>
        public const float FrameTime = 1f / 30;

        public static void Main(string[] args)
        {
            Start(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("IPET_SERVER") ?? "127.0.0.1:5055");
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string read;
                while ((read = Console.ReadLine()) != null)
                {
                    lines.Add(read);
                }
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();
            string line;
            while (!lines.IsCompleted)
            {
                if (lines.TryTake(out line) && !Run(line))
                {
                    break;
                }
                Frames(1);
            }
            Host.Quit();
        }

        /// <summary>Hooks the scene table and assets into the engine and loads FirstScene.</summary>
        public static void Start(string serverAddress)
        {
            Scenes.ServerAddress = serverAddress;
            Host.LoadScene = Scenes.Load;
            Host.LoadAsset = Assets.Load;
            Application.LoadLevel("FirstScene");
            Frames(1);
        }

        /// <summary>Runs count frames at real-time pace, as the network's waits and retries expect.</summary>
        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Host.Frame(FrameTime);
                Thread.Sleep((int)(FrameTime * 1000));
            }
        }

        /// <summary>Runs one typed command; false for quit.</summary>
        public static bool Run(string line)
        {
            var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return true;
            }
            Console.WriteLine("> " + line.Trim());
            try
            {
                switch (words[0])
                {
                    case "tap": Tap(words[1]); break;
                    case "call": GameObject.Find(words[1]).SendMessage(words[2]); break;
                    case "type": Type(words[1], words.Length > 2 ? words[2] : string.Empty); break;
                    case "drag": GameObject.Find(words[1]).GetComponent<AutoSpriteControlBase>().DragDropOnto(Target(words[2])); break;
                    case "hold": Hold(GameObject.Find(words[1]), float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture)); break;
                    case "swipe": FingerGestures.RaiseSwipe(Vector2.zero, words[1] == "left" ? FingerGestures.SwipeDirection.Left : FingerGestures.SwipeDirection.Right, 1f); break;
                    case "escape": Host.PressKey(KeyCode.Escape); break;
                    case "wait": Frames(int.Parse(words[1])); break;
                    case "quit": return false;
                    default: Console.WriteLine("[player] unknown command " + words[0]); break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("[player] " + line.Trim() + ": " + e.Message);
            }
            return true;
        }

        /// <summary>
        /// Taps the control on the named object, or a finger tap on the named object, else invokes
        /// the named button handler on the first scene script that has it.
        /// </summary>
        public static void Tap(string name)
        {
            var go = GameObject.Find(name);
            var control = go == null ? null : go.GetComponent<AutoSpriteControlBase>();
            if (control != null)
            {
                control.Tap();
                return;
            }
            if (go != null)
            {
                Host.PointerTarget = go.transform;
                FingerGestures.RaiseTap(Vector2.zero, 1);
                return;
            }
            foreach (MonoBehaviour script in Object.FindObjectsOfType(typeof(MonoBehaviour)))
            {
                for (var t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    if (t.GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null) != null)
                    {
                        script.Invoke(name, 0f);
                        return;
                    }
                }
            }
            Console.WriteLine("[player] nothing to tap: " + name);
        }

        /// <summary>
        /// The drop target: "pet" is the player's pet, else the named object, or one still hidden
        /// that the drag shows.
        /// </summary>
        public static GameObject Target(string name)
        {
            var go = name == "pet" ? Game.MyPet.PetView.gameObject : GameObject.Find(name);
            if (go != null)
            {
                return go;
            }
            foreach (Transform active in Object.FindObjectsOfType(typeof(Transform)))
            {
                foreach (Transform t in active.GetComponentsInChildren(typeof(Transform), true))
                {
                    if (t.name == name)
                    {
                        return t.gameObject;
                    }
                }
            }
            return null;
        }

        /// <summary>Presses the object, holds it the given seconds and lets go.</summary>
        public static void Hold(GameObject go, float seconds)
        {
            go.SendMessage("OnInput", new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS });
            Frames((int)Math.Ceiling(seconds / FrameTime));
            go.SendMessage("OnInput", new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP });
        }

        /// <summary>Types text into the named text field, or into the open keyboard.</summary>
        public static void Type(string field, string text)
        {
            if (field == "keyboard")
            {
                Host.Keyboard.text = text;
                Host.Keyboard.done = true;
                return;
            }
            GameObject.Find(field).GetComponent<SpriteText>().Text = text;
        }
    }
}
