// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, and the Java side's
// UnityPlayer.UnitySendMessage) and for the game's Android activity: there is no device here, so
// each call on the activity prints one line with its method and arguments, and answers nothing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        static readonly AndroidJavaObject activity = new AndroidJavaObject("activity");
        readonly string javaName;

        public AndroidJavaObject(string javaName)
        {
            this.javaName = javaName;
        }

        public T GetStatic<T>(string fieldName)
        {
            return fieldName == "currentActivity" ? (T)(object)activity : default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine(javaName + "." + methodName + "(" + Join(args) + ")");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return default(T);
        }

        public void Dispose()
        {
        }

        public override string ToString()
        {
            return javaName;
        }

        static string Join(IEnumerable items)
        {
            List<string> parts = new List<string>();
            foreach (object item in items)
            {
                parts.Add(item is Array ? "[" + Join((Array)item) + "]" : "" + item);
            }
            return string.Join(", ", parts);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

public static class UnityPlayer
{
    // The native side's way back to the scripts: the method is called on each script of the
    // active object of that name.
    public static void UnitySendMessage(string objectName, string methodName, string message)
    {
        UnityEngine.GameObject target = UnityEngine.GameObject.Find(objectName);
        if (target)
        {
            target.SendMessage(methodName, message);
        }
    }
}
