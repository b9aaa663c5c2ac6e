/*
 * Pairs a test that says whether a literal string fits some type with the delegate that converts
 * such a string into its value.
 */
namespace Analytics
{
    public class LiteralEvaluator
    {
        public LiteralEvaluator( LiteralIs li, LiteralEvaluate le )
        {
            isfunction = li;
            evaluationfunction = le;
        }

        protected LiteralIs             isfunction;
        protected LiteralEvaluate       evaluationfunction;

        public LiteralIs Is { get { return isfunction; } }
        public LiteralEvaluate Evaluate { get { return evaluationfunction; } }
    }
}
