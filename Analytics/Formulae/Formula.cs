/*
 * Compiled formulas: each node knows the type of its result before it runs and calculates it on
 * demand. The leaves are literals, variables and indexed items; the structured nodes apply
 * operators and functions to the results of their children.
 */
using System;
using System.Collections.Generic;

namespace Analytics.Formulae
{
    public abstract class Formula
    {
        protected abstract Type GetResultType();

        public Type ResultType
        {
            get { return GetResultType(); }
        }

        public abstract object Calculate();
    }

    public abstract class StructuredFormula : Formula
    {
        protected Type resultType;

        protected override Type GetResultType()
        {
            return resultType;
        }

        /// <summary>
        /// Calculates the first n formulas into values.
        /// </summary>
        protected void CalculateArray(int n, Formula[] formulas, ref object[] values)
        {
            for (int i = 0; i < n; i++)
            {
                values[i] = formulas[i].Calculate();
            }
        }

        protected internal static Type[] GetResultTypes(List<Formula> formulas)
        {
            if (formulas == null) return null;
            Type[] types = new Type[formulas.Count];
            for (int i = 0; i < types.Length; i++)
            {
                types[i] = formulas[i].ResultType;
            }
            return types;
        }
    }

    /// <summary>
    /// A constant value.
    /// </summary>
    public class LiteralFormula : Formula
    {
        protected object value;
        protected Type type;

        public LiteralFormula(object aValue, Type aType)
        {
            value = aValue;
            type = aType;
        }

        protected override Type GetResultType()
        {
            return type;
        }

        public override object Calculate()
        {
            return value;
        }
    }

    /// <summary>
    /// The current value of a variable.
    /// </summary>
    public class VariableFormula : Formula
    {
        protected Variables.Variable variable;

        public VariableFormula(Variables.Variable aVariable)
        {
            variable = aVariable;
        }

        protected override Type GetResultType()
        {
            return variable.ValueType;
        }

        public override object Calculate()
        {
            return variable.Value;
        }
    }

    /// <summary>
    /// An item, or a slice, of an indexed variable; the index formulas must give whole numbers.
    /// </summary>
    public class IndexedItemFormula : Formula
    {
        protected Variables.IndexedVariable variable;
        protected Formula[] indexes;
        protected Type type;

        /// <summary>
        /// Raises IndexCountException for a wrong number of indexes and IndexTypeException for an
        /// index that is not a real number; the result type is that of the indexes' current values.
        /// </summary>
        public IndexedItemFormula(Variables.IndexedVariable aVariable, Formula[] theIndexes)
        {
            int count = Utilities.SafeArrayLength(theIndexes);
            if (count != aVariable.IndexCount && !(aVariable.SlicingImplemented && count > 0 && count < aVariable.IndexCount))
            {
                throw new IndexCountException(aVariable.IndexCount, count);
            }
            for (int i = 0; i < count; i++)
            {
                if (!Utilities.TypeCompatible(typeof(double), theIndexes[i].ResultType))
                {
                    throw new IndexTypeException(typeof(double), theIndexes[i].ResultType);
                }
            }
            variable = aVariable;
            indexes = theIndexes;
            type = variable.GetItemType(GetIndexes());
        }

        /// <summary>
        /// Raises IntegerValueException for an index that is not a whole number.
        /// </summary>
        protected int[] GetIndexes()
        {
            int[] res = new int[indexes.Length];
            for (int i = 0; i < res.Length; i++)
            {
                double x = (double)indexes[i].Calculate();
                double r = Math.Round(x);
                if (Math.Abs(x - r) > Constants.IntegerValuePrecision) throw new IntegerValueException(variable.Name);
                res[i] = (int)r;
            }
            return res;
        }

        protected override Type GetResultType()
        {
            return type;
        }

        public override object Calculate()
        {
            return variable.GetItemValue(GetIndexes());
        }
    }
}
