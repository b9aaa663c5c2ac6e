using Analytics;
using Analytics.Variables;
using Analytics.Syntactic;

namespace ExtremeAnalytics.Calculus
{
    using Syntactic = Analytics.Syntactic;
    /// <summary>
    /// NonlinearExponent base represents a nonlinear exponent function of the form
    /// a * exp(b * x), where a, b are two independent nonlinearly dependent coefficients.
    /// </summary>
    public sealed class NonlinearExponent : NonlinearConstructed1DBasis
    {
        protected override string Construct()
        {
            // The guard only rejects empty arrays; two coefficients are still needed, or indexing
            // coefficients[1] throws.
            if (variables == null || variables.Length == 0 || coefficients == null || coefficients.Length == 0) return string.Empty;

            Expression v = variables[0];
            Expression c1 = coefficients[0];

            Expression c2 = coefficients[1];
            Expression ex = c2 * v;

            // Built as c1 * e^(c2*v), with e given as a symbol and not as a numeric constant.
            Expression f = c1 * (Symbols.EulerString ^ ex);

            return f;
        }

        public NonlinearExponent(string v, string c1, string c2)
            : base(v, new string[] { c1, c2 })
        { }
    }

    /// <summary>
    /// NonlinearPower base represents a nonlinear power function of the form
    /// a * x^b, where a, b are two independent nonlinearly dependent coefficients.
    /// </summary>
    public sealed class NonlinearPower : NonlinearConstructed1DBasis
    {
        protected override string Construct()
        {
            if (variables == null || variables.Length == 0 || coefficients == null || coefficients.Length == 0) return string.Empty;

            Expression v = variables[0];
            Expression c1 = coefficients[0];

            Expression c2 = coefficients[1];

            Expression f = c1 * (v ^ c2);

            return f;
        }

        public NonlinearPower(string v, string c1, string c2)
            : base(v, new string[] { c1, c2 })
        { }
    }

    /// <summary>
    /// Nonlinear2DExponent represents a nonlinear exponent function of form
    /// a * exp(b * x) + c * exp(d * y), where a, b, c, d are independent nonlinearly dependent coefficients.
    /// </summary>
    public sealed class Nonlinear2DExponent : NonlinearConstructed2DBasis
    {
        protected override string Construct()
        {
            // Needs two variables and four coefficients; smaller arrays that are not empty throw
            // at indexing.
            if (variables == null || variables.Length == 0 || coefficients == null || coefficients.Length == 0) return string.Empty;

            Expression v1 = variables[0];
            Expression c1 = coefficients[0];

            Expression c2 = coefficients[1];
            Expression ex1 = c2 * v1;

            Expression v2 = variables[1];
            Expression c3 = coefficients[2];

            Expression c4 = coefficients[3];
            Expression ex2 = c4 * v2;

            Expression f_1 = c1 * (Symbols.EulerString ^ ex1);
            Expression f_2 = c3 * (Symbols.EulerString ^ ex2);

            Expression f = f_1 + f_2;

            return f;
        }

        public Nonlinear2DExponent(string v1, string v2, string c1, string c2, string c3, string c4)
            : base(v1, v2, new string[] { c1, c2, c3, c4 })
        { }
    }

    /// <summary>
    /// SinExp base represents a nonlinear function of the form
    /// sin(b_1 * x) * exp(b_2 * x), where b_i are two independent nonlinearly dependent coefficients.
    /// </summary>
    public sealed class SinExp : NonlinearConstructed1DBasis
    {
        protected override string Construct()
        {
            if (variables == null || variables.Length == 0 || coefficients == null || coefficients.Length == 0) return string.Empty;

            Expression v = variables[0];

            // Neither factor has an amplitude coefficient, so the model is sin(c1*v)*e^(c2*v).
            Expression ex1 = coefficients[0] * v;
            Expression ex2 = coefficients[1] * v;

            Expression f_1 = Syntactic.Builder.BuildFunction("sin", null, new System.Collections.Generic.List<string>(1) { ex1 });
            Expression f_2 = Symbols.EulerString ^ ex2;

            Expression f = f_1 * f_2;

            return f;
        }

        public SinExp(string v, string c1, string c2)
            : base(v, new string[] { c1, c2 })
        { }
    }
}
