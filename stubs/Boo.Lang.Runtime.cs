// Stand-in for the Boo runtime (Boo.Lang.Runtime), which NuGet does not serve: the dynamic
// coercion, concatenation and equality that converted UnityScript calls.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static object Coerce(object value, Type to)
        {
            if (value == null || to.IsInstanceOfType(value)) return value;
            return Convert.ChangeType(value, to, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string op_Addition(object lhs, object rhs) { return string.Concat(lhs, rhs); }

        /// <summary>Numbers compare by value whatever their types; everything else with Equals.</summary>
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs == null || rhs == null) return lhs == rhs;
            if (IsNumber(lhs) && IsNumber(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
            return lhs.Equals(rhs);
        }

        static bool IsNumber(object o) { return o is int || o is long || o is float || o is double || o is short || o is byte || o is decimal; }
    }
}
