// Stand-in for the Unity engine: the Java bridge. There is no Java here: each call is a JAVA line,
// and the native side answers only through the host's UnitySendMessage.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) => this.className = className;

        public void Call(string methodName, params object[] args) => Console.WriteLine("JAVA " + className + "." + methodName + "(" + string.Join(", ", args) + ")");

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(className + "." + fieldName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
