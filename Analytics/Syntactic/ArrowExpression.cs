/*
 * Specializes the shared binary-operation expression for arrow operators by supplying its
 * precedence and its binary type as overrides. The constructor passes the source text, operator
 * strings and operands straight to the base class. Differentiation never gives a real derivative,
 * and Simplify only recurses into the operands, so the arrow chain itself stays as written.
 */
using System;
using System.Collections.Generic;
using Analytics.Derivatives;

namespace Analytics.Syntactic
{
    /// <summary>
    /// Expression class for arrows
    /// </summary>
    public class ArrowExpression : BinaryOperationsExpression
    {
        protected override int GetPrecedence()
        {
            // Returns the Leftarrow precedence whatever arrow strings the operator list holds, so
            // a chain mixing different arrows is ranked as one level.
            return Utilities.GetOperatorPrecedence( OperatorType.Leftarrow );
        }

        protected override BinaryOperationType GetBinaryType()
        {
            return BinaryOperationType.Arrow;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="aValue">String source</param>
        /// <param name="theOperators">Operators</param>
        /// <param name="theOperands">Operands</param>
        public ArrowExpression(string aValue, System.Collections.Generic.List<string> theOperators, System.Collections.Generic.List<BaseExpression> theOperands)
                    : base(aValue, theOperators, theOperands)
        { }

        #region BaseExpression OVERRIDE

        /// <summary>
        /// Derivative of the expression
        /// </summary>
        /// <param name="context">Derivative context</param>
        /// <param name="vName">Variable</param>
        /// <returns>Derivative expression</returns>
        public override BaseExpression Derivative(DerivativeContext context, string vName)
        {
            // A missing or empty operand list yields null rather than zero, so callers must handle
            // a null derivative.
            if (operands == null || operands.Count == 0)
                return null;

            // Tested before the throw so that an arrow term free of vName, such as one over x when
            // differentiating by y, still gives zero.
            if ( !DependsOn( vName ) )
                return LiteralExpression.Zero;

            // Any arrow containing vName ends differentiation with this exception instead of
            // returning a partial result.
            throw new OperationsDerivativeException( BinaryType );
        }

        /// <summary>
        /// Simplification of the expression, only the operands are simplified
        /// </summary>
        public override void Simplify()
        {
            SimplifyOperands();
        }

        #endregion
    }
}
