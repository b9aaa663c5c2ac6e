/*
 * Declares the shared vocabulary for describing operators: what each one is, where it sits
 * relative to its operands, how it groups and how many operands it takes. It also fixes the
 * delegate signatures that syntax rules, operations, literal recognizers and converters, and
 * function evaluators must match. None of the enums assign explicit values, so each member's
 * number is its declared position. Unknown is therefore 0 wherever it comes first, which makes it
 * the default of an unset field, while OperatorArity has no Unknown and defaults to Nullary.
 */
using System;
using System.Linq;
using System.Numerics;

namespace Analytics
{
    /// <summary>
    /// Operator types
    /// </summary>
    public enum OperatorType
    {
        /// <summary>
        /// Unknown operator
        /// </summary>
        Unknown, 
        
        /// <summary>
        /// No member has an explicit value, so inserting a new operator shifts the number of every
        /// later one; anything that stores or compares these values as integers would change
        /// meaning.
        /// </summary>
        And, Or, Identically, Approximately, Notequal, 
        Greater, Less, Greaterorequal, Lessorequal,
        
        /// <summary>
        /// Dot is listed with Multiply and Divide, matching the Product group of
        /// BinaryOperationType, which covers * / and the dot.
        /// </summary>
        Add, Subtract, Multiply, Divide, Dot, Power,

        /// <summary>
        /// Six arrow operators; ArrowExpression ranks every one of them at Leftarrow's precedence.
        /// </summary>
        Leftarrow, Rightarrow, Uparrow, Downarrow, Leftrightarrow, Updownarrow,

        /// <summary>
        /// This list records neither position nor arity for the remaining operators; those are
        /// described separately by the OperatorPosition and OperatorArity values.
        /// </summary>
        Not, Question, Number, Minus, Tilde, SquareRoot, Derivative, Integral, Delta, Sum, Product, Factorial, Apostrophe, Absolute,
    }

    /// <summary>
    /// Position of the operator in the expression, relative to its operand
    /// </summary>
    public enum OperatorPosition
    {
        /// <summary>
        /// Unknown position
        /// </summary>
        Unknown,
        
        /// <summary>
        /// Operator before operand
        /// </summary>
        Prefix,

        /// <summary>
        /// Operator after operand
        /// </summary>
        Postfix,
        
        /// <summary>
        /// Operator between operands
        /// </summary>
        Infix,

        /// <summary>
        /// Operator surrounds the operand
        /// </summary>
        Outfix,
    }

    /// <summary>
    /// Operator associativity
    /// </summary>
    public enum OperatorAssociativity
    {
        /// <summary>
        /// Unknown associativity
        /// </summary>
        Unknown,
        
        /// <summary>
        /// Left associativity
        /// </summary>
        Left,
        
        /// <summary>
        /// Right associativity
        /// </summary>
        Right
    }

    /// <summary>
    /// Operator arity
    /// </summary>
    public enum OperatorArity
    {
        /// <summary>
        /// Nullary operator
        /// </summary>
        Nullary, 
        
        /// <summary>
        /// Unary operator
        /// </summary>
        Unary, 
        
        /// <summary>
        /// Binary operator
        /// </summary>
        Binary
    }

    // Method and function definition

    /// <summary>
    /// Function to test the non-lexical correctness of an expression
    /// </summary>
    /// <param name="value">Expression to analyze</param>
    /// <param name="error">Error detected, if any</param>
    /// <returns>True if the value is correct</returns>
    public delegate bool SyntaxRuleFunction(string value, out SyntaxError error);
    
    /// <summary>
    /// Function to perform an operation from its operands
    /// </summary>
    /// <param name="operands">Operands of the operation</param>
    /// <returns>The result of the operation</returns>
    public delegate object OperationMethod(object[] operands);

    /// <summary>
    /// Function to check if a literal correspond to the given type
    /// </summary>
    /// <param name="literal">Literal</param>
    /// <returns>True of the literal is of the given type</returns>
    public delegate bool LiteralIs(string literal);

    /// <summary>
    /// Function to convert a literal from string
    /// </summary>
    /// <param name="literal">Literal string</param>
    /// <param name="t">Literal type</param>
    /// <returns>Literal converted</returns>
    public delegate object LiteralEvaluate(string literal, out Type t);

    /// <summary>
    /// Function to evaluate a function composition
    /// </summary>
    /// <param name="parameters">Names of the parameters</param>
    /// <param name="arguments">Actual arguments of the function</param>
    /// <returns>Result of the function</returns>
    public delegate object FunctionMethod(object[] parameters, object[] arguments);

    /// <summary>
    /// Binary operation
    /// </summary>
    /// <typeparam name="Operand1Type">Type of the first operand</typeparam>
    /// <typeparam name="Operand2Type">Type of the second operand</typeparam>
    /// <typeparam name="ReturnType">Type of return</typeparam>
    /// <param name="operand1">First operand</param>
    /// <param name="operand2">Second operand</param>
    /// <returns>The result of the operation between operand1 and operand2</returns>
    public delegate ReturnType GenericBinaryOperation<Operand1Type, Operand2Type, ReturnType>(Operand1Type operand1, Operand2Type operand2);

    /// <summary>
    /// Unary operation
    /// </summary>
    /// <typeparam name="OperandType">Type of the operand</typeparam>
    /// <typeparam name="ReturnType">Type of return</typeparam>
    /// <param name="operand">Operand</param>
    /// <returns>The result of the operation on operand</returns>
    public delegate ReturnType GenericUnaryOperation<OperandType, ReturnType>(OperandType operand);
}
