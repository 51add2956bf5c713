// Stand-in for Unity's Android bridge: a Java class's static fields hold the objects that the host
// registered (SetStatic), and Call reaches their methods by name and argument count.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly object target;

        internal AndroidJavaObject(object target) { this.target = target; }

        public void Call(string methodName, params object[] args) => Invoke(methodName, args);
        public T Call<T>(string methodName, params object[] args) => (T)Invoke(methodName, args);

        private object Invoke(string methodName, object[] args)
        {
            // Picks the first public method with that name and argument count, ignoring argument
            // types, where Unity resolves a Java method through JNI by its signature.
            MethodInfo method = target.GetType().GetMethods()
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length)
                ?? throw new MissingMethodException(target.GetType().Name, methodName);
            return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private static readonly Dictionary<string, object> statics = new Dictionary<string, object>();
        private readonly string className;

        public AndroidJavaClass(string className) : base(null) { this.className = className; }

        public void SetStatic(string fieldName, object value) => statics[className + "." + fieldName] = value;

        public T GetStatic<T>(string fieldName)
        {
            statics.TryGetValue(className + "." + fieldName, out object value);
            if (value is not null && typeof(T) == typeof(AndroidJavaObject) && value is not AndroidJavaObject)
                value = new AndroidJavaObject(value);
            return (T)value;
        }
    }
}
