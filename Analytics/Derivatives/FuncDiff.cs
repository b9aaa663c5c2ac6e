using Analytics.Syntactic;

namespace Analytics.Derivatives
{
    /// <summary>
    /// Function to perform the derivative of a functional expression
    /// </summary>
    /// <param name="function">Function to differentiate</param>
    /// <returns>Derivative of the function</returns>
    public delegate BaseExpression FuncDiff(FunctionExpression function);
}
