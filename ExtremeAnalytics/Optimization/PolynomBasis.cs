/*
 * Builds a predefined basis from a Polynomial of the given order and indexing, with order also
 * sizing the FunctionBasis, then prepares its derivative formulas.
 */
using Extreme.Mathematics;
using Extreme.Mathematics.LinearAlgebra;
using Extreme.Mathematics.Curves;

using ExtremeAnalytics.Calculus;

namespace ExtremeAnalytics.Optimization
{
  public class PolynomBasis : PredefinedAnalyticalBasis
  {
    #region Construction
    public PolynomBasis(
      string vName,
      string cName,
      int order,
      Indexing indexing
      ): base(order)
    {
      this.basis = new Polynomial(vName, cName, order, indexing);
      CreateDerivativeData();
    }
    #endregion
  }
}
