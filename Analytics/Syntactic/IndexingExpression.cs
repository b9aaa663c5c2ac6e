/*
 * Represents an array item as an array name plus a list of index subexpressions, with its full
 * text kept in value. It rebuilds its text from the reconstructed indexes, counts as dependent on
 * a variable matching the text, the name or anything in the indexes, and substitutes only inside
 * the indexes through ReplaceInList.
 */
using System;
using System.Collections.Generic;
using Analytics.Derivatives;

namespace Analytics.Syntactic
{
    public class IndexingExpression : StructuredExpression
    {
        protected string name;
        /// <summary>
        /// May be null, which IndexCount and Print treat as no indexes; single entries may also be
        /// null.
        /// </summary>
        protected List<BaseExpression> indexes;
        /// <summary>
        /// Replacement reaches only the indexes; the array name is never substituted.
        /// </summary>
        protected override int ReplaceInside(string vName, BaseExpression expr)
        {
            return StructuredExpression.ReplaceInList(indexes, vName, expr);
        }
        public IndexingExpression(string aValue, string aName, List<BaseExpression> theIndexes)
            : base(aValue)
        {
            name = aName;
            indexes = theIndexes;
        }
        public string Name
        {
            get { return name; }
        }
        public List<BaseExpression> Indexes
        {
            get { return indexes; }
        }
        public int IndexCount
        {
            get 
            {
                if (indexes == null)
                {
                    return 0;
                }
                return indexes.Count;
            }
        }
        public override string Reconstruct()
        {
            return Builder.BuildArrayItem(Name, GetReconstructed(indexes));
        }
        public override bool IsConstant()
        {
            return false;
        }
        public override bool DependsOn(string vName)
        {
            // True if vName equals the full item text, the array name, or occurs in any index.
            return (value == vName) || (vName == Name) || IsDependant(indexes, vName);
        }
        public override BaseExpression Derivative(DerivativeContext context, string vName)
        {
            // Only a variable equal to the whole item text gives Unit; one found merely in the
            // name or indexes throws, and any other gives Zero.
            if (vName == value)
            {
                return LiteralExpression.Unit;
            }
            if (DependsOn(vName))
            { // Just simple approach
                throw new DerivativeException("Indexing expression Derivative is defined by indexed variable only.");
            }
            return LiteralExpression.Zero;
        }
        public override void Simplify()
        {
            SimplifyList(indexes, true);
        }
        public override string ToString()
        {
            return "Array Item: " + Name + " Index Count: " + IndexCount.ToString() 
                + " Indexes: " + Builder.BuildArrayIndexes(GetReconstructed(indexes));
        }
        public override string Print(int level)
        {
            string res = new string(' ', level * 2) + "Array Item: " + Name + " Index Count: " 
                + IndexCount.ToString() + Environment.NewLine 
                + new string(' ', level * 2) + " Indexes: ";
            for (int i = 0; i < IndexCount; i++)
            {
                // A null index prints NullValue at level*2+2 spaces, the same depth a non-null
                // index gets when printed at level+1.
                if (indexes[i] != null)
                {
                    res += Environment.NewLine + indexes[i].Print(level + 1);
                }
                else
                {
                    res += Environment.NewLine + new string(' ', level * 2) + "  " + Symbols.NullValue;
                }
            }
            return res;
        }
    }
}
