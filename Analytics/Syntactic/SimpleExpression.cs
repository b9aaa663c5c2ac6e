/*
 * Abstract base that just passes its text to BaseExpression's constructor.
 */
using Analytics.Derivatives;

namespace Analytics.Syntactic
{
    public abstract class SimpleExpression : BaseExpression
    {
        public SimpleExpression(string aValue)
            : base(aValue)
        {

        }
    }
}
