/*
 * Named values that formulas read. A scalar variable holds one value of its value type; an
 * indexed variable holds an array whose items formulas read through indexes.
 */
using System;

namespace Analytics.Variables
{
	public abstract class Variable
	{
		protected string name;

		public Variable(string aName)
		{
			name = aName;
		}

		protected abstract Type GetValueType();

		protected abstract object GetValue();

		protected abstract void SetValue(object value);

		/// <summary>
		/// The value of a variable that has none given.
		/// </summary>
		public virtual object Default()
		{
			return null;
		}

		protected virtual string TypeToString()
		{
			return GetValueType().GetTypeName();
		}

		protected virtual string ValueToString()
		{
			return GetValue().SafeToString();
		}

		public string Name
		{
			get { return name; }
		}

		public object Value
		{
			get { return GetValue(); }
			set { SetValue(value); }
		}

		public Type ValueType
		{
			get { return GetValueType(); }
		}

		public override string ToString()
		{
			return name + " : " + TypeToString() + Symbols.AssignmentOperator + ValueToString();
		}
	}

	public abstract class ScalarVariable : Variable
	{
		protected object data;

		/// <summary>
		/// A null value is replaced by the default one.
		/// </summary>
		public ScalarVariable(string aName, object aValue)
			: base(aName)
		{
			SetValue(aValue ?? Default());
		}

		protected override object GetValue()
		{
			return data;
		}

		/// <summary>
		/// Raises VariableValueTypeException for a value of another type.
		/// </summary>
		protected override void SetValue(object value)
		{
			if (value == null || !Utilities.TypeCompatible(GetValueType(), value.GetType()))
			{
				throw new VariableValueTypeException(GetValueType(), value == null ? null : value.GetType());
			}
			data = value;
		}
	}

	public class RealVariable : ScalarVariable
	{
		public RealVariable(string aName)
			: this(aName, 0)
		{ }

		public RealVariable(string aName, double aValue)
			: base(aName, aValue)
		{ }

		protected override Type GetValueType()
		{
			return typeof(double);
		}
	}

	public abstract class IndexedVariable : Variable
	{
		public IndexedVariable(string aName, object aValue)
			: base(aName)
		{
			SetValue(aValue ?? Default());
		}

		protected abstract int GetIndexCount();

		protected abstract bool GetSlicingImplemented();

		protected abstract Type GetBaseType();

		/// <summary>
		/// The type of the item, or of the slice, that the indexes select.
		/// </summary>
		public abstract Type GetItemType(int[] indexes);

		public abstract object GetItemValue(int[] indexes);

		public int IndexCount
		{
			get { return GetIndexCount(); }
		}

		/// <summary>
		/// True when fewer indexes, or negative ones, select a slice.
		/// </summary>
		public bool SlicingImplemented
		{
			get { return GetSlicingImplemented(); }
		}

		public Type BaseType
		{
			get { return GetBaseType(); }
		}
	}
}
