/*
 * Basis built from caller-supplied function expressions in one variable, with constants the
 * expressions may refer to; the function count equals the number of expressions.
 */
using Analytics;
using Extreme.Mathematics;
using Extreme.Mathematics.LinearAlgebra;
using Extreme.Mathematics.Curves;

using ExtremeAnalytics.Calculus;

namespace ExtremeAnalytics.Optimization
{
  using Utilities = Analytics.Utilities;
  public class GeneralAnalyticalBasis: AnalyticalBasis
  {
    /// <summary>
    /// Virtual so a subclass can supply a different LinearBasis; it runs from the constructor
    /// before any derived constructor body, so an override must not rely on fields that body sets.
    /// </summary>
    protected virtual LinearBasis CreateBasis(
      string vName,
      string cName,
      string[] bFunctions,
      Analytics.Variables.Variable[] constants)
    {
      var result = new LinearScalarBasis(
        new[] { vName }, cName, constants, bFunctions);
      return result;
    }
    #region Construction
    public GeneralAnalyticalBasis(
      string vName,
      string cName,
      string[] bFunctions,
      Analytics.Variables.Variable[] constants
      ): base(Utilities.SafeArrayLength(bFunctions))
    {
      this.basis = CreateBasis(vName, cName, bFunctions, constants);

      CreateDerivativeData();
    }
    #endregion
  }
}
