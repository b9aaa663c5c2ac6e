using System;
using System.Collections.Generic;
using System.Linq;

using Extreme.Mathematics;

using Analytics;
using Analytics.Variables;
using Analytics.Formulae;

namespace ExtremeAnalytics.Calculus
{
    using Syntactic = Analytics.Syntactic;
    using Utilities = Analytics.Utilities;
    /// <summary>
    /// Basis abstract class defines a "framework" for easy building analytical bases. It is assumed 
    /// that the base consists of a number of functions, defined through mathematical expressions.
    /// The number of these expressions comprising the base, called order, is the same as the order
    /// of the basis, and the dimension of the basis is the dimension of all vectors that make up
    /// the function space defined by it. Basis can be linear with respect to coefficients,
    /// or nonlinear where each function depends on a separate set of coefficients.
    /// </summary>
    public abstract class Basis
    {
        /// <summary>
        /// Protected array that defines the basis inside base class algorithms
        /// </summary>
        protected string[] fbasis;
        /// <summary>
        /// List of variables of this Basis
        /// </summary>
        protected string[] variables;
        /// <summary>
        /// List of coefficients of this Basis
        /// </summary>
        protected string[] coefficients;
        /// <summary>
        /// List of parameters of this Basis
        /// </summary>
        protected string[] parameters;
        /// <summary>
        /// Translator object used to build mathematical expressions
        /// </summary>
        protected BaseTranslator translator;
        /// <summary>
        /// Expression that represents the model of this Basis.
        /// </summary>
        protected string expression;
        /// <summary>
        /// Array of precompiled Formula objects used to more efficiently evaluate basis.
        /// </summary>
        protected Formula[] fformula;

        /// <summary>
        /// Calculates order, i.e. number of basis functions, from basis expressions
        /// </summary>
        /// <returns></returns>
        abstract protected int GetOrder(); // number of basis functions

        /// <summary>
        /// Calculates dimension of the space of data from the variables used in basis expressions
        /// </summary>
        /// <returns></returns>
        abstract protected int GetDimension(); // this is an integer

        /// <summary>
        /// Variable type defines whether all variables are of scalar type (double) or 
        /// vector type (Vector of double type).
        /// </summary>
        /// <returns></returns>
        abstract protected ValueType GetVariableType(); // are variable values scalar or vector?

        /// <summary>
        /// Coefficient type defines whether coefficients are of scalar type (double) or 
        /// vector type (Vector of double type).
        /// </summary>
        /// <returns></returns>
        abstract protected ValueType GetCoefficientType(); // are coefficients scalar or vector

        /// <summary>
        /// Defines whether this basis is linear or linearized
        /// </summary>
        /// <returns></returns>
        abstract protected LinearityType GetLinearity(); // basis linearity type

        /// <summary>
        /// Builds expression that represents the model of this basis, of the form
        /// F(...v..., ...c...) where v are variables and c coefficients. For example, 
        /// the most general and simple expression is a linear combination of basis functions, 
        /// e.g. c[0] * F[0] + ... + c[d-1] * F[d-1], where c[i] are coefficients, F[i] basis functions.
        /// </summary>
        abstract protected void BuildExpression(); // builds model expression

        /// <summary>
        /// Calculates the value of the basis with the given variable and coefficient values.
        /// </summary>
        /// <param name="vValues">Variable values</param>
        /// <param name="cValues">Coefficient values</param>
        /// <returns></returns>
        abstract public double F(Vector<double> vValues, Vector<double> cValues);


        /// <summary>
        /// Every basis gets its own translator, so its variables, coefficients and parameters are
        /// registered in a namespace that is never shared with another basis.
        /// </summary>
        protected Basis()
        {
            translator = new ExtremeAnalytics.Evaluation.Translator();
        }

        protected Basis(
            string[] variables,
            string[] coefficients,
            Variable[] parameters,
            string[] functions)
            : this()
        {
            BuildData(variables, coefficients, parameters, functions);
        }

        /// <summary>
        /// The order matters: variables, coefficients and parameters must be registered with the
        /// translator before the functions are compiled, because BuildFormula resolves the names
        /// inside each function, and BuildExpression needs both fbasis and coefficients.
        /// </summary>
        protected virtual void BuildData(string[] variables, string[] coefficients, Variable[] parameters, string[] functions)
        {
            CreateVariables(variables);
            CreateCoefficients(coefficients);
            AddParameters(parameters);
            CreateBasis(functions);

            BuildExpression();
        }

        protected virtual int GetCount()
        {
            return Utilities.SafeArrayLength(fbasis);
        }

