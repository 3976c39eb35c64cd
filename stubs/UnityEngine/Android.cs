// Stand-in for Unity's bridge to Java on Android (AndroidJavaObject, AndroidJavaClass): a small model of the
// Intent, Uri and activity that MainUIControler uses. The activity prints the intent it is asked to start.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;
        readonly object[] args;
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        /// <summary>A setter such as Intent.setAction keeps the value and returns the object.</summary>
        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            properties[methodName.Substring(3).ToLowerInvariant()] = args[0];
            return (ReturnType)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            var intent = (AndroidJavaObject)args[0];
            if (className == "com.unity3d.player.UnityPlayerActivity" && methodName == "startActivity")
                Console.WriteLine($"startActivity action={intent.properties["action"]} data={intent.properties["data"]} package={intent.properties["package"]}");
        }

        /// <summary>A Uri reads as the string it was parsed from.</summary>
        public override string ToString() => args.Length > 0 ? args[0].ToString() : className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public FieldType GetStatic<FieldType>(string fieldName) => (FieldType)(fieldName == "ACTION_VIEW"
            ? "android.intent.action.VIEW"
            : (object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity"));

        /// <summary>Uri.parse.</summary>
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) =>
            (ReturnType)(object)new AndroidJavaObject("android.net.Uri", args);
    }
}
