/*
 * Functions that formulas call: a name, the types of the parameters and arguments, the result
 * type and the calculation. The generic bases take their types from their type arguments, so a
 * concrete function only names itself and writes Func.
 */
using System;
using System.Collections.Generic;

namespace Analytics.Functions
{
	public abstract class Function
	{
		protected abstract string GetName();

		protected abstract Type[] GetParameterTypes();

		protected abstract Type[] GetArgumentTypes();

		protected abstract Type GetResultType();

		protected abstract object DoCalculate(object[] parameters, object[] arguments);

		public string Name
		{
			get { return GetName(); }
		}

		public Type[] ParameterTypes
		{
			get { return GetParameterTypes(); }
		}

		public Type[] ArgumentTypes
		{
			get { return GetArgumentTypes(); }
		}

		public int ParameterCount
		{
			get { return Utilities.SafeArrayLength(ParameterTypes); }
		}

		public int ArgumentCount
		{
			get { return Utilities.SafeArrayLength(ArgumentTypes); }
		}

		public Type ResultType
		{
			get { return GetResultType(); }
		}

		public object Calculate(object[] parameters, object[] arguments)
		{
			return DoCalculate(parameters, arguments);
		}

		internal static List<string> TypeNames(Type[] types)
		{
			if (types == null) return null;
			List<string> names = new List<string>();
			for (int i = 0; i < types.Length; i++) names.Add(types[i].GetTypeName());
			return names;
		}

		public override string ToString()
		{
			return "Function " + Syntactic.Builder.BuildFunction(Name, TypeNames(ParameterTypes), TypeNames(ArgumentTypes))
				+ Symbols.AssignmentOperator + ResultType.GetTypeName();
		}
	}

	/// <summary>
	/// A function of one argument and no parameters.
	/// </summary>
	public abstract class GenericSimpleFunction<T, R> : Function
	{
		protected abstract R Func(T x);

		protected override Type[] GetParameterTypes()
		{
			return null;
		}

		protected override Type[] GetArgumentTypes()
		{
			return new Type[] { typeof(T) };
		}

		protected override Type GetResultType()
		{
			return typeof(R);
		}

		protected override object DoCalculate(object[] parameters, object[] arguments)
		{
			return Func((T)arguments[0]);
		}
	}

	/// <summary>
	/// A function of two arguments and no parameters.
	/// </summary>
	public abstract class GenericBinaryFunction<T1, T2, R> : Function
	{
		protected abstract R Func(T1 x1, T2 x2);

		protected override Type[] GetParameterTypes()
		{
			return null;
		}

		protected override Type[] GetArgumentTypes()
		{
			return new Type[] { typeof(T1), typeof(T2) };
		}

		protected override Type GetResultType()
		{
			return typeof(R);
		}

		protected override object DoCalculate(object[] parameters, object[] arguments)
		{
			return Func((T1)arguments[0], (T2)arguments[1]);
		}
	}

	/// <summary>
	/// A function of one parameter and one argument, such as the logarithm of a base.
	/// </summary>
	public abstract class GenericParametricFunction<P, A, R> : Function
	{
		protected abstract R Func(P p, A x);

		protected override Type[] GetParameterTypes()
		{
			return new Type[] { typeof(P) };
		}

		protected override Type[] GetArgumentTypes()
		{
			return new Type[] { typeof(A) };
		}

		protected override Type GetResultType()
		{
			return typeof(R);
		}

		protected override object DoCalculate(object[] parameters, object[] arguments)
		{
			return Func((P)parameters[0], (A)arguments[0]);
		}
	}
}
