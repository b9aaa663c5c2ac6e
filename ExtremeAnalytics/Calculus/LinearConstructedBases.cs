using System;
using System.Collections.Generic;
using System.Globalization;

using Extreme.Mathematics;

using Analytics;
using Analytics.Variables;
using Analytics.Formulae;

namespace ExtremeAnalytics.Calculus
{
    using Syntactic = Analytics.Syntactic;
    using Variables = Analytics.Variables;
    /// <summary>
    /// GeneralizedExponential is a common base for several generalized exponential bases,
    /// where base exponent is a real value, Euler's number e or arbitrary positive or larger than 1.0.
    /// The basis expressions consist of monomials with natural exponents, positive or negative, 
    /// times an exponent a^px, where a is the basis, px - positive or negative power.
    /// </summary>
    public class GeneralizedExponential : LinearConstructed1DBasis
    {
        protected double exponentBase;
        protected Indexing powerIndexing;

        protected override string[] Construct(int order)
        {
            // Order 0 gives no functions, and CreateBasis then leaves the basis empty.
            if (order == 0) return null;

            string[] operations = new string[order];

            // build  e^{bc} for i=1, ..., order-1            

            Syntactic.BaseExpression eb = new Syntactic.LiteralExpression(exponentBase.ToString(CultureInfo.InvariantCulture));

            Expression v = variables[0];
            Expression e = eb.Reconstruct();

            for(int i = 0; i < order; i++)            
            {
                if (i == 0) operations[i] = Symbols.UnitString;
                else
                {
                    int p = i;

                    // Power sequences for order 5: Increasing 1, 1, 2, 3, 4 becomes terms 1,
                    // e^(1v).., Decreasing 0, -1, -2, -3, -4, Mixed 0, 1, -1, 2, -2.
                    if (powerIndexing == Indexing.Decreasing) p = -p;
                    else if (powerIndexing == Indexing.Mixed)
                    {
                        p = (i + 1) / 2;

                        if (i % 2 == 0)
                        {
                            p = -p;
                        }
                    }

                    Expression ex = p.ToString(CultureInfo.InvariantCulture);
                    // The operator precedence of Expression decides how e ^ ex * v groups, so the
                    // generated text follows the library's rules for ^ and *.
                    operations[i] = e ^ ex * v;
                }
            }

            return operations;
        }
 
        /// <summary>
        /// The base is constructed with order 0 because exponentBase and powerIndexing are not yet
        /// set when the base constructor runs.
        /// </summary>
        public GeneralizedExponential(string v, string coefficient, int order, double eBase, Indexing indexing) : 
            base(v, coefficient, 0)
        {
            exponentBase = eBase;
            powerIndexing = indexing;

            string[] functions = Construct(order);
            CreateBasis(functions);

            BuildExpression();
        }
    }

    /// <summary>
    /// ExponentBasis is a sequence of just increasing powers with Euler's base e.
    /// </summary>
    public sealed class ExponentBasis : GeneralizedExponential
    {
        public ExponentBasis(string v, string coefficient, int order) : 
            base(v, coefficient, order, Math.E, Indexing.Increasing) {}
    }

    /// <summary>
    /// NegativeExponentBasis is a sequence of just decreasing negative powers of e.
    /// </summary>
    public sealed class NegativeExponentBasis : GeneralizedExponential
    {
        public NegativeExponentBasis(string v, string coefficient, int order) : 
            base(v, coefficient, order, Math.E, Indexing.Decreasing) {}
    }

    /// <summary>
    /// MixedExponentBasis is a zigzag positive and negative increasing powers of e.
    /// </summary>
    public sealed class MixedExponentBasis : GeneralizedExponential
    {
        public MixedExponentBasis(string v, string coefficient, int order) : 
            base(v, coefficient, order, Math.E, Indexing.Mixed) {}
    }

    /// <summary>
    /// Fourier basis uses sin and cos expressions as basis expressions with the same period.
    /// The even param defines whether the base begins with cos (starts with 1), or with 
    /// sin (starts with unit). Non-classical, but could be interesting to use both bases
    /// interchangeably.
    /// </summary>
    public class Fourier : LinearConstructed1DBasis
    {
        protected double period;
        protected Evenness evenness;

        protected override string[] Construct(int order)
        {
            if (order == 0) return null;

            string[] operations = new string[order];

            // The period is referenced by the name of the first parameter, L, so the function text
            // stays symbolic and follows changes to the parameter value.
            Syntactic.BaseExpression per = Syntactic.BaseExpression.Build("2*Pi/" + parameters[0]);

            Expression v = variables[0];
            Expression e = per.Reconstruct();

            for (int i = 0; i < order; i++)
            {
                if (i == 0) operations[i] = Symbols.UnitString;
                else
                {
                    string s = "sin";
                    int p = i;

                    if (evenness == Evenness.Even) s = "cos";
                    else if (evenness == Evenness.Mixed)
                    {
                        // Mixed for order 5 gives sin(1), cos(1), sin(2), cos(2) after the
                        // constant term: p = (i+1)/2, and cos is used on even i.
                        p = (i + 1) / 2;

                        if (i % 2 == 0) // even
                        {
                            s = "cos";
                        }
                    }

                    Expression ex = p.ToString();

                    operations[i] = Syntactic.Builder.BuildFunction(s, null, new List<string>(1) { e * (ex * v) });
                }
            }

            return operations;
        }

