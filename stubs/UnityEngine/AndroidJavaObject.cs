// Stand-in for UnityEngine.AndroidJavaObject (Unity engine): no Java here; calls are logged and return a stand-in or default.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's class, which calls into Java, this stub only logs calls and returns defaults
    /// or unbacked objects.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        public AndroidJavaObject(string className) { this.className = className; Log("new", null); }
        AndroidJavaObject(string className, bool standIn) { this.className = className; }
        void Log(string what, object[] args)
        {
            UnityEngine.Debug.Log("AndroidJava " + className + "." + what + "(" + string.Join(", ", args ?? new object[0]) + ")");
        }
        static T Result<T>(string name) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name, true) : default(T); }
        public T GetStatic<T>(string fieldName) { Log(fieldName, null); return Result<T>(fieldName); }
        public void Call(string methodName, params object[] args) { Log(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { Log(methodName, args); return Result<T>(methodName); }
        public void CallStatic(string methodName, params object[] args) { Log(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { Log(methodName, args); return Result<T>(methodName); }
        public void Dispose() { }
        public override string ToString() { return className; }
    }
}
