/*
 * Pairs an OperatorSet with a FunctionSet and exposes both. RecreateData swaps them for new empty
 * sets, which is all the base UpdateDefault does; subclasses such as AutoOperations override
 * UpdateDefault to refill them.
 */
using System;
using System.Collections.Generic;
using Analytics.Operators;
using Analytics.Functions;

namespace Analytics
{
    public class OperationSet
    {
        protected OperatorSet operators;
        protected FunctionSet functions;

        protected virtual void RecreateOperators()
        {
            operators = new OperatorSet();
        }

        protected virtual void RecreateFunctions()
        {
            functions = new FunctionSet();
        }

        protected virtual void RecreateData()
        {
            RecreateOperators();
            RecreateFunctions();
        }

        /// <summary>
        /// RecreateData is virtual, so an override in a subclass runs here, before the subclass
        /// constructor body.
        /// </summary>
        public OperationSet()
        {
            RecreateData();
        }

        public List<Function> GetAllFunctions()
        {
            if (functions != null)
            {
                return functions.GetAll();
            }

            return null;
        }

        public OperatorSet Operators
        {
            get { return operators; }
        }

        public FunctionSet Functions
        {
            get { return functions; }
        }

        public virtual void UpdateDefault()
        {
            RecreateData();
        }

        /// <summary>
        /// Both headings are written even when a set is null, each followed by that set's own
        /// one-line-per-item listing.
        /// </summary>
        public string Print()
        {
            string s = string.Empty;

            s += Environment.NewLine + "Operators: " + Environment.NewLine;
            if (operators != null)
            {
                s += operators.Print();
            }
            s += Environment.NewLine + "Functions: " + Environment.NewLine;
            if (functions != null)
            {
                s += functions.Print();
            }

            return s;
        }
    }
}
