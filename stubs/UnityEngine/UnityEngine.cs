// A stand-in for the Unity engine, not Unity itself: only the members that the game's scripts call,
// and the engine's own part that they rely on (the scenes in the build, the frame step). It draws
// nothing and plays no sound: a sound is the clip's name written to the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static T FindObjectOfType<T>() where T : Object
        {
            // Only the game object's own active flag is checked here, and a behaviour has no
            // enabled flag to test.
            return Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }

        public static bool operator ==(Object a, Object b)
        {
            return (object)a == b || Gone(a) && Gone(b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        static bool Gone(Object o)
        {
            return (object)o == null || o.destroyed;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            // Only the flag changes here, whereas Unity also sends OnEnable or OnDisable to the
            // object's behaviours.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is sent here, whereas Unity sends them at once on an active
            // object; this stub sends them only to behaviours made during a scene load.
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal readonly List<(IEnumerator routine, long due)> routines = new List<(IEnumerator, long)>();
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((routine, Engine.time + ((routine.Current as WaitForSeconds)?.milliseconds ?? 0)));
            }
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Engine.Method(this, methodName).Invoke(this, null));
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }

        internal void Resume()
        {
            foreach (var entry in routines.ToArray())
            {
                if (entry.due <= Engine.time && routines.Remove(entry))
                {
                    Engine.Send(() => StartCoroutine(entry.routine));
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly long milliseconds;

        public WaitForSeconds(float seconds)
        {
            milliseconds = (long)(seconds * 1000);
        }
    }

    // The engine's own part: the scenes in the build, each laid out by a method, and the frame step.
    public static class Engine
    {
        public static Action[] scenes;
        internal static long time;
        internal static int active = -1, pending = -1;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        public static void Run(float seconds)
        {
            for (long end = time + (long)(seconds * 1000); time < end;)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            time += 20;
            if (pending >= 0)
            {
                foreach (var behaviour in behaviours)
                {
                    // Only OnDisable is sent before the objects go, whereas Unity also sends
                    // OnDestroy.
                    Send(behaviour, "OnDisable");
                    behaviour.routines.Clear();
                }
                foreach (var gameObject in objects)
                {
                    gameObject.destroyed = true;
                    gameObject.components.ForEach(c => c.destroyed = true);
                }
                objects.Clear();
                behaviours.Clear();
                active = pending;
                pending = -1;
                scenes[active]();
                foreach (var behaviour in behaviours.ToArray())
                {
                    Send(behaviour, "Awake");
                    Send(behaviour, "OnEnable");
                }
            }
            // Start, and Update below, go to every behaviour, even on an inactive game object,
            // unlike Unity, which skips inactive objects.
            foreach (var behaviour in behaviours.ToArray())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            // Coroutines resume before Update here, whereas Unity resumes WaitForSeconds and null
            // yields after Update.
            foreach (var behaviour in behaviours.ToArray())
            {
                behaviour.Resume();
            }
            foreach (var behaviour in behaviours.ToArray())
            {
                Send(behaviour, "Update");
                Send(behaviour, "OnGUI");
            }
        }

        internal static MethodInfo Method(MonoBehaviour behaviour, string name)
        {
            return behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        internal static void Send(MonoBehaviour behaviour, string message)
        {
            var method = Method(behaviour, message);
            if (method != null)
            {
                Send(() => method.Invoke(behaviour, null));
            }
        }

        // As Unity's player does, an exception in a message or a coroutine is logged and the frame goes on.
        internal static void Send(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                Console.WriteLine((e as TargetInvocationException)?.InnerException ?? e);
            }
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            if (destroyed)
            {
                // Unity throws MissingReferenceException for a destroyed component rather than
                // this exception type.
                throw new InvalidOperationException("The AudioSource has been destroyed.");
            }
            Console.WriteLine(clip.name);
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }
}
