// Stand-in for the Boo runtime that UnityScript-converted scripts call (Boo.Lang.Runtime.
// RuntimeServices): equality with Boo's rules (null on both sides is equal, numbers compare by
// value, Unity objects by Unity's own ==) and Coerce. No NuGet package serves Boo.Lang.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs is UnityEngine.Object || rhs is UnityEngine.Object)
				return (lhs == null || lhs is UnityEngine.Object) && (rhs == null || rhs is UnityEngine.Object) && (UnityEngine.Object)lhs == (UnityEngine.Object)rhs;
			if (lhs == null || rhs == null) return lhs == null && rhs == null;
			if (lhs is IConvertible && rhs is IConvertible && !(lhs is string) && !(rhs is string))
				try { return Convert.ToDouble(lhs) == Convert.ToDouble(rhs); } catch (FormatException) { } catch (InvalidCastException) { }
			return lhs.Equals(rhs);
		}

		public static bool NotEqualityOperator(object lhs, object rhs) { return !EqualityOperator(lhs, rhs); }

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType)) return Convert.ChangeType(value, toType);
			throw new InvalidCastException("Cannot coerce " + value.GetType().Name + " to " + toType.Name);
		}
	}
}
