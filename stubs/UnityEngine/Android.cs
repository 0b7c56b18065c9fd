// Stand-in for UnityEngine's Android bridge (AndroidJavaClass / AndroidJavaObject): a Java class
// name is looked up by its last part among the stand-in plug-in classes in stubs/Android, which
// are made and called by reflection, as the bridge does with the Java ones.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Makes and calls the AndroidPlugins classes by reflection, finding each by the last part of
	/// the Java class name.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		internal object target;
		internal Type type;

		internal AndroidJavaObject(object target) { this.target = target; type = target.GetType(); }
		protected AndroidJavaObject(Type type) { this.type = type; }
		public AndroidJavaObject(string className, params object[] args)
		{
			type = Find(className);
			target = Activator.CreateInstance(type, args.Select(Unwrap).ToArray());
		}

		internal static Type Find(string className)
		{
			string simple = className.Substring(className.LastIndexOf('.') + 1);
			Type t = typeof(AndroidJavaObject).Assembly.GetTypes().FirstOrDefault(x => x.Namespace == "AndroidPlugins" && x.Name == simple);
			if (t == null) throw new Exception("AndroidJavaException: java.lang.ClassNotFoundException: " + className);
			return t;
		}
		static object Unwrap(object a) { return a is AndroidJavaObject ? ((AndroidJavaObject)a).target : a; }

		public void Call(string method, params object[] args) { Invoke(method, args); }
		public T Call<T>(string method, params object[] args) { return Wrap<T>(Invoke(method, args)); }
		public T GetStatic<T>(string field)
		{
			MemberInfo m = type.GetMember(field, BindingFlags.Public | BindingFlags.Static).First();
			return Wrap<T>(m is FieldInfo ? ((FieldInfo)m).GetValue(null) : ((PropertyInfo)m).GetValue(null));
		}
		object Invoke(string method, object[] args)
		{
			return type.GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Invoke(target, args.Select(Unwrap).ToArray());
		}
		static T Wrap<T>(object v)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return v == null ? default(T) : (T)(object)new AndroidJavaObject(v);
			return (T)v;
		}
		/// <summary>
		/// Releases nothing in this stub, unlike Unity, which frees the Java reference.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(Find(className)) { }
	}
}
