/*
 * Adapts a symbolic NonlinearBasis to the Extreme.Mathematics NonlinearCurve used in nonlinear
 * fitting. CreateDerivativeData, called by a subclass once basis is set, differentiates the
 * expression once by the first variable for SlopeAt and once by each coefficient for
 * FillPartialDerivatives. The formulas read the evaluator's variables rather than Parameters, so
 * the current Parameters and x are written into the evaluator before each calculation. When a
 * formula set is missing, the base class computes the value instead.
 */
using System;

using Analytics;
using Extreme.Mathematics;
using Extreme.Mathematics.Curves;
using Extreme.Mathematics.LinearAlgebra;

using ExtremeAnalytics.Calculus;

namespace ExtremeAnalytics.Optimization
{
  using Utilities = Analytics.Utilities;
  public abstract class AnalyticalCurve : NonlinearCurve
  {
    protected NonlinearBasis basis;
    protected string[] dFunctions;
    protected Analytics.Formulae.Formula[] dFormulae;
    protected string sFunction;
    protected Analytics.Formulae.Formula sFormula;

    /// <summary>
    /// Slope and partial derivatives fail independently: a slope failure only leaves sFormula null,
    /// while any failing coefficient discards all partial derivatives.
    /// </summary>
    protected virtual void CreateDerivativeData()
    {
      string f = basis.Expression;
      sFunction = string.Empty;
      sFormula = null;
      try
      {
        string vName = basis.Variables[0];
        sFunction = basis.Evaluator.Derivative(f, vName);
        sFormula = basis.Evaluator.BuildFormula(sFunction);
      }
      catch(Exception)
      {
        sFunction = string.Empty;
        sFormula = null;
      }

      dFunctions = null;
      dFormulae = null;
      // Order is used to index Coefficients, so it must not exceed the number of coefficient
      // names.
      int n = basis.Order;
      if (n == 0) return;

      dFunctions = new string[n];
      dFormulae = new Analytics.Formulae.Formula[n];
      try
      {
        for (int i = 0; i < n; i++)
        {
          var cName = basis.Coefficients[i];
          dFunctions[i] = basis.Evaluator.Derivative(f, cName);
          dFormulae[i] = basis.Evaluator.BuildFormula(dFunctions[i]);
        }
      }
      catch(Exception)
      {
        dFunctions = null;
        dFormulae = null;
      }
    }
    protected virtual Analytics.Variables.Variable[] GetParameters()
    {
      Analytics.Variables.Variable[] parameters = null;

      string[] cNames = basis.Coefficients;
      int n = Utilities.SafeArrayLength(cNames);
      if (n > 0)
      {
        parameters = new Analytics.Variables.Variable[n];
        for (int i = 0; i < n; i++)
          parameters[i] = basis.Coefficient(cNames[i]);
      }

      return parameters;
    }
    /// <summary>
    /// Copies by position, so the i-th entry of Parameters must belong to the i-th coefficient
    /// name.
    /// </summary>
    protected virtual void UpdateParameterValues()
    {
      var cs = GetParameters();
      // A curve with no coefficients gets null from GetParameters and has nothing to copy.
      for (int i = 0, n = Utilities.SafeArrayLength(cs); i < n; i++)
      {
        cs[i].Value = this.Parameters[i];
      }
    }

    #region Construction
    /// <summary>
    /// parameterCount sizes the Parameters vector; subclasses pass the number of coefficient names.
    /// </summary>
    protected AnalyticalCurve(int parameterCount): base(parameterCount) {}
    #endregion

    #region Public functionality
    public string[] ParameterNames
    {
      get
      {
        return basis.Coefficients;
      }
    }
    public string Expression
    {
      get
      {
        return basis.Expression;
      }
    }
    /// <summary>
    /// Null when the curve has no coefficients or when differentiation failed.
    /// </summary>
    public string[] PartialDerivatives
    {
      get
      {
        return dFunctions;
      }
    }
    #endregion
    #region Member overrides
    /// <summary>
    /// F receives Parameters directly, so unlike SlopeAt no evaluator variables need updating.
    /// </summary>
    public override double ValueAt(double x)
    {
      return basis.F(Vector.Create(x), this.Parameters);
    }
    public override double SlopeAt(double x)
    {
      if (this.sFormula == null) return base.SlopeAt(x);

      // The slope formula reads the coefficient variables, so the current Parameters must be
      // written first or a stale fit state would be used.
      UpdateParameterValues();
      var xv = basis.Evaluator.Variables[basis.Variables[0]];
      xv.Value = x;
      return (double)sFormula.Calculate();
    }
    public override void FillPartialDerivatives(
      double x,
      DenseVector<double> derivatives)
    {
      if (this.dFormulae == null)
      {
        base.FillPartialDerivatives(x, derivatives);
        return;
      }

      UpdateParameterValues();
      var xv = basis.Evaluator.Variables[basis.Variables[0]];
      xv.Value = x;

      // Writes Order entries, so derivatives must be at least that long.
      int n = basis.Order;
      for (int i = 0; i < n; i++)
        derivatives[i] = (double)dFormulae[i].Calculate();
    }
    #endregion
  }
}
