/*
 * Stores operators in per-kind lists indexed by the numeric value of OperatorType and resolves a
 * unary or binary operator for given operand types. Lookup tries an exact type match, then a
 * compatible one, each in insertion order. Failing both, it asks Utilities for an explicit
 * operator method and wraps it in a new runtime operator that is returned but not stored. A null
 * result means nothing matched.
 */
using System;
using System.Collections.Generic;
using Analytics.Operators;

namespace Analytics
{
    public class OperatorSet
    {
        /// <summary>
        /// Slot 0 is left null and slots 1 through Utilities.OperatorCount() hold lists, so
        /// OperatorType values are used directly as indices.
        /// </summary>
        protected List<Operator>[] data;

        protected static Operator FindUnaryExact(
            List<Operator> values,
            Type operand
        )
        {
            Operator x = null;

            if (values != null)
            {
                for (int i = 0; i < values.Count; i++)
                {
                    UnaryOperator o = values[i] as UnaryOperator;
                    // Exact matching compares Type objects with ==, so a subclass or interface of
                    // the requested type does not count here.
                    if (o != null && o.OperandType == operand)
                    {
                        x = o;
                        break;
                    }
                }
            }

            return x;
        }

        protected static Operator FindUnaryCompatible(
            List<Operator> values,
            Type operand
        )
        {
            Operator x = null;

            if (values != null)
            {
                for (int i = 0; i < values.Count; i++)
                {
                    UnaryOperator o = values[i] as UnaryOperator;
                    // The operator's declared type goes first and the requested operand type
                    // second.
                    if (o != null && Utilities.TypeCompatible(o.OperandType, operand))
                    {
                        x = o;
                        break;
                    }
                }
            }

            return x;
        }

        protected static Operator FindBinaryExact(
            List<Operator> values,
            Type operand1, Type operand2
        )
        {
            Operator x = null;

            if (values != null)
            {
                for (int i = 0; i < values.Count; i++)
                {
                    BinaryOperator o = values[i] as BinaryOperator;
                    if (o != null && o.Operand1Type == operand1 && o.Operand2Type == operand2)
                    {
                        x = o;
                        break;
                    }
                }
            }

            return x;
        }

        protected static Operator FindBinaryCompatible(
            List<Operator> values,
            Type operand1, Type operand2
        )
        {
            Operator x = null;

            if (values != null)
            {
                for (int i = 0; i < values.Count; i++)
                {
                    BinaryOperator o = values[i] as BinaryOperator;
                    if (
                        o != null &&
                        Utilities.TypeCompatible(o.Operand1Type, operand1) &&
                        Utilities.TypeCompatible(o.Operand2Type, operand2)
                    )
                    {
                        x = o;
                        break;
                    }
                }
            }

            return x;
        }

        protected virtual void RecreateData()
        {
            if (data != null)
            {
                return;
            }

            int len = Utilities.OperatorCount();
            // One extra slot lets a kind value n map to data[n]; if OperatorCount() returned 5,
            // the array would have 6 entries and indices 1 to 5 would get lists.
            data = new List<Operator>[len + 1];

            // offset
            data[0] = null;

            // initial values
            for (int i = 1; i < data.Length; ++i)
            {
                data[i] = new List<Operator>();
            }
        }

        public List<Operator> this[OperatorType type]
        {
            get
            {
                if (data == null)
                {
                    return null;
                }

                // A type whose value is 0 gets the null slot, and a value above OperatorCount()
                // throws IndexOutOfRangeException.
                return data[(int)type];
            }
        }

        public OperatorSet()
        {
            RecreateData();
        }

        public void Add(Operator op)
        {
            if (op == null)
            {
                return;
            }

            // An operator whose kind maps to the null slot is dropped silently instead of added.
            List<Operator> operators = this[op.Type];
            if (operators == null)
            {
                return;
            }

            operators.Add(op);
        }

        public UnaryOperator FindUnary(OperatorType type, Type operand)
        {
            List<Operator> operators = this[type];

            UnaryOperator op = FindUnaryExact(operators, operand) as UnaryOperator;

            if (op == null)
            {
                // When the kind's slot is null, both searches return null and lookup falls through
                // to the explicit-operator step.
                op = FindUnaryCompatible(operators, operand) as UnaryOperator;
            }

            if (op == null)
            {
                // try finding explicit operators
                var exMethod = Utilities.GetExplicitUnaryOperator(type, operand);

                // The wrapper is not added to the list, so later lookups for the same types repeat
                // this search and build another instance.
                if (exMethod != null)
                {
                    // create a new runtime operator automatically
                    op = new RuntimeUnaryOperator(type, exMethod);
                }
            }

            return op;
        }

        public BinaryOperator FindBinary(OperatorType type, Type operand1, Type operand2)
        {
            List<Operator> operators = this[type];

            BinaryOperator op = FindBinaryExact(operators, operand1, operand2) as BinaryOperator;

            if (op == null)
            {
                op = FindBinaryCompatible(operators, operand1, operand2) as BinaryOperator;
            }

            if (op == null)
            {
                // try finding explicit operators
                var exMethod = Utilities.GetExplicitBinaryOperator(type, operand1, operand2);

                if (exMethod != null)
                {
                    // create a new runtime operator automatically
                    op = new RuntimeBinaryOperator(type, exMethod);
                }
            }

            return op;
        }

        public void Clear()
        {
            // Nulling data first is required, since RecreateData returns early while an array
            // exists.
            data = null;
            RecreateData();
        }

        public string Print()
        {
            string s = string.Empty;

            if (data != null)
            {
                // Listing follows slot order, so operators appear grouped by kind value, each
                // group in insertion order.
                for (int i = 0; i < data.Length; i++)
                {
                    List<Operator> ops = data[i];
                    if (ops != null)
                    {
                        for (int k = 0; k < ops.Count; k++)
                        {
                            s += (ops[k].ToString() + Environment.NewLine);
                        }
                    }
                }
            }

            return s;
        }
    }
}
