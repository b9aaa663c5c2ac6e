// Stands in for the outside numerics library that the project calls: a small working
// replacement written for this project, with only the members the project uses.

namespace Extreme.Mathematics.LinearAlgebra
{
    /// <summary>A vector that stores all its elements; Vector.Create makes these.</summary>
    public class DenseVector<T> : Vector<T>
    {
        internal DenseVector(T[] items) : base(items)
        {
        }
    }
}
