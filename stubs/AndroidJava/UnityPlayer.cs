// Stand-in for the Java class com.unity3d.player.UnityPlayer of a Unity Android player: the
// activity, and messages from Java to a game object, delivered on the next frame as Unity does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static readonly object currentActivity = new object();

        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            JavaThread.Current.Post(0f, () =>
            {
                GameObject receiver = GameObject.Find(objectName);
                if (receiver != null) receiver.SendMessage(methodName, message);
                else Debug.Log("UnitySendMessage: no game object " + objectName);
            });
        }
    }

    // runs the Java side's work on later frames; one lives as long as the player does
    internal class JavaThread : MonoBehaviour
    {
        private static JavaThread current;
        private readonly List<(float due, float posted, Action work)> queue = new List<(float, float, Action)>();

        internal static JavaThread Current
        {
            get
            {
                if (!current)
                {
                    var obj = new GameObject("JavaThread");
                    DontDestroyOnLoad(obj);
                    current = obj.AddComponent<JavaThread>();
                }
                return current;
            }
        }

        // work runs on a later frame, once delay seconds of game time have passed
        internal void Post(float delay, Action work) => queue.Add((Time.time + delay, Time.time, work));

        void Update()
        {
            foreach (var item in queue.ToArray())
            {
                if (Time.time <= item.posted || Time.time < item.due - 0.0001f) continue;
                queue.Remove(item);
                item.work();
            }
        }
    }
}
