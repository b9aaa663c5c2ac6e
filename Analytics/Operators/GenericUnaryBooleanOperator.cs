using System;

namespace Analytics.Operators
{
    /// <summary>
    /// Class that represents a generic unary operator with a boolean return value.
    /// </summary>
    /// <typeparam name="OperandType">The operator's operand.</typeparam>
	public abstract class GenericUnaryBooleanOperator<OperandType> : GenericUnaryOperator<OperandType, Boolean>
	{ }
}
