/*
 * Writes the texts of formula parts: function calls name[parameters](arguments), array items
 * name[indexes], and unary and binary operations. The Parser reads the same forms back.
 */
using System;
using System.Collections.Generic;

namespace Analytics.Syntactic
{
    public static class Builder
    {
        internal const char IndexLeftBracket = '[', IndexRightBracket = ']', ListSeparator = ',';

        private static string Join(List<string> items)
        {
            return items == null ? String.Empty : String.Join(ListSeparator.ToString(), items);
        }

        private static string Bracket(string s)
        {
            return Symbols.FunctionLeftBracket + s + Symbols.FunctionRightBracket;
        }

        /// <summary>
        /// A function call; the parameters, when there are any, stand in index brackets between
        /// the name and the arguments, as in log[2](x).
        /// </summary>
        public static string BuildFunction(string name, List<string> prms, List<string> args)
        {
            string res = name;
            if (prms != null && prms.Count > 0)
            {
                res += BuildArrayIndexes(prms);
            }
            return res + Bracket(Join(args));
        }

        /// <summary>
        /// Operands and signs in turn; an operand whose entry in bracketed is true is put in
        /// brackets.
        /// </summary>
        public static string BuildBinaryOperations(List<string> operands, List<string> signs, List<bool> bracketed)
        {
            string res = String.Empty;
            for (int i = 0; i < operands.Count; i++)
            {
                if (i > 0) res += signs[i - 1];
                bool b = bracketed != null && bracketed[i];
                res += b ? Bracket(operands[i]) : operands[i];
            }
            return res;
        }

        public static string BuildUnaryOperation(string sign, string operand, OperatorPosition position, bool bracketed)
        {
            if (bracketed) operand = Bracket(operand);
            switch (position)
            {
                case OperatorPosition.Postfix: return operand + sign;
                case OperatorPosition.Outfix: return sign + operand + sign;
                default: return sign + operand;
            }
        }

        public static string BuildArrayItem(string name, List<string> indexes)
        {
            return name + BuildArrayIndexes(indexes);
        }

        public static string BuildArrayIndexes(List<string> indexes)
        {
            return IndexLeftBracket + Join(indexes) + IndexRightBracket;
        }
    }
}
