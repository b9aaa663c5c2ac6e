/*
 * Helpers shared by the library. One table gives the sign, arity, position and precedence of every
 * operator type; a higher precedence binds tighter. Type compatibility is assignability. The
 * explicit-operator lookup finds an operand type's own operator methods, such as op_Addition.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Analytics
{
	/// <summary>
	/// Library utilities.
	/// </summary>
	public static class Utilities
	{
		#region Operator table
		private class OperatorInfo
		{
			public string Sign;
			public OperatorArity Arity;
			public OperatorPosition Position;
			public int Precedence;
			public string MethodName;

			public OperatorInfo(string sign, OperatorArity arity, OperatorPosition position, int precedence, string methodName)
			{
				Sign = sign;
				Arity = arity;
				Position = position;
				Precedence = precedence;
				MethodName = methodName;
			}
		}

		private static OperatorInfo Binary(string sign, int precedence, string methodName = null)
		{
			return new OperatorInfo(sign, OperatorArity.Binary, OperatorPosition.Infix, precedence, methodName);
		}

		private static OperatorInfo Unary(string sign, OperatorPosition position, int precedence, string methodName = null)
		{
			return new OperatorInfo(sign, OperatorArity.Unary, position, precedence, methodName);
		}

		/// <summary>
		/// Indexed by the OperatorType value, in the order of its declaration.
		/// </summary>
		private static readonly OperatorInfo[] operators = new OperatorInfo[]
		{
			new OperatorInfo(String.Empty, OperatorArity.Nullary, OperatorPosition.Unknown, 0, null),
			// And, Or
			Binary("&&", 3), Binary("||", 2),
			// Identically, Approximately, Notequal, Greater, Less, Greaterorequal, Lessorequal
			Binary("==", 4, "op_Equality"), Binary("~=", 4), Binary("!=", 4, "op_Inequality"),
			Binary(">", 4, "op_GreaterThan"), Binary("<", 4, "op_LessThan"),
			Binary(">=", 4, "op_GreaterThanOrEqual"), Binary("<=", 4, "op_LessThanOrEqual"),
			// Add, Subtract, Multiply, Divide, Dot, Power
			Binary("+", 5, "op_Addition"), Binary("-", 5, "op_Subtraction"),
			Binary("*", 7, "op_Multiply"), Binary("/", 7, "op_Division"), Binary(".", 7), Binary("^", 8),
			// Leftarrow, Rightarrow, Uparrow, Downarrow, Leftrightarrow, Updownarrow
			Binary("←", 1), Binary("→", 1), Binary("↑", 1), Binary("↓", 1), Binary("↔", 1), Binary("↕", 1),
			// Not, Question, Number, Minus, Tilde, SquareRoot
			Unary("!", OperatorPosition.Prefix, 6), Unary("?", OperatorPosition.Prefix, 6),
			Unary("#", OperatorPosition.Prefix, 6), Unary("-", OperatorPosition.Prefix, 6, "op_UnaryNegation"),
			Unary("~", OperatorPosition.Prefix, 6), Unary("√", OperatorPosition.Prefix, 6),
			// Derivative, Integral, Delta, Sum, Product
			Unary("∂", OperatorPosition.Prefix, 6), Unary("∫", OperatorPosition.Prefix, 6),
			Unary("Δ", OperatorPosition.Prefix, 6), Unary("∑", OperatorPosition.Prefix, 6),
			Unary("∏", OperatorPosition.Prefix, 6),
			// Factorial, Apostrophe, Absolute
			Unary("!", OperatorPosition.Postfix, 9), Unary("'", OperatorPosition.Postfix, 9),
			Unary("|", OperatorPosition.Outfix, 10),
		};

		public static int OperatorCount()
		{
			return operators.Length - 1;
		}

		public static OperatorArity GetOperatorArity(OperatorType t)
		{
			return operators[(int)t].Arity;
		}

		public static OperatorPosition GetOperatorPosition(OperatorType t)
		{
			return operators[(int)t].Position;
		}

		public static int GetOperatorPrecedence(OperatorType t)
		{
			return operators[(int)t].Precedence;
		}

		public static string GetOperatorSign(this OperatorType t)
		{
			return operators[(int)t].Sign;
		}

		/// <summary>
		/// The operator type written with the sign at the position; Unknown when there is none.
		/// </summary>
		internal static OperatorType FindOperatorType(string sign, OperatorPosition position)
		{
			for (int i = 1; i < operators.Length; i++)
			{
				if (operators[i].Sign == sign && operators[i].Position == position)
				{
					return (OperatorType)i;
				}
			}
			return OperatorType.Unknown;
		}

		/// <summary>
		/// Every sign written at the position, longest first so that a sign is never taken for
		/// the start of a longer one.
		/// </summary>
		internal static List<string> GetSigns(OperatorPosition position)
		{
			List<string> signs = new List<string>();
			for (int i = 1; i < operators.Length; i++)
			{
				if (operators[i].Position == position) signs.Add(operators[i].Sign);
			}
			signs.Sort((a, b) => b.Length.CompareTo(a.Length));
			return signs;
		}

		private static MethodInfo FindOperatorMethod(Type owner, string name, Type[] operands)
		{
			if (owner == null || name == null) return null;
			MethodInfo m = owner.GetMethod(name, BindingFlags.Public | BindingFlags.Static, null, operands, null);
			if (m != null && !m.IsSpecialName) m = null;
			return m;
		}

		/// <summary>
		/// The operand type's own operator method for the unary operator type, or null.
		/// </summary>
		public static MethodInfo GetExplicitUnaryOperator(OperatorType t, Type operand)
		{
			return FindOperatorMethod(operand, operators[(int)t].MethodName, new Type[] { operand });
		}

		/// <summary>
		/// The first or second operand type's own operator method for the binary operator type,
		/// or null.
		/// </summary>
		public static MethodInfo GetExplicitBinaryOperator(OperatorType t, Type operand1, Type operand2)
		{
			string name = operators[(int)t].MethodName;
			Type[] operands = new Type[] { operand1, operand2 };
			return FindOperatorMethod(operand1, name, operands) ?? FindOperatorMethod(operand2, name, operands);
		}
		#endregion

		#region Types
		public static int SafeArrayLength(Array a)
		{
			return a == null ? 0 : a.Length;
		}

		/// <summary>
		/// True when a value of the actual type can be used where the required type is asked for.
		/// </summary>
		public static bool TypeCompatible(Type required, Type actual)
		{
			if (required == null || actual == null) return required == actual;
			return required.IsAssignableFrom(actual);
		}

		public static bool TypesCompatible(Type[] required, Type[] actual)
		{
			Type expected, got;
			return TypesCompatible(required, actual, out expected, out got);
		}

		/// <summary>
		/// Compares position by position; on the first incompatible pair, expected is the
		/// required type and got the actual one.
		/// </summary>
		public static bool TypesCompatible(Type[] required, Type[] actual, out Type expected, out Type got)
		{
			expected = null;
			got = null;
			int n = SafeArrayLength(required);
			if (n != SafeArrayLength(actual)) return false;
			for (int i = 0; i < n; i++)
			{
				if (!TypeCompatible(required[i], actual[i]))
				{
					expected = required[i];
					got = actual[i];
					return false;
				}
			}
			return true;
		}

		public static bool TypesEqual(Type[] a, Type[] b)
		{
			int n = SafeArrayLength(a);
			if (n != SafeArrayLength(b)) return false;
			for (int i = 0; i < n; i++)
			{
				if (a[i] != b[i]) return false;
			}
			return true;
		}

		public static string GetTypeName(this Type t)
		{
			return t == null ? Symbols.NullValue : t.Name;
		}

		public static string SafeToString(this object o)
		{
			return o == null ? Symbols.NullValue : o.ToString();
		}
		#endregion
	}
}
