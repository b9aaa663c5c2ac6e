/*
 * Builds a predefined basis from a Fourier expansion with the given order, length l and evenness,
 * with order also sizing the function count.
 */
using Extreme.Mathematics;
using Extreme.Mathematics.LinearAlgebra;
using Extreme.Mathematics.Curves;

using ExtremeAnalytics.Calculus;

namespace ExtremeAnalytics.Optimization
{
  public class FourierBasis: PredefinedAnalyticalBasis
  {
    #region Construction
    public FourierBasis(
      string vName,
      string cName,
      int order,
      double l,
      Evenness evenness
      ): base(order)
    {
      this.basis = new Fourier(vName, cName, order, l, evenness);
      // Must follow the assignment, because CreateDerivativeData reads basis.
      CreateDerivativeData();
    }
    #endregion
  }
}