        protected virtual void AddParameters(Variable[] parameters)
        {
            // A null or empty array leaves the parameters field as it was, so a later call with
            // nothing to add does not clear parameters registered earlier.
            if (parameters == null || parameters.Length == 0) return;

            int count = parameters.Length;

            this.parameters = new string[count];

            for (int i = 0; i < count; i++)
            {
                translator.Add(parameters[i]);

                this.parameters[i] = parameters[i].Name;
            }
        }

        /// <summary>
        /// Both arrays are reset first, so a second call, as the constructed bases make after their
        /// base constructor has run, replaces the basis instead of appending to it.
        /// </summary>
        protected virtual void CreateBasis(string[] functions)
        {
            fbasis = null;
            fformula = null;

            if (functions == null || functions.Length == 0) return;

            int count = functions.Length;

            fbasis = new string[count];
            fformula = new Formula[count];

            for (int i = 0; i < count; i++)
            {
                fbasis[i] = functions[i];

                // An empty function string keeps its slot with a null formula, so fbasis and
                // fformula stay the same length; evaluating that slot later fails on the null
                // formula.
                if (string.IsNullOrEmpty(fbasis[i])) fformula[i] = null;
                else
                {
                    fformula[i] = translator.BuildFormula(fbasis[i]);

                    CheckFunctionReturn(fformula[i]);
                }
            }
        }

        protected virtual void CheckFunctionReturn(Formula f)
        {
            BaseTranslator.CheckScalarFunctionReturn(f);
        }

        protected virtual void CreateVariables(string[] variables)
        {
            // Names are registered only when there are some, but the field is always overwritten,
            // so a null array leaves Variables null.
            if (Utilities.SafeArrayLength(variables) > 0) BaseTranslator.CreateVariables(translator, variables, GetVariableType());
            
            this.variables = variables;
        }

        protected virtual void CreateCoefficients(string[] coefficients)
        {
            if (Utilities.SafeArrayLength(coefficients) > 0) BaseTranslator.CreateVariables(translator, coefficients, GetCoefficientType());

            this.coefficients = coefficients;
        }

        protected virtual void AssignVariableValues(Vector<double> vValues)
        {
            // A null or empty vector skips assignment, and the translator keeps whatever values
            // were assigned before; callers that pass null, such as the analytical functions with
            // no coefficients, depend on this.
            if (vValues != null && vValues.Length > 0) BaseTranslator.AssignVariableValues(translator, vValues, variables, GetVariableType());
        }

        protected virtual void AssignCoefficientValues(Vector<double> cValues)
        {
            if (cValues != null && cValues.Length > 0) BaseTranslator.AssignVariableValues(translator, cValues, coefficients, GetCoefficientType());
        }        

        public int Order { get { return GetOrder(); } }
        public int Dimension { get { return GetDimension(); } }
        public int Count { get { return GetCount(); } }

        public ValueType VariableType { get { return GetVariableType(); } }
        public ValueType CoefficientType { get { return GetCoefficientType(); } }
        public LinearityType Linearity { get { return GetLinearity(); } }
        
        public Formula this[int index]  { get { return fformula[index]; } }

        public string BasisFunction(int index) { return fbasis[index]; }

        public string[] Variables { get { return variables; } }
        public string[] Coefficients { get { return coefficients; } }
        public string[] Parameters { get { return parameters; } }

        /// <summary>
        /// Returns null when the basis has no parameters; otherwise it looks the name up in the
        /// translator, which also holds variables and coefficients, so the name is not checked
        /// against the parameter list.
        /// </summary>
        public Variable Parameter(string pName)
        {
            if (parameters == null) return null;
            return translator.Variables[pName];
        }

        public Variable Coefficient(string cName)
        {
            return translator.Variables[cName];
        }


        public string Expression { get { return expression; } }

        public BaseTranslator Evaluator { get { return translator; } }

        public virtual string Print()
        {
            string result = "Basis (" + Linearity + ", " + VariableType + ")" + Environment.NewLine +
            "Order: " + Order + Environment.NewLine +
            "Dimension: " + Dimension;

            string sList = string.Empty;

            int cnt = Utilities.SafeArrayLength(variables);

            for (int i = 0; i < cnt; i++)
            {
                sList = sList + variables[i] + " ";
            }

            if (!string.IsNullOrEmpty(sList)) result = result + Environment.NewLine + "Variables: " + sList;
            sList = string.Empty;

            cnt = Utilities.SafeArrayLength(coefficients);

            for (int i = 0; i < cnt; i++)
            {
                sList = sList + coefficients[i] + " ";
            }
            if (!string.IsNullOrEmpty(sList)) result = result + Environment.NewLine + "Coefficients: " + sList;
            sList = string.Empty;

            cnt = Utilities.SafeArrayLength(parameters);

            Variable v;

            for (int i = 0; i < cnt; i++)
            {
                v = translator.Variables[parameters[i]];
                
                sList = sList + Environment.NewLine + v;
            }
            if (!string.IsNullOrEmpty(sList)) result = result + Environment.NewLine + "Parameters: " + sList;
            sList = string.Empty;


            cnt = Utilities.SafeArrayLength(fbasis);

            for (int i = 0; i < cnt; i++)
            {
                sList = sList + Environment.NewLine + fbasis[i];
            }

            if (!string.IsNullOrEmpty(sList)) result = result + Environment.NewLine + "Functions: " + sList;

            result = result + Environment.NewLine + "Expression: " + expression;

            return result;
        }
    }

