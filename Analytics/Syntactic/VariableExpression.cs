/*
 * Represents a variable whose name is its own text: it is never constant, depends only on itself,
 * and differentiates to one with respect to itself and zero otherwise.
 */
using Analytics.Derivatives;

namespace Analytics.Syntactic
{
    public class VariableExpression : SimpleExpression
    {
        public VariableExpression(string aValue)
            : base(aValue)
        {
        }
        public string Name
        {
            get { return value; }
        }
        public override string Reconstruct()
        {
            return Name;
        }
        public override bool IsConstant()
        {
            return false;
        }
        public override bool DependsOn(string vName)
        {
            return Name == vName;
        }
        /// <summary>
        /// For variable x, the derivative by x is Unit and by y is Zero, since DependsOn compares
        /// names exactly.
        /// </summary>
        public override BaseExpression Derivative(DerivativeContext context, string vName)
        {
            if (DependsOn(vName))
            {
                return LiteralExpression.Unit;
            }
            else
            {
                return LiteralExpression.Zero;
            }
        }
        public override string ToString()
        {
            return "Variable: " + Name;
        }
        /// <summary>
        /// Indents two spaces per level, so level 2 gets four leading spaces.
        /// </summary>
        public override string Print(int level)
        {
            return new string(' ', level * 2) + ToString();
        }
    }
}