        /// <summary>
        /// Parameter L is added before Construct, because Construct reads parameters[0].
        /// </summary>
        public Fourier(string v, string coefficient, int order, double l, Evenness even)
            : base(v, coefficient, 0)
        {
            period = l;
            evenness = even;

            Variable Lval = new Variables.RealVariable("L", period);
            AddParameters(new Variable[] { Lval });

            string[] functions = Construct(order);

            CreateBasis(functions);

            BuildExpression();
        }
    }

    /// <summary>
    /// Similar to Fourier, this basis uses tensor product of two 1-dimensional fourier bases,
    /// of different period and evenness/oddness.
    /// </summary>
    public class Fourier2D : LinearConstructed2DBasis
    {
        protected double period1;
        protected double period2;

        protected Evenness evenness1;
        protected Evenness evenness2;

        protected override string[] Construct(int order)
        {
            if (order == 0) return null;

            string[] operations = new string[order];

            Expression v1 = variables[0];
            Expression v2 = variables[1];

            Expression e1 = Syntactic.BaseExpression.Build("2*Pi/" + parameters[0]).Reconstruct();
            Expression e2 = Syntactic.BaseExpression.Build("2*Pi/" + parameters[1]).Reconstruct();

            // For orders below 6, n equals order, so every 1D factor up to order-1 is available;
            // from 6 up, n is order/2, e.g. order 10 gives 5 factors per variable.
            int n = order / 2;

            if (n < 3) n = order; // this assures that in all cases without redundancy at least half or just one less of the basis functions will be built

            Expression[] b1 = new Expression[n];
            Expression[] b2 = new Expression[n];

            b1[0] = Symbols.UnitString;
            b2[0] = Symbols.UnitString;

            for (int i = 1; i < n; i++)
            {
                string s1 = "sin";
                string s2 = "sin";
                
                int p1 = i;
                int p2 = i;

                if (evenness1 == Evenness.Even) s1 = "cos";
                else if (evenness1 == Evenness.Mixed)
                {
                    p1 = (i + 1) / 2;

                    if (i % 2 == 0) // even
                    {
                        s1 = "cos";
                    }
                }

                if (evenness2 == Evenness.Even) s2 = "cos";
                else if (evenness2 == Evenness.Mixed)
                {
                    p2 = (i + 1) / 2;

                    if (i % 2 == 0) // even
                    {
                        s2 = "cos";
                    }
                }

                Expression ex1 = p1.ToString();
                Expression ex2 = p2.ToString();

                b1[i] = Syntactic.Builder.BuildFunction(s1, null, new List<string>(1) { e1 * (ex1 * v1) });
                b2[i] = Syntactic.Builder.BuildFunction(s2, null, new List<string>(1) { e2 * (ex2 * v2) });
            }


            operations[0] = Symbols.UnitString;

            int k = 1;
            // Products are filled in pairs b1[i]*b2[j] and b1[j]*b2[i] with j up to i, and stop
            // once order terms exist. When n is order/2, i or j reaching n would index past b1 and
            // b2.
            for (int i = 1; i < order; i++)
            {
                for (int j = 0; j <= i; j++)
                {
                    operations[k] = b1[i] * b2[j];
                    k++;

                    if (k >= order) break;

                    if (j != i)
                    {
                        operations[k] = b1[j] * b2[i];
                        k++;

                        if (k >= order) break;
                    }
                }

                if (k >= order) break;
            }


            return operations;
        }

        public Fourier2D(string v1, string v2, string coefficient, int order, double l1, double l2, Evenness even1, Evenness even2)
            : base(v1, v2, coefficient, 0)
        {
            period1 = l1;
            evenness1 = even1;

            period2 = l2;
            evenness2 = even2;

            Variable Lval1 = new Variables.RealVariable("L1", period1);
            Variable Lval2 = new Variables.RealVariable("L2", period2);

            // L1 and L2 must be added in this order, because Construct reads parameters[0] for v1
            // and parameters[1] for v2.
            AddParameters(new Variable[] { Lval1, Lval2 });

            string[] functions = Construct(order);

            CreateBasis(functions);

            BuildExpression();
        }
    }

    /// <summary>
    /// Polynomial base is similar to GeneralizedExponential and Fourier classes,
    /// only powers of the variable are used instead of e^{bc} or trigonometric functions.
    /// Powers can be increasing, decreasing (negative) or mixed.
    /// </summary>
    public class Polynomial : LinearConstructed1DBasis
    {
        protected Indexing powerIndexing;

        protected override string[] Construct(int order)
        {
            if (order == 0) return null;

            string[] operations = new string[order];

            Expression v = variables[0];
            
            for (int i = 0; i < order; i++)
            {
                if (i == 0) operations[i] = Symbols.UnitString;
                else
                {
                    int p = i;

                    // Same power sequences as GeneralizedExponential: for order 5, Mixed gives
                    // v^1, v^-1, v^2, v^-2 after the constant 1.
                    if (powerIndexing == Indexing.Decreasing) p = -p;
                    else if (powerIndexing == Indexing.Mixed)
                    {
                        p = (i + 1) / 2;

                        if (i % 2 == 0)
                        {
                            p = -p;
                        }
                    }

                    Expression ex = p.ToString(CultureInfo.InvariantCulture);
                    operations[i] = v ^ ex;
                }
            }

            return operations;
        }
 
        public Polynomial(string v, string coefficient, int order, Indexing indexing)
            : base(v, coefficient, 0)
        {
            powerIndexing = indexing;

            string[] functions = Construct(order);
            CreateBasis(functions);

            BuildExpression();
        }
    }
}
