// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass: only reached on Android, which this player never is; every member throws.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public T Call<T>(string methodName, params object[] args) { throw new NotSupportedException("AndroidJavaObject.Call: not on Android"); }

        public T CallStatic<T>(string methodName, params object[] args) { throw new NotSupportedException("AndroidJavaObject.CallStatic: not on Android"); }

        public void Dispose() { throw new NotSupportedException("AndroidJavaObject.Dispose: not on Android"); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { throw new NotSupportedException("AndroidJavaClass: not on Android"); }
    }
}
