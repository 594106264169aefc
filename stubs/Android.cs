// Stand-in for the phone: the Java bridge (AndroidJavaClass/Object), Android permissions and the Social sign-in service.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // The activity's calls print what the phone would do; logout closes the app.
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("[android] " + methodName + " " + string.Join(" ", args.Select(a => a.ToString())));
            if (methodName == "logout") Engine.QuitRequested = true;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "getApplicationContext") return (T)(object)new AndroidJavaObject("android.content.Context");
            if (methodName == "getPackageName") return (T)(object)(Environment.GetEnvironmentVariable("ANDROID_PACKAGE_NAME") ?? "");
            throw new InvalidOperationException(className + "." + methodName + " is not on this phone");
        }

        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(className + "." + fieldName); }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    // The sign-in service is not rebuilt: no player is signed in, so every report fails.
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("[social] report score " + score + " to " + board);
            callback(false);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("[social] report progress " + progress + " on " + achievementID);
            callback(false);
        }
    }
}

namespace UnityEngine.Android
{
    // The permission dialog: each request prints and is granted.
    public static class Permission
    {
        public const string ExternalStorageWrite = "android.permission.WRITE_EXTERNAL_STORAGE";
        internal static readonly HashSet<string> granted = new HashSet<string>();

        public static bool HasUserAuthorizedPermission(string permission) { return granted.Contains(permission); }

        public static void RequestUserPermission(string permission)
        {
            Debug.Log("[android] permission requested: " + permission);
            granted.Add(permission);
        }
    }
}
