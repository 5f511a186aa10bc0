// Stand-in for the Unity engine, written from this game's calls: the bridge to Java. A Java class
// is reached by its Java name among the stand-in Java classes of the assembly AndroidJava.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        private const BindingFlags Members = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;
        private readonly object instance;
        internal Type type;

        internal AndroidJavaObject(object instance)
        {
            this.instance = instance;
            type = instance?.GetType();
        }

        public void Call(string methodName, params object[] args) => Invoke(instance, methodName, args);
        public T Call<T>(string methodName, params object[] args) => Wrap<T>(Invoke(instance, methodName, args));

        protected object Invoke(object target, string methodName, object[] args)
        {
            for (int i = 0; i < args.Length; i++)
                if (args[i] is AndroidJavaObject o) args[i] = o.instance;
            // Finds the method by name and argument count alone, whereas Unity builds a JNI
            // signature from the arguments' types.
            MethodInfo method = type.GetMethod(methodName, Members);
            if (method == null || method.GetParameters().Length != args.Length)
                throw new AndroidJavaException("java.lang.NoSuchMethodError: no method with name='" + methodName + "' in class " + type.FullName);
            return method.Invoke(target, args);
        }

        protected T GetField<T>(string fieldName)
        {
            FieldInfo field = type.GetField(fieldName, Members);
            if (field == null) throw new AndroidJavaException("java.lang.NoSuchFieldError: no field with name='" + fieldName + "' in class " + type.FullName);
            return Wrap<T>(field.GetValue(null));
        }

        protected static T Wrap<T>(object result)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)(result == null ? null : new AndroidJavaObject(result));
            return (T)result;
        }

        /// <summary>
        /// Empty in this stub, while Unity's Dispose releases the Java reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null)
        {
            type = Type.GetType(className + ", AndroidJava");
            if (type == null) throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        public T GetStatic<T>(string fieldName) => GetField<T>(fieldName);
        public T CallStatic<T>(string methodName, params object[] args) => Wrap<T>(Invoke(null, methodName, args));
    }
}
