// Stand-in for Unity's time, input, saved preferences, random numbers and application calls. Input is
// set by the start and the tests one frame at a time; PlayerPrefs live in memory; Random has a fixed
// seed so that a run repeats.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public enum TouchPhase
    {
        Began
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        static readonly List<Touch> touches = new List<Touch>();
        static KeyCode keyDown = KeyCode.None;

        /// <summary>
        /// Touches that begin next frame at these pixel x positions, halfway up the screen.
        /// </summary>
        public static void Tap(params float[] xs)
        {
            foreach (float x in xs)
            {
                touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(x, Camera.screenHeight / 2f) });
            }
        }

        public static void Press(KeyCode key) => keyDown = key;

        internal static void Clear()
        {
            touches.Clear();
            keyDown = KeyCode.None;
        }

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButton(int button) => button == 0 && touches.Count > 0;
        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == keyDown;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        internal static void Clear() => ints.Clear();
    }

    public static class Random
    {
        const int seed = 1;
        static System.Random generator = new System.Random(seed);

        public static int Range(int min, int max) => generator.Next(min, max);
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
        internal static void Reset() => generator = new System.Random(seed);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine($"open {url}");
    }
}
