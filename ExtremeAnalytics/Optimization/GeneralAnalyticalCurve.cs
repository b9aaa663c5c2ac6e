/*
 * Nonlinear curve given by the single expression cFunction in vName, fitted over the parameters
 * named in pNames, with constants passed to the basis; the parameter count is the number of names.
 */
using Analytics;
using Analytics.Variables;
using Extreme.Mathematics;
using Extreme.Mathematics.Curves;
using Extreme.Mathematics.LinearAlgebra;

using ExtremeAnalytics.Calculus;

namespace ExtremeAnalytics.Optimization
{
  using Utilities = Analytics.Utilities;
  public class GeneralAnalyticalCurve : AnalyticalCurve
  {
    #region Initialization
    public GeneralAnalyticalCurve(
      string vName,
      string[] pNames,
      string cFunction,
      Variable[] constants)
      : base(Utilities.SafeArrayLength(pNames))
    {
      this.basis = new NonlinearScalarBasis(
        new[] { vName }, pNames, constants, cFunction);
      CreateDerivativeData();
    }
    #endregion
  }
}
