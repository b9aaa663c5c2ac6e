/*
 * Common base for bases from fixed families; it only forwards the order as the function count.
 */
using Analytics;
using Extreme.Mathematics;
using Extreme.Mathematics.LinearAlgebra;

using ExtremeAnalytics.Calculus;

namespace ExtremeAnalytics.Optimization
{
  public abstract class PredefinedAnalyticalBasis : AnalyticalBasis
  {
    #region Construction
    protected PredefinedAnalyticalBasis(int order): base(order) {}
    #endregion
  }
}
