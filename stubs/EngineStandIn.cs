// Stand-in for the Unity engine's player loop, time and input. EngineStandIn is the stand-in's
// own: the start and the tests use it to step frames and to give input.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineStandIn
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public float wakeAt;
        }

        private static readonly List<Routine> routines = new List<Routine>();
        private static int frameCount;

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Advance(routine);
        }

        internal static void Stop(IEnumerator steps)
        {
            routines.RemoveAll(r => r.steps == steps);
        }

        private static void Advance(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            var wait = routine.steps.Current as WaitForSeconds;
            routine.frame = frameCount;
            routine.wakeAt = Time.time + (wait == null ? 0 : wait.seconds);
        }

        /// <summary>
        /// One frame: Start where it has not run, Update, then the coroutines that are due.
        /// The frame's input is cleared afterwards.
        /// </summary>
        public static void Step(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && b.gameObject.activeInHierarchy))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (Button button in Input.clicks.Where(b => b.gameObject.activeInHierarchy)) button.onClick.Invoke();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && b.gameObject.activeInHierarchy))
            {
                behaviour.Call("Update");
            }
            foreach (Routine routine in routines.ToList())
            {
                if (!routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
                else if (routines.Contains(routine) && routine.frame < frameCount && Time.time >= routine.wakeAt) Advance(routine);
            }
            Input.keys.Clear();
            Input.touches.Clear();
            Input.clicks.Clear();
        }

        public static void PressKey(KeyCode key)
        {
            Input.keys.Add(key);
        }

        /// <summary>
        /// The button is clicked in the coming frame, once Start has run, as the UI's events are.
        /// </summary>
        public static void Click(Button button)
        {
            Input.clicks.Add(button);
        }

        public static void Touch(TouchPhase phase, Vector2 position)
        {
            Input.touches.Add(new Touch { phase = phase, position = position });
            Input.mousePosition = position;
        }

        /// <summary>
        /// Destroys the scene and keeps PlayerPrefs in the given file from now on.
        /// </summary>
        public static void Reset(string playerPrefsFile)
        {
            foreach (GameObject root in GameObject.all.Where(g => g.transform.parent == null).ToList()) Object.Destroy(root);
            routines.Clear();
            Time.time = 0;
            AudioListener.volume = 1;
            PlayerPrefs.Open(playerPrefsFile);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { LeftArrow, RightArrow, UpArrow, DownArrow, Escape }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly List<KeyCode> keys = new List<KeyCode>();
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly List<Button> clicks = new List<Button>();

        public static int touchCount { get { return touches.Count; } }
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        /// <summary>
        /// The mouse follows the first touch, as on a phone.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && touches.Count > 0 && touches[0].phase != TouchPhase.Ended;
        }
    }
}