    /// <summary>
    /// LinearBasis class is a base class for linear bases. Linearity allows to avoid iterative
    /// approach to the solution of regression problems, hence the relative popularity of linear
    /// bases.
    /// </summary>
    public abstract class LinearBasis : Basis
    {
        /// <summary>
        /// Sealed so that every subclass of LinearBasis reports Linear; the coefficient is a single
        /// vector-valued name that is indexed per basis function.
        /// </summary>
        protected sealed override LinearityType GetLinearity() { return LinearityType.Linear; }

        protected override ValueType GetCoefficientType() { return ValueType.Vector; }

        protected LinearBasis() : base() {}
        
        protected LinearBasis(
            string[] variables,
            string coefficient,
            Variable[] parameters,
            string[] functions)
            : base(variables, new string[] { coefficient }, parameters, functions)
        {}


        /// <summary>
        /// Assigns the variables and then evaluates only basis function index, so the translator
        /// keeps these variable values after the call.
        /// </summary>
        public double this[int index, Vector<double> vValues]
        {
            get
            {
                AssignVariableValues(vValues);
                return (double)fformula[index].Calculate();
            }
        }


        abstract public Vector<double> Basics(Vector<double> vValues);
    }

    /// <summary>
    /// LinearScalarBasis class is used for the general case of input values wherein all independent
    /// variables are scalar types, suitable for discrete data modeling. For continuous data modeling,
    /// e.g. direct functional regression, the LinearVectorBasis class is better suited.
    /// 
    /// It is assumed that all basis expressions have the same increasing index (number of coefficients), 
    /// so that LinearScalarBasis can be built from the general formula sum(coeff[i] * fbasis[i])
    /// </summary>
    public class LinearScalarBasis : LinearBasis
    {
        protected override int GetOrder()
        {
            return Utilities.SafeArrayLength(fbasis);
        }

        protected override int GetDimension()
        {
            return Utilities.SafeArrayLength(variables);
        }

        protected override ValueType GetVariableType() { return ValueType.Scalar; }

        /// <summary>
        /// For functions f0..f2 and coefficient "c" this builds c[0]*f0 + c[1]*f1 + c[2]*f2. With
        /// no functions the expression stays empty.
        /// </summary>
        protected override void BuildExpression()
        {
            expression = string.Empty;

            int cnt = Utilities.SafeArrayLength(fbasis);

            if (cnt == 0) return;

            string coeff = coefficients[0];

            List<Syntactic.BaseExpression> l = new List<Syntactic.BaseExpression>();
            Syntactic.BaseExpression c;

            string smul;

            Syntactic.BaseExpression fb;
            Syntactic.BaseExpression mult;

            for (int i = 0; i < cnt; i++)
            {
                fb = Syntactic.BaseExpression.Build(fbasis[i]);

                smul = Syntactic.Builder.BuildArrayItem(coeff, new List<string> { i.ToString() });

                c = Syntactic.BaseExpression.Build(smul);

                mult = Syntactic.ProductExpression.MakeProduct(c, fb);

                l.Add(mult);
            }

            Syntactic.BaseExpression exres = Syntactic.BinaryOperationsExpression.MakeBinary(l, Utilities.GetOperatorSign(OperatorType.Add));

            expression = exres.Reconstruct();
        }

        protected LinearScalarBasis() : base() {}

        public LinearScalarBasis(
            string[] variables,
            string coefficient,
            Variable[] parameters,
            string[] functions)
            : base(variables, coefficient, parameters, functions)
        {}


        /// <summary>
        /// cValues must have one entry per basis function; with n functions the result is the dot
        /// product of cValues with the n function values, e.g. c = (1, 2), values (3, 4) gives 11.
        /// </summary>
        public override double F(Vector<double> vValues, Vector<double> cValues)
        {
            AssignVariableValues(vValues);

            int n = Utilities.SafeArrayLength(fformula);

            Vector<double> res = Vector.Create<double>(n, delegate(int i) { return 0.0; });

            for (int i = 0; i < n; i++)
            {
                res[i] = (double)fformula[i].Calculate();
            }

            return Vector.DotProduct(cValues, res);
        }

