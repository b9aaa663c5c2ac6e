/*
 * Adapts a symbolic LinearBasis to the Extreme.Mathematics FunctionBasis, so a fitter can evaluate
 * each basis function and its derivative at a point. A subclass assigns basis in its constructor
 * and then calls CreateDerivativeData, which differentiates the basis functions once by the first
 * variable and compiles them into formulas. FillDerivatives evaluates those formulas, or defers to
 * the base class when they could not be built.
 */
using System;
using Extreme.Mathematics;
using Extreme.Mathematics.LinearAlgebra;
using Extreme.Mathematics.Curves;

using Analytics;
using Analytics.Formulae;
using Analytics.Variables;

using ExtremeAnalytics.Calculus;

namespace ExtremeAnalytics.Optimization
{
  using Utilities = Analytics.Utilities;
  public abstract class AnalyticalBasis: Extreme.Mathematics.Curves.FunctionBasis
  {
    protected LinearBasis basis;
    protected string[] dFunctions;
    protected Analytics.Formulae.Formula[] dFormulae;
    /// <summary>
    /// Any exception while differentiating or building discards the whole set, so derivatives come
    /// either all from formulas or all from the base class; an empty basis also leaves both arrays
    /// null.
    /// </summary>
    protected virtual void CreateDerivativeData()
    {
      dFunctions = null;
      dFormulae = null;
      var n = basis.Count;
      if (n == 0) return;

      dFunctions = new string[n];
      dFormulae = new Analytics.Formulae.Formula[n];
      try
      {
        // Derivatives are taken with respect to the first variable only.
        string vName = basis.Variables[0];
        for (int i = 0; i < n; i++)
        {
          dFunctions[i] = basis.Evaluator.Derivative(basis.BasisFunction(i), vName);
          dFormulae[i] = basis.Evaluator.BuildFormula(dFunctions[i]);
        }
      }
      catch (Exception)
      {
        dFunctions = null;
        dFormulae = null;
      }
    }
    /// <summary>
    /// Returns null, not an empty array, when the name list has length zero, so callers must check
    /// for null.
    /// </summary>
    protected virtual Analytics.Variables.Variable[] GetParameters()
    {
      Analytics.Variables.Variable[] parameters = null;

      string[] pNames = basis.Parameters;
      int n = Utilities.SafeArrayLength(pNames);
      if (n > 0)
      {
        parameters = new Analytics.Variables.Variable[n];
        for (int i = 0; i < n; i++)
          parameters[i] = basis.Parameter(pNames[i]);
      }

      return parameters;
    }
    /// <summary>
    /// length is the number of basis functions; subclasses pass their order or their count of
    /// function expressions.
    /// </summary>
    protected AnalyticalBasis(int length): base(length) {}

    #region Public functionality
    public string Expression
    {
      get
      {
        return basis.Expression;
      }
    }
    #endregion

    #region Member overrides
    public override void FillValues(
      double x,
      DenseVector<double> values)
    {
      // Basics takes a point vector, so the scalar x is wrapped as a one-element vector.
      var xVector = Vector.Create(x);
      var yVector = basis.Basics(xVector);
      yVector.CopyTo(values);
    }
    public override void FillDerivatives(
      double x,
      DenseVector<double> derivatives)
    {
      if (this.dFormulae == null)
      {
        base.FillDerivatives(x, derivatives);
        return;
      }
      // The formulas read the variable, so x is written into it first, as FillValues does.
      basis.Evaluator.Variables[basis.Variables[0]].Value = x;

      // A scalar basis has one formula per function, each giving a number; any other basis must
      // have its first formula produce the whole derivative vector, because only dFormulae[0] is
      // evaluated.
      if (basis is LinearScalarBasis)
      {
        int n = dFormulae.Length;
        for (int i = 0; i < n; i++)
          derivatives[i] = (double)dFormulae[i].Calculate();
      }
      else
      {
        var dV = (Vector<double>)dFormulae[0].Calculate();
        dV.CopyTo(derivatives);
      }
    }
    #endregion
  }
}
