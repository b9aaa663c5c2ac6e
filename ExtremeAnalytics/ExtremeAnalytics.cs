/*
 * Declares four enums and two generic delegates for the ExtremeAnalytics namespace.
 */
using System;

namespace ExtremeAnalytics
{

    public enum Evenness { Mixed, Even, Odd }
    public enum Indexing { Increasing, Decreasing, Mixed }
    public enum LinearityType { Linear, Nonlinear }
    public enum ValueType { Scalar, Vector }

    public delegate RT Unary<IT, RT>(IT x);
    /// <summary>
    /// Builds a BaseArray of T from one T value.
    /// </summary>
    public delegate BaseArray<T> Create<T>(T a);
}