        public override Vector<double> Basics(Vector<double> vValues)
        {
            AssignVariableValues(vValues);

            int n = Utilities.SafeArrayLength(fformula);

            Vector<double> res = Vector.Create<double>(n, delegate(int i) { return 0.0; });

            for (int i = 0; i < n; i++)
            {
                res[i] = (double)fformula[i].Calculate();
            }

            return res;
        }
    }

    /// <summary>
    /// LinearVectorBasis is a special case of the LinearScalarBasis class, where independent variables
    /// are represented as vector types, for the most popular case of direct regression of continuous
    /// data. There are at least two differences: it is assumed that all basis functions are identical
    /// in form and have only one basis expression, given as column vector, and vector-type variables
    /// are evaluated using dot product (sum of products of individual terms) rather than product of vectors.
    /// 
    /// LinearVectorBasis can be built with general formula
    /// 
    ///  dot(coeff, fbasis[0])
    /// </summary>
    public class LinearVectorBasis : LinearBasis
    {
        protected int order;
        protected int dimension;

        protected override int GetOrder()
        {
            return order;
        }

        protected override int GetDimension()
        {
            return dimension;
        }

        protected override ValueType GetVariableType() { return ValueType.Vector; }

        /// <summary>
        /// Uses only the first coefficient and the first function, which must evaluate to a vector;
        /// the model is the dot product of the two.
        /// </summary>
        protected override void BuildExpression()
        {
            Syntactic.BaseExpression coeff = Syntactic.BaseExpression.Build(coefficients[0]);
            Syntactic.BaseExpression fb = Syntactic.BaseExpression.Build(fbasis[0]);

            coeff.Simplify();
            fb.Simplify();

            List<Syntactic.BaseExpression> coeffs = new List<Syntactic.BaseExpression> { coeff, fb };

            List<string> ss = new List<string>() { Utilities.GetOperatorSign(OperatorType.Dot) };

            Syntactic.BaseExpression exres =
                Syntactic.BaseExpression.CreateBinaryExpression(Symbols.NotDefinedSign, BinaryOperationType.Product, ss, coeffs);

            expression = exres.Reconstruct();
        }

        protected LinearVectorBasis() : base() {}

        public override double F(Vector<double> vValues, Vector<double> cValues)
        {
            AssignVariableValues(vValues);

            // The single formula must return a RealVector, otherwise the cast throws.
            RealVector res = (RealVector)fformula[0].Calculate();

            return Vector.DotProduct(cValues, res.Data);
        }

        public override Vector<double> Basics(Vector<double> vValues)
        {
            AssignVariableValues(vValues);

            RealVector res = (RealVector)fformula[0].Calculate();

            return res.Data;
        }
    }

    /// <summary>
    /// NonlinearBasis is the parent abstract class for nonlinear bases. Unlike linear bases,
    /// which are defined by a set of functions, each with the same coefficient set,
    /// nonlinear bases consist of a same single function, whose coefficient set is the
    /// symbolic index.
    /// </summary>
    abstract public class NonlinearBasis : Basis
    {
        protected sealed override LinearityType GetLinearity() { return LinearityType.Nonlinear; }

        /// <summary>
        /// A nonlinear basis has one function, and its order counts the scalar coefficients
        /// instead, e.g. 2 for a*exp(b*x).
        /// </summary>
        protected override int GetOrder()
        {
            return Utilities.SafeArrayLength(coefficients);
        }

        protected override ValueType GetCoefficientType() { return ValueType.Scalar; }

        protected override void BuildExpression()
        {
            expression = fbasis[0]; // there is only one function
        }

        protected NonlinearBasis() : base() { }

        protected NonlinearBasis(
            string[] variables,
            string[] coefficients,
            Variable[] parameters,
            string function)
            : base(variables, coefficients, parameters, new string[] { function })
        {
        }

        /// <summary>
        /// Variables and coefficients are assigned before the single formula is evaluated; a null
        /// cValues keeps the coefficient values already held by the translator.
        /// </summary>
        public override double F(Vector<double> vValues, Vector<double> cValues)
        {
            AssignVariableValues(vValues);
            AssignCoefficientValues(cValues);

            return (double)fformula[0].Calculate();
        }
    }

