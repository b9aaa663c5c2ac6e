/*
 * Abstract base for predefined nonlinear curves; it adds nothing to AnalyticalCurve beyond
 * forwarding the parameter count.
 */
using Extreme.Mathematics;
using Extreme.Mathematics.Curves;
using Extreme.Mathematics.LinearAlgebra;

using ExtremeAnalytics.Calculus;

namespace ExtremeAnalytics.Optimization
{
  public abstract class PredefinedAnalyticalCurve : AnalyticalCurve
  {
    #region Construction
    protected PredefinedAnalyticalCurve(int parameterCount): base(parameterCount) {}
    #endregion
  }
}
