/*
 * Fills an operation set by reflection: it creates each sealed, non-abstract descendant of
 * Operator and of Function that ClassFinder reports, then registers it in the inherited sets.
 * UpdateDefault rebuilds the operator set and the function set before filling each one. Calling it
 * again therefore starts from empty sets and registers nothing twice.
 */
using System;
using System.Collections.Generic;
using NRTE;
using Analytics.Operators;
using Analytics.Functions;

namespace Analytics
{
    public class AutoOperations : OperationSet
    {
        protected virtual void UpdateRegisteredOperators()
        {
            RecreateOperators();

            // find and load all sealed operator classes
            List<Type> operatorTypes;
            int count = ClassFinder.FindAllDescendants(typeof(Operator), out operatorTypes);
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    // Abstract types cannot be instantiated and unsealed types are passed over, so
                    // only leaf classes end up registered as operators.
                    if (!operatorTypes[i].IsAbstract && operatorTypes[i].IsSealed)
                    {
                        // The as-cast drops any instance that is null or is not an Operator, so
                        // that type is left unregistered.
                        Operator op = ClassFinder.InstantiateClass(operatorTypes[i]) as Operator;
                        if (op != null)
                        {
                            operators.Add(op);
                        }
                    }
                }
            }
        }

        protected virtual void UpdateRegisteredFunctions()
        {
            RecreateFunctions();

            // find and load all sealed function classes
            List<Type> functionTypes;
            int count = ClassFinder.FindAllDescendants(typeof(Function), out functionTypes);
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    if (!functionTypes[i].IsAbstract && functionTypes[i].IsSealed)
                    {
                        Function f = ClassFinder.InstantiateClass(functionTypes[i]) as Function;
                        if (f != null)
                        {
                            functions.Add(f);
                        }
                    }
                }
            }
        }

        public AutoOperations()
        {
            // The base constructor only created the empty sets; UpdateDefault fills them.
            UpdateDefault();
        }

        public override void UpdateDefault()
        {
            UpdateRegisteredOperators();
            UpdateRegisteredFunctions();
        }
    }
}
