/*
 * Substitutes an expression for a named variable throughout a subtree. Replace delegates to the
 * subclass's ReplaceInside, which can use ReplaceInList to recurse into structured children; if
 * anything changed, the node's own text is rewritten to record the substitution.
 */
using System;
using System.Collections.Generic;
using Analytics.Derivatives;

namespace Analytics.Syntactic
{
    public abstract class StructuredExpression : BaseExpression
    {
        /// <summary>
        /// Subclasses swap vName for expr among their children and return how many occurrences were
        /// replaced.
        /// </summary>
        protected abstract int ReplaceInside(string vName, BaseExpression expr);
        public StructuredExpression(string aValue)
            : base(aValue)
        {
        }
        public virtual int Replace(string vName, BaseExpression expr)
        {
            int nr = ReplaceInside(vName, expr);
            // Only a nonzero count rewrites the text, so nodes that never mention vName keep
            // theirs.
            if (nr > 0)
            {
                string full = vName + Symbols.FunctionSign + expr.PrimaryValue;
                value = Builder.BuildFunction("Replace", new List<string>() { full }, new List<string>() { value });
            }
            return nr;
        }
        /// <summary>
        /// Null or empty lists count zero, null items are skipped, and structured items are
        /// replaced inside but never swapped whole; for a list holding variable x and an indexing
        /// item whose one index is x, replacing x returns 2.
        /// </summary>
        public static int ReplaceInList(List<BaseExpression> expressions, string vName, BaseExpression expr)
        {
            if (expressions == null || expressions.Count == 0)
            {
                return 0;
            }
            int nr = 0;
            int size = expressions.Count;
            for (int i = 0; i < size; i++)
            {
                StructuredExpression se = expressions[i] as StructuredExpression;
                if (se != null)
                {
                    nr += se.Replace(vName, expr);
                }
                else 
                {
                    VariableExpression ve = expressions[i] as VariableExpression;
                    if (ve != null && ve.Name == vName)
                    {
                        expressions[i] = expr;
                        nr++;
                    }
                }
            }
            return nr;
        }
    }
}