    /// <summary>
    /// NonlinearScalarBasis is a specific case of NonlinearBasis, where variables
    /// are of scalar types, which is the most common case of discrete processes.
    /// </summary>
    public class NonlinearScalarBasis : NonlinearBasis
    {

        protected override int GetDimension()
        {
            return Utilities.SafeArrayLength(variables);
        }

        protected override ValueType GetVariableType() { return ValueType.Scalar; }


        protected NonlinearScalarBasis() : base() {}
        
        public NonlinearScalarBasis(
            string[] variables,
            string[] coefficients,
            Variable[] parameters,
            string function)
            : base(variables, coefficients, parameters, function)
        {
        }
    }

    /// <summary>
    /// NonlinearVectorBasis is a specific case of NonlinearScalarBasis class, where
    /// independent variable is represented as vector type, for the most popular case 
    /// of direct regression of continuous data.
    /// </summary>
    public class NonlinearVectorBasis : NonlinearBasis
    {
        protected int dimension;

        protected override int GetDimension()
        {
            return dimension;
        }

        protected override ValueType GetVariableType() { return ValueType.Vector; }


        protected NonlinearVectorBasis() : base() {}

        /// <summary>
        /// The basis uses one vector variable, and its dimension is taken from the argument, not
        /// derived from the expression.
        /// </summary>
        public NonlinearVectorBasis(
            string variable,
            int dimension,
            string[] coefficients,
            Variable[] parameters,
            string function)
            : base(new string[] { variable }, coefficients, parameters, function)
        {
            this.dimension = dimension;
        }
    }

    #region Linear Constructed Bases


    /// <summary>
    /// Base class for all constructed linear bases. Builds the base using order parameter.
    /// </summary>
    public abstract class LinearConstructedBasis : LinearScalarBasis
    {
        protected abstract string[] Construct(int order);

        protected LinearConstructedBasis() : base() { }

        /// <summary>
        /// The base constructor gets null functions and builds nothing; the real functions are
        /// built only here, because Construct needs the variables registered first. Subclasses that
        /// need more state pass order 0 and build again in their own constructors.
        /// </summary>
        protected LinearConstructedBasis(string[] variables, string coefficient, int order)
            : base(variables, coefficient, null, null)
        {
            string[] functions = Construct(order);
            CreateBasis(functions);

            BuildExpression();
        }
   }

    /// <summary>
    /// Base class for all constructed 1-dimensional linear bases.
    /// </summary>
    public abstract class LinearConstructed1DBasis : LinearConstructedBasis
    {
        protected LinearConstructed1DBasis() : base() { }

        protected LinearConstructed1DBasis(string v, string coefficient, int order)
            : base(new string[] { v }, coefficient, order)
        {
        }
    }

    /// <summary>
    /// Base class for all constructed 2-dimensional linear bases.
    /// </summary>    
    public abstract class LinearConstructed2DBasis : LinearConstructedBasis
    {
        protected LinearConstructed2DBasis() : base() { }

        protected LinearConstructed2DBasis(string v1, string v2, string coefficient, int order)
            : base(new string[] { v1, v2 }, coefficient, order)
        {
        }
    }

    #endregion Linear Constructed Bases

    #region Nonlinear Constructed Bases

    /// <summary>
    /// Base class for all constructed nonlinear bases.
    /// </summary>
    public abstract class NonlinearConstructedBasis : NonlinearScalarBasis
    {
        protected abstract string Construct();

        protected NonlinearConstructedBasis() : base() { }

        /// <summary>
        /// Same two-step build as the linear case: variables and coefficients are registered first,
        /// then Construct can read them.
        /// </summary>
        protected NonlinearConstructedBasis(string[] variables, string[] coefficients)
            : base(variables, coefficients, null, null)
        {
            string[] functions = new string[] { Construct() };
            CreateBasis(functions);

            BuildExpression();
        } 
    }

    /// <summary>
    /// Base class for constructed 1-dimensional nonlinear bases.
    /// </summary>
    public abstract class NonlinearConstructed1DBasis : NonlinearConstructedBasis
    {
        protected NonlinearConstructed1DBasis() : base() { }

        protected NonlinearConstructed1DBasis(string v, string[] coefficients)
            : base(new string[] { v }, coefficients)
        {
        } 
    }

    /// <summary>
    /// Base class for constructed 2-dimensional nonlinear bases.
    /// </summary>
    public abstract class NonlinearConstructed2DBasis : NonlinearConstructedBasis
    {
        protected NonlinearConstructed2DBasis() : base() { }

        protected NonlinearConstructed2DBasis(string v1, string v2, string[] coefficients)
            : base(new string[] { v1, v2 }, coefficients)
        {
        } 
    }

    #endregion Nonlinear Constructed Bases
}
