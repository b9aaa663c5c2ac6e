/*
 * A function call with its parameters, which may be missing, and its arguments. Its derivative
 * comes from the rule the derivative context holds for its name and counts.
 */
using System.Collections.Generic;
using Analytics.Derivatives;

namespace Analytics.Syntactic
{
    public class FunctionExpression : StructuredExpression
    {
        protected string name;
        /// <summary>
        /// Parameters may be null when the call has no parameter list at all; arguments are never
        /// null once constructed.
        /// </summary>
        protected List<BaseExpression> parameters, arguments;

        public FunctionExpression(string aValue, string aName, List<BaseExpression> theParameters, List<BaseExpression> theArguments)
            : base(aValue)
        {
            name = aName;
            parameters = theParameters;
            // A null argument list becomes an empty one, so ArgumentCount never reads a null list,
            // while a null parameter list is kept and ParameterCount reads it as 0.
            arguments = theArguments ?? new List<BaseExpression>();
        }

        public static BaseExpression CreateSimple(string name, BaseExpression arg)
        {
            // No source text and no parameters, with the single argument given: PowerExpression
            // builds sqrt(a) and the natural logarithm of a base this way.
            return new FunctionExpression(null, name, null, new List<BaseExpression>() { arg });
        }

        public string Name
        {
            get { return name; }
        }

        public List<BaseExpression> Parameters
        {
            get { return parameters; }
        }

        public List<BaseExpression> Arguments
        {
            get { return arguments; }
        }

        public int ParameterCount
        {
            // A missing parameter list and an empty one both count as 0, so both look up the same
            // derivative rule.
            get { return parameters == null ? 0 : parameters.Count; }
        }

        public int ArgumentCount
        {
            get { return arguments.Count; }
        }

        protected override int ReplaceInside(string vName, BaseExpression expr)
        {
            // The count of replacements made, summed over the parameters and then the arguments.
            return ReplaceInList(parameters, vName, expr) + ReplaceInList(arguments, vName, expr);
        }

        public override string Reconstruct()
        {
            return Builder.BuildFunction(name, GetReconstructed(parameters), GetReconstructed(arguments));
        }

        public override bool IsConstant()
        {
            return IsConstantList(parameters) && IsConstantList(arguments);
        }

        public override bool DependsOn(string vName)
        {
            return IsDependant(parameters, vName) || IsDependant(arguments, vName);
        }

        /// <summary>
        /// Zero when the call is free of the variable; otherwise the context's rule must exist.
        /// </summary>
        public override BaseExpression Derivative(DerivativeContext context, string vName)
        {
            if (!DependsOn(vName)) return LiteralExpression.Zero;
            // Rules are looked up by the name together with both counts, so one name used with one
            // argument and with two arguments needs two rules.
            FunctionalDerivative rule = context[name, ParameterCount, ArgumentCount];
            if (rule == null) throw FunctionDerivativeException.Create(name, ParameterCount, ArgumentCount);
            // The rule gets the whole call, so it can read the name, parameters and arguments
            // itself.
            return rule.Derivative(context, this, vName);
        }

        public override void Simplify()
        {
            SimplifyList(parameters, true);
            SimplifyList(arguments, true);
        }

        public override string ToString()
        {
            return "Function: " + name;
        }

        public override string Print(int level)
        {
            return new string(' ', level * 2) + ToString() + PrintList("Parameters", parameters, level)
                + PrintList("Arguments", arguments, level);
        }
    }
}
