/*
 * Builds a predefined basis from a GeneralizedExponential with the given variable, coefficient
 * name, order, base and indexing, with order also sizing the underlying FunctionBasis.
 */
using Extreme.Mathematics;
using Extreme.Mathematics.LinearAlgebra;
using Extreme.Mathematics.Curves;

using ExtremeAnalytics.Calculus;

namespace ExtremeAnalytics.Optimization
{
  public class ExponentialBasis: PredefinedAnalyticalBasis
  {
    #region Construction
    public ExponentialBasis(
      string vName,
      string cName,
      int order,
      double eBase,
      Indexing indexing
      ): base(order)
    {
      this.basis = new GeneralizedExponential(vName, cName, order, eBase, indexing);
      // Must follow the assignment, because CreateDerivativeData reads basis.
      CreateDerivativeData();
    }
    #endregion
  }
}
