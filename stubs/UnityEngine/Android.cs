// Stand-in for the Unity engine's Android bridge (UnityEngine.AndroidJavaObject/Class/Proxy): there is no Java
// here, so calls do nothing and return default values (a blank AndroidJavaObject where one is asked for). A
// static string field reads as its class and field name; an object keeps the calls made on it, and
// startActivity prints the intent it is given with those calls (a share shows its extras).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>A Java object: calls do nothing.</summary>
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>The Java class name given at creation.</summary>
        internal readonly string className;

        /// <summary>The calls made on this object, as "method(args)".</summary>
        private readonly List<string> calls = new List<string>();

        /// <summary>Stands for a new Java object of that class.</summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        private static T Blank<T>()
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject("java.lang.Object");
            }
            return default(T);
        }

        /// <summary>Calls a void Java method: nothing happens; startActivity prints the intent.</summary>
        public void Call(string methodName, params object[] args)
        {
            if (methodName == "startActivity" && args.Length > 0 && args[0] is AndroidJavaObject intent)
            {
                Debug.Log("Android: startActivity " + intent.className + " " + string.Join(" ", intent.calls));
            }
        }

        /// <summary>Calls a Java method: returns the default (a blank object for AndroidJavaObject).</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            return Blank<T>();
        }

        /// <summary>Reads a static Java field: the default (a blank object for AndroidJavaObject, "Class.FIELD" for a string).</summary>
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(string))
            {
                return (T)(object)(className + "." + fieldName);
            }
            return Blank<T>();
        }

        /// <summary>Releases the Java reference: nothing to release.</summary>
        public void Dispose()
        {
        }
    }

    /// <summary>A Java class, for static calls and fields.</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>Stands for the Java class of that name.</summary>
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    /// <summary>
    /// A C# object implementing a Java interface, for callbacks from Java. Invoke calls the C# method of
    /// that name (what Java would do).
    /// </summary>
    public class AndroidJavaProxy
    {
        /// <summary>The Java interface implemented.</summary>
        public readonly AndroidJavaClass javaInterface;

        /// <summary>Implements the Java interface of that name.</summary>
        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = new AndroidJavaClass(javaInterface);
        }

        /// <summary>
        /// Calls the public method of that name and argument count, as a call from Java would. An
        /// exception in the callback is logged and stays on the Java side, not in the code that made
        /// the SDK call.
        /// </summary>
        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            args = args ?? new object[0];
            foreach (MethodInfo method in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                if (method.Name == methodName && method.GetParameters().Length == args.Length)
                {
                    try
                    {
                        return method.Invoke(this, args) as AndroidJavaObject;
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException);
                        return null;
                    }
                }
            }
            Debug.LogError("No such proxy method: " + GetType().Name + "." + methodName);
            return null;
        }
    }
}
