/*
 * Supplies symbolic derivative rules for named elementary functions: trigonometric, inverse
 * trigonometric, hyperbolic, inverse hyperbolic, logarithmic, exponential, root and power. Each
 * class ties the function name returned by GetFunctionName to one rule. One-argument functions
 * derive from SimpleFunctionalDerivative and override BaseDerivative, which builds the outer
 * derivative as a new expression tree in the argument u; no inner-derivative factor is multiplied
 * in here. The log, root and pow rules derive from ParametricFunctionalDerivative and override
 * Derivative instead. They read Parameters[0] and Arguments[0] from the FunctionExpression and
 * call back into the tree's own Derivative or into PowerExpression.PowerDerivative.
 */
namespace Analytics.Derivatives
{
    using System;

    using Analytics.Syntactic;

    #region Analytics.Derivatives.Trigonometric
    /// <summary>
    /// Rule for sin(u), whose outer derivative is cos(u).
    /// </summary>
    public sealed class SineDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "sin";
        }

        /// <summary>
        /// The result name comes from Replace on GetFunctionName(), so it relies on that string
        /// containing the pattern; here all of "sin" is replaced, giving "cos".
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return FunctionExpression.CreateSimple(GetFunctionName().Replace("sin", "cos"), argument);
        }
    }

    public sealed class CosineDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "cos";
        }

        /// <summary>
        /// Returns -sin(u); the unary minus applies to the whole new function node.
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return -FunctionExpression.CreateSimple(GetFunctionName().Replace("cos", "sin"), argument);
        }
    }

    public sealed class TangentDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "tan";
        }

        /// <summary>
        /// Returns 1/cos²(u), with "tan" replaced by "cos" to name the function.
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return 1 / (FunctionExpression.CreateSimple(GetFunctionName().Replace("tan", "cos"), argument) ^ 2);
        }
    }

    public sealed class CotangentDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "cotan";
        }

        /// <summary>
        /// Returns -1/sin²(u), built from the negated unit literal divided by the squared sine
        /// node.
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return -LiteralExpression.Unit / (FunctionExpression.CreateSimple(GetFunctionName().Replace("cotan", "sin"), argument) ^ 2);
        }
    }

    public sealed class SecantDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "sec";
        }

        /// <summary>
        /// Returns sin(u)/cos²(u), which equals sec(u)·tan(u); each CreateSimple call builds a
        /// separate node for the numerator and the denominator.
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return FunctionExpression.CreateSimple(GetFunctionName().Replace("sec", "sin"), argument) / (FunctionExpression.CreateSimple(GetFunctionName().Replace("sec", "cos"), argument) ^ 2);
        }
    }

    public sealed class CosecantDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "cosec";
        }

        /// <summary>
        /// Returns -cos(u)/sin²(u), which equals -cosec(u)·cot(u); the Replace pattern is the whole
        /// name "cosec", so the results are exactly "cos" and "sin".
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return -FunctionExpression.CreateSimple(GetFunctionName().Replace("cosec", "cos"), argument) / (FunctionExpression.CreateSimple(GetFunctionName().Replace("cosec", "sin"), argument) ^ 2);
        }
    }
    #endregion

    #region Analytics.Derivatives.ArcusTrigonometric
    public sealed class ArcsineDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "arcsin";
        }

        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            // Returns 1/√(1-u²). In C# the overloaded ^ binds more loosely than + - * /, so the
            // parentheses are required; without them 1 - argument ^ 2 would parse as (1 -
            // argument)^2.
            return 1 / PowerExpression.MakeSquareRoot(1 - (argument ^ 2));
        }
    }

    public sealed class ArccosineDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "arccos";
        }

        /// <summary>
        /// Same tree as arcsine but with a negated unit numerator: -1/√(1-u²).
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return -LiteralExpression.Unit / PowerExpression.MakeSquareRoot(1 - (argument ^ 2));
        }
    }

    public sealed class ArctangentDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "arctan";
        }

        /// <summary>
        /// Returns 1/(1+u²); the parentheses around argument ^ 2 keep the power from swallowing the
        /// sum.
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return 1 / (1 + (argument ^ 2));
        }
    }

    public sealed class ArccotangentDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "arccot";
        }

        /// <summary>
        /// Negated form of the arctangent rule: -1/(1+u²).
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return -LiteralExpression.Unit / (1 + (argument ^ 2));
        }
    }

    public sealed class ArcsecantDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "arcsec";
        }

        /// <summary>
        /// Returns 1/(u²·√(1-1/u²)). For u = 2 this gives 1/(4·√(3/4)) = 1/(2√3), the same as
        /// 1/(|u|·√(u²-1)).
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return 1 / ((argument ^ 2) * PowerExpression.MakeSquareRoot(1 - 1 / (argument ^ 2)));
        }
    }

    public sealed class ArccosecantDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "arccsc";
        }

        /// <summary>
        /// Negation of the arcsecant tree: -1/(u²·√(1-1/u²)).
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return -LiteralExpression.Unit / ((argument ^ 2) * PowerExpression.MakeSquareRoot(1 - 1 / (argument ^ 2)));
        }
    }
    #endregion

    #region Analytics.Derivatives.Hyperbolic
    public sealed class HyperbolicSineDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "sinh";
        }

        /// <summary>
        /// Returns cosh(u), built by replacing all of "sinh" with "cosh".
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return FunctionExpression.CreateSimple(GetFunctionName().Replace("sinh", "cosh"), argument);
        }
    }

    public sealed class HyperbolicCosineDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "cosh";
        }

        /// <summary>
        /// Returns sinh(u) with no sign change, unlike the circular cosine rule.
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return FunctionExpression.CreateSimple(GetFunctionName().Replace("cosh", "sinh"), argument);
        }
    }

    public sealed class HyperbolicTangentDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "tanh";
        }

        /// <summary>
        /// Returns 1/cosh²(u).
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return 1 / (FunctionExpression.CreateSimple(GetFunctionName().Replace("tanh", "cosh"), argument) ^ 2);
        }
    }

    public sealed class HyperbolicCotangentDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "coth";
        }

        /// <summary>
        /// Returns -1/sinh²(u).
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return -LiteralExpression.Unit / (FunctionExpression.CreateSimple(GetFunctionName().Replace("coth", "sinh"), argument) ^ 2);
        }
    }

    public sealed class HyperbolicSecantDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "sech";
        }

        /// <summary>
        /// Returns -(tanh(u)·sech(u)); the second factor rebuilds sech(u) from the unchanged
        /// GetFunctionName().
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return -(FunctionExpression.CreateSimple(GetFunctionName().Replace("sech", "tanh"), argument) * FunctionExpression.CreateSimple(GetFunctionName(), argument));
        }
    }

    public sealed class HyperbolicCosecantDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "cosech";
        }

        /// <summary>
        /// Returns -(coth(u)·cosech(u)), following the same pattern as the hyperbolic secant rule.
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return -(FunctionExpression.CreateSimple(GetFunctionName().Replace("cosech", "coth"), argument) * FunctionExpression.CreateSimple(GetFunctionName(), argument));
        }
    }
    #endregion

    #region Analytics.Derivatives.Hyperbolic.ArcusHyperbolic
    public sealed class HyperbolicArcsineDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "arcsinh";
        }

        /// <summary>
        /// Returns 1/√(u²+1).
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return 1 / PowerExpression.MakeSquareRoot((argument ^ 2) + 1);
        }
    }

    public sealed class HyperbolicArccosineDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "arccosh";
        }

        /// <summary>
        /// Returns 1/√(u²-1).
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return 1 / PowerExpression.MakeSquareRoot((argument ^ 2) - 1);
        }
    }

    public sealed class HyperbolicArctangentDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "arctanh";
        }

        /// <summary>
        /// Returns 1/(1-u²); the hyperbolic arccotangent rule below builds the same tree.
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return 1 / (1 - (argument ^ 2));
        }
    }

    public sealed class HyperbolicArccotangentDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "arcoth";
        }

        /// <summary>
        /// Same expression as arctanh, 1/(1-u²).
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return 1 / (1 - (argument ^ 2));
        }
    }

    public sealed class HyperbolicArcsecantDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "arsech";
        }

        /// <summary>
        /// Returns -1/(u²·√(1/u-1)·√(1/u+1)). For u = 1/2 the roots give 1·√3, so the result is
        /// -4/√3 ≈ -2.309, matching -1/(u·√(1-u²)).
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return -LiteralExpression.Unit / ((argument ^ 2) * PowerExpression.MakeSquareRoot(1 / argument - 1) * PowerExpression.MakeSquareRoot(1 / argument + 1));
        }
    }

    public sealed class HyperbolicArccosecantDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "arcsch";
        }

        /// <summary>
        /// Returns -1/(u²·√(1+1/u²)).
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return -LiteralExpression.Unit / ((argument ^ 2) * PowerExpression.MakeSquareRoot(1 + 1 / (argument ^ 2)));
        }
    }
    #endregion

    #region Analytics.Derivatives.Power
    /// <summary>
    /// Rule for log with its base in Parameters[0] and its argument in Arguments[0], differentiated
    /// as ln(arg)/ln(base) with respect to vName.
    /// </summary>
    public sealed class LogarithmDerivative : ParametricFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "log";
        }

        /// <summary>
        /// Builds d/dv of ln a/ln b as a'/(ln b·a) minus ln a·b'/((ln b)²·b), and omits each term
        /// whose input is constant in vName.
        /// </summary>
        public override BaseExpression Derivative(DerivativeContext context, FunctionExpression function, string vName)
        {
            BaseExpression result;
            var basis = function.Parameters[0];
            var arg = function.Arguments[0];
            BaseExpression dy1 = null, dy2 = null;
            var basisConstant = !basis.DependsOn(vName);
            var argConstant = !arg.DependsOn(vName);

            // Both inputs are constant, so the result is zero. This early return also guarantees
            // that at least one of dy1 and dy2 is set below.
            if (basisConstant && argConstant)
                return LiteralExpression.Zero;

            // The ln(base) node is shared by both terms.
            BaseExpression lnBasis = FunctionExpression.CreateSimple(Symbols.NaturalLogarithm, basis);
            if (!argConstant)
            {
                var dx = arg.Derivative(context, vName);
                var denominator = lnBasis * arg;
                // The argument term is a'/(ln b · a).
                dy1 = dx / denominator;
            }

            if (!basisConstant)
            {
                var dx = basis.Derivative(context, vName);
                BaseExpression lnArg = FunctionExpression.CreateSimple(Symbols.NaturalLogarithm, arg);
                var numerator = lnArg * dx;
                var denominator = (lnBasis ^ 2) * basis;
                // The base term is ln a · b'/((ln b)² · b). For log base x of 8 this is ln 8/((ln
                // x)²·x), and only its negation is returned.
                dy2 = numerator / denominator;
            }

            // ReferenceEquals ignores any overloaded == on BaseExpression. For log base x of x
            // both terms equal 1/(ln x·x), and their difference is returned without being
            // simplified here.
            if (ReferenceEquals(dy2, null))
                result = dy1;
            else if (ReferenceEquals(dy1, null))
                result = -dy2;
            else
                result = dy1 - dy2;

            return result;
        }

        protected override BaseExpression BaseDerivative(BaseExpression parameter, BaseExpression argument)
        {
            return null;
        }
    }

    public sealed class NaturalLogarithmDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return Symbols.NaturalLogarithm;
        }

        /// <summary>
        /// Returns 1/u.
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return 1 / argument;
        }
    }

    public sealed class DecimalLogarithmDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "lg";
        }

        /// <summary>
        /// Returns 1/(ln(10)·u), with ln 10 kept as a symbolic function node rather than a number.
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return 1 / (FunctionExpression.CreateSimple(Symbols.NaturalLogarithm, LiteralExpression.MakeLiteral(10)) * argument);
        }
    }

    public sealed class BinaryLogarithmDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "lb";
        }

        /// <summary>
        /// Returns 1/(ln(2)·u), built the same way as the decimal logarithm.
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return 1 / (FunctionExpression.CreateSimple(Symbols.NaturalLogarithm, LiteralExpression.MakeLiteral(2)) * argument);
        }
    }

    public sealed class ExponentDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return Symbols.Exponent;
        }

        /// <summary>
        /// Returns exp(u) itself, as a new node with the same argument.
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return FunctionExpression.CreateSimple(Symbols.Exponent, argument);
        }
    }

    public sealed class SquareRootDerivative : SimpleFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "sqrt";
        }

        /// <summary>
        /// Returns 1/(2·√u), with the root built through UnaryOperatorExpression.Sqrt.
        /// </summary>
        protected override BaseExpression BaseDerivative(BaseExpression argument)
        {
            return 1 / (2 * UnaryOperatorExpression.Sqrt(argument));
        }
    }

    /// <summary>
    /// Rule for root with its degree n in Parameters[0], treated as the power u^(1/n).
    /// </summary>
    public sealed class NthRootDerivative : ParametricFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "root";
        }

        public override BaseExpression Derivative(DerivativeContext context, FunctionExpression function, string vName)
        {
            var root = function.Parameters[0];
            var expr = function.Arguments[0];

            // The exponent is built as Unit/root, so root 3 of u is differentiated as u^(1/3) by
            // the shared power rule.
            return PowerExpression.PowerDerivative(expr, LiteralExpression.Unit / root, context, vName);
        }

        protected override BaseExpression BaseDerivative(BaseExpression parameter, BaseExpression argument)
        {
            return null;
        }
    }

    /// <summary>
    /// Rule for pow with its exponent in Parameters[0] and its base expression in Arguments[0].
    /// </summary>
    public sealed class PowerDerivative : ParametricFunctionalDerivative
    {
        protected override string GetFunctionName()
        {
            return "pow";
        }

        public override BaseExpression Derivative(DerivativeContext context, FunctionExpression function, string vName)
        {
            var power = function.Parameters[0];
            var expr = function.Arguments[0];

            // Hands off to the same PowerExpression.PowerDerivative that the nth-root rule uses,
            // passing the exponent unchanged.
            return PowerExpression.PowerDerivative(expr, power, context, vName);
        }

        protected override BaseExpression BaseDerivative(BaseExpression parameter, BaseExpression argument)
        {
            return null;
        }
    }
    #endregion
}
