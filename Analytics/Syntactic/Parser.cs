/*
 * Reads formula texts into expression trees. A whole text is first tried as a literal through the
 * registered literal evaluators, the real-number one first. Otherwise one left-to-right scan finds
 * the binary operators outside brackets, and the text is split at those of the lowest precedence:
 * a chain of them for left-grouping operators, at the first one for the power. A leading prefix
 * operator of a lower precedence than every such operator takes the rest of the text instead.
 * What is left is a postfix or outfix operation, a function call name[parameters](arguments), an
 * array item name[indexes] or a name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Analytics.Syntactic
{
    /// <summary>
    /// All state is static: the evaluator list and the sign tables are shared by every parse, and
    /// RegisterLiteralEvaluator changes how later texts are read.
    /// </summary>
    public static class Parser
    {
        /// <summary>
        /// The real-number evaluator sits first, so an evaluator registered later is only reached
        /// for texts that do not parse as a double.
        /// </summary>
        private static readonly List<LiteralEvaluator> evaluators =
            new List<LiteralEvaluator>() { new LiteralEvaluator(IsRealLiteral, EvaluateReal) };

        private static readonly List<string> binarySigns = Utilities.GetSigns(OperatorPosition.Infix);
        private static readonly List<string> prefixSigns = Utilities.GetSigns(OperatorPosition.Prefix);
        private static readonly List<string> postfixSigns = Utilities.GetSigns(OperatorPosition.Postfix);
        /// <summary>
        /// Only its first character is used as the bar, both to open and to close an absolute
        /// value, and Parse strips one character from each end.
        /// </summary>
        private static readonly string absoluteSign = OperatorType.Absolute.GetOperatorSign();

        #region Literals
        /// <summary>
        /// Adds an evaluator, tried after those registered before it.
        /// </summary>
        public static void RegisterLiteralEvaluator(LiteralIs li, LiteralEvaluate le)
        {
            evaluators.Add(new LiteralEvaluator(li, le));
        }

        /// <summary>
        /// The first registered evaluator that accepts the literal, or null.
        /// </summary>
        internal static LiteralEvaluator FindEvaluator(string literal)
        {
            for (int i = 0; i < evaluators.Count; i++)
            {
                if (evaluators[i].Is(literal)) return evaluators[i];
            }
            return null;
        }

        public static bool IsReal(string value, CultureInfo culture, out double x)
        {
            // NumberStyles.Float accepts surrounding spaces, a leading sign, a decimal point and
            // an exponent, so -2 and 1e-5 are whole literals; brackets are not accepted, so (2) is
            // not one.
            return double.TryParse(value, NumberStyles.Float, culture, out x);
        }

        private static bool IsRealLiteral(string literal)
        {
            double x;
            return IsReal(literal, CultureInfo.InvariantCulture, out x);
        }

        private static object EvaluateReal(string literal, out Type t)
        {
            double x;
            IsReal(literal, CultureInfo.InvariantCulture, out x);
            t = typeof(double);
            return x;
        }

        /// <summary>
        /// True when the + or - at pos follows the e or E of a number, as in 1e-5.
        /// </summary>
        public static bool IsExponentSign(string value, int pos)
        {
            // The e and at least one digit or dot must come before pos. For 1e-5 with pos 2 the e
            // is at 1 and the digit run ends at -1, so true; for x2e-1 the run stops at x, a name
            // character, so the minus follows the name x2e.
            if (pos < 2 || pos >= value.Length || (value[pos] != '+' && value[pos] != '-')) return false;
            if (value[pos - 1] != 'e' && value[pos - 1] != 'E') return false;
            int i = pos - 2;
            if (!char.IsDigit(value[i]) && value[i] != '.') return false;
            while (i >= 0 && (char.IsDigit(value[i]) || value[i] == '.')) i--;
            return i < 0 || !IsNameChar(value[i]);
        }
        #endregion

        #region Scanning
        private static bool IsNameChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }

        private static bool IsNameStart(char c)
        {
            return char.IsLetter(c) || c == '_';
        }

        /// <summary>
        /// The first sign in list order that matches wins, so a longer sign must come before a
        /// shorter one that begins it.
        /// </summary>
        private static string MatchSign(string s, int pos, List<string> signs)
        {
            for (int i = 0; i < signs.Count; i++)
            {
                if (String.CompareOrdinal(s, pos, signs[i], 0, signs[i].Length) == 0) return signs[i];
            }
            return null;
        }

        private static SyntaxException Error(string format, string text)
        {
            return new SyntaxException(new SyntaxError(String.Format(format, text)));
        }

        /// <summary>
        /// The end of the number that starts at pos, exponent included.
        /// </summary>
        private static int SkipNumber(string s, int pos)
        {
            // For 2.5e-3+x from 0: the digits and dot end at 3, the e is followed by a minus and a
            // 3, so the end is 6, on the plus. In 2ex no digit follows the e, so 1 is returned and
            // ex is then scanned as a name.
            int i = pos;
            while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
            if (i + 1 < s.Length && (s[i] == 'e' || s[i] == 'E'))
            {
                int j = i + 1;
                if ((s[j] == '+' || s[j] == '-') && j + 1 < s.Length) j++;
                if (char.IsDigit(s[j]))
                {
                    i = j;
                    while (i < s.Length && char.IsDigit(s[i])) i++;
                }
            }
            return i;
        }

        /// <summary>
        /// Finds the binary operators outside brackets and bars, with their positions, and
        /// whether the text opens with a prefix operator. Raises SyntaxException for unbalanced
        /// brackets or a missing operand, UnknownExpressionException for an unknown sign.
        /// </summary>
        private static string Scan(string s, List<int> positions, List<string> signs)
        {
            // Holds the closer each open bracket expects; an open bar pushes the bar itself.
            Stack<char> open = new Stack<char>();
            // True at the start and after an opener, separator or binary sign; binary and postfix
            // signs are only matched when it is false, prefix signs only when it is true, so the
            // minus of -x is a prefix and that of a-x is binary.
            bool expectOperand = true;
            // Only a prefix sign at position 0 is recorded; Parse decides with it whether the
            // prefix takes the whole text.
            string firstPrefix = null;
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                string sign;
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '(' || c == Builder.IndexLeftBracket)
                {
                    // Pushing the expected closer makes a mismatch, such as a round bracket closed
                    // by an index bracket, fail at the pop below.
                    open.Push(c == '(' ? ')' : Builder.IndexRightBracket);
                    expectOperand = true;
                    i++;
                }
                else if (c == ')' || c == Builder.IndexRightBracket)
                {
                    if (open.Count == 0 || open.Pop() != c) throw Error(Messages.UnbalancedBracketsFormat, s);
                    // Only a call may leave its brackets empty, as in f().
                    if (expectOperand && s.Substring(0, i).TrimEnd()[^1] != (c == ')' ? '(' : Builder.IndexLeftBracket))
                    {
                        // The nearest non-space character before the closer is not its opener, as
                        // in (a+) or f(a,), so an operand is missing.
                        throw Error(Messages.EmptyExpressionFormat, s);
                    }
                    expectOperand = false;
                    i++;
                }
                else if (c == Builder.ListSeparator && open.Count > 0)
                {
                    // Inside brackets a separator ends one item and needs an operand before it, so
                    // f(,a) fails.
                    if (expectOperand) throw Error(Messages.EmptyExpressionFormat, s);
                    expectOperand = true;
                    i++;
                }
                else if (c == absoluteSign[0] && !expectOperand && open.Count > 0 && open.Peek() == c)
                {
                    open.Pop();
                    i++;
                }
                else if (!expectOperand && (sign = MatchSign(s, i, binarySigns)) != null)
                {
                    // Signs inside brackets or bars are passed over here; their text is split when
                    // Parse works on the inner part.
                    if (open.Count == 0)
                    {
                        positions.Add(i);
                        signs.Add(sign);
                    }
                    expectOperand = true;
                    i += sign.Length;
                }
                else if (!expectOperand && (sign = MatchSign(s, i, postfixSigns)) != null)
                {
                    i += sign.Length;
                }
                else if (c == absoluteSign[0])
                {
                    open.Push(c);
                    expectOperand = true;
                    i++;
                }
                else if (expectOperand && (sign = MatchSign(s, i, prefixSigns)) != null)
                {
                    // expectOperand stays true, so several prefix signs in a row are all read as
                    // prefixes.
                    if (i == 0) firstPrefix = sign;
                    i += sign.Length;
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                {
                    i = SkipNumber(s, i);
                    expectOperand = false;
                }
                else if (IsNameChar(c))
                {
                    while (i < s.Length && IsNameChar(s[i])) i++;
                    expectOperand = false;
                }
                else
                {
                    // No branch takes this character, as with a binary sign at the start of the
                    // text that is no prefix sign.
                    throw new UnknownExpressionException(s);
                }
            }
            if (open.Count > 0) throw Error(Messages.UnbalancedBracketsFormat, s);
            // The text ended right after an opener, separator or operator, as in a+.
            if (expectOperand) throw Error(Messages.EmptyExpressionFormat, s);
            return firstPrefix;
        }

        /// <summary>
        /// The position of the bracket that closes the one at pos, or -1.
        /// </summary>
        private static int FindClosing(string s, int pos)
        {
            // Depth counts round and index brackets only, not bars; the first place where it
            // returns to 0 is the match of the opener at pos.
            int depth = 0;
            for (int i = pos; i < s.Length; i++)
            {
                if (s[i] == '(' || s[i] == Builder.IndexLeftBracket) depth++;
                else if (s[i] == ')' || s[i] == Builder.IndexRightBracket) depth--;
                if (depth == 0) return i;
            }
            return -1;
        }

        /// <summary>
        /// Parses the comma separated items of a list, outside inner brackets.
        /// </summary>
        private static List<BaseExpression> ParseList(string s)
        {
            List<BaseExpression> items = new List<BaseExpression>();
            // Blank text gives an empty list, so f() has no arguments; Scan of the enclosing text
            // has already rejected empty items between separators.
            if (s.Trim().Length == 0) return items;
            int depth = 0, start = 0;
            for (int i = 0; i <= s.Length; i++)
            {
                // The text is split at separators at depth 0 only, so those of a nested call such
                // as g(a,b) stay inside one item; the end of the text closes the last item.
                if (i == s.Length || (depth == 0 && s[i] == Builder.ListSeparator))
                {
                    items.Add(Parse(s.Substring(start, i - start)));
                    start = i + 1;
                }
                else if (s[i] == '(' || s[i] == Builder.IndexLeftBracket) depth++;
                else if (s[i] == ')' || s[i] == Builder.IndexRightBracket) depth--;
            }
            return items;
        }
        #endregion

        #region Parsing
        /// <summary>
        /// Builds the expression tree of a text.
        /// </summary>
        public static BaseExpression Parse(string text)
        {
            string s = text == null ? String.Empty : text.Trim();
            // A null text is treated as empty and raises the same error.
            if (s.Length == 0) throw Error(Messages.EmptyExpressionFormat, text);

            // The literal check comes before Scan, so a whole real number with a sign or exponent
            // becomes one literal, not a negation or a subtraction.
            if (FindEvaluator(s) != null) return new LiteralExpression(s);

            List<int> positions = new List<int>();
            List<string> signs = new List<string>();
            string prefix = Scan(s, positions, signs);

            // Only brackets around the whole text are stripped: for (a)+(b) the first bracket
            // closes at 2, not at the end, so the text is split at the plus instead.
            if (s[0] == '(' && FindClosing(s, 0) == s.Length - 1) return Parse(s.Substring(1, s.Length - 2));

            // The smallest precedence value among the top-level signs is the level to split at;
            // signs of a higher value stay inside the operand texts.
            int level = int.MaxValue;
            for (int i = 0; i < signs.Count; i++)
            {
                level = Math.Min(level, Utilities.GetOperatorPrecedence(Utilities.FindOperatorType(signs[i], OperatorPosition.Infix)));
            }
            int prefixLevel = prefix == null ? int.MaxValue
                : Utilities.GetOperatorPrecedence(Utilities.FindOperatorType(prefix, OperatorPosition.Prefix));

            // On a tie the prefix wins and takes the rest of the text as its operand.
            if (signs.Count > 0 && level < prefixLevel)
            {
                return ParseBinary(s, positions, signs, level);
            }
            if (prefix != null)
            {
                OperatorType t = Utilities.FindOperatorType(prefix, OperatorPosition.Prefix);
                return new UnaryOperatorExpression(s, t, Parse(s.Substring(prefix.Length)));
            }
            // Postfix signs are tried in list order against the end of the text, and the first one
            // that ends it is stripped.
            for (int i = 0; i < postfixSigns.Count; i++)
            {
                if (s.EndsWith(postfixSigns[i], StringComparison.Ordinal))
                {
                    OperatorType t = Utilities.FindOperatorType(postfixSigns[i], OperatorPosition.Postfix);
                    return new UnaryOperatorExpression(s, t, Parse(s.Substring(0, s.Length - postfixSigns[i].Length)));
                }
            }
            if (s.Length > 1 && s.StartsWith(absoluteSign, StringComparison.Ordinal) && s.EndsWith(absoluteSign, StringComparison.Ordinal))
            {
                return new UnaryOperatorExpression(s, OperatorType.Absolute, Parse(s.Substring(1, s.Length - 2)));
            }
            return ParseName(s);
        }

        private static BaseExpression ParseBinary(string s, List<int> positions, List<string> signs, int level)
        {
            // Operands are the texts between the signs of the split level, parsed again for the
            // signs inside them; the type of the first split sign alone picks the expression class
            // through BinaryTypeOf, while operators keeps every exact sign.
            List<BaseExpression> operands = new List<BaseExpression>();
            List<string> operators = new List<string>();
            OperatorType first = OperatorType.Unknown;
            int start = 0;
            for (int i = 0; i < signs.Count; i++)
            {
                OperatorType t = Utilities.FindOperatorType(signs[i], OperatorPosition.Infix);
                if (Utilities.GetOperatorPrecedence(t) != level) continue;
                if (first == OperatorType.Unknown) first = t;
                operands.Add(Parse(s.Substring(start, positions[i] - start)));
                operators.Add(signs[i]);
                start = positions[i] + signs[i].Length;
                // The power groups to the right: a^b^c is a^(b^c).
                if (t == OperatorType.Power) break;
            }
            operands.Add(Parse(s.Substring(start)));
            return BaseExpression.CreateBinaryExpression(s, BinaryOperationsExpression.BinaryTypeOf(first), operators, operands);
        }

        private static BaseExpression ParseName(string s)
        {
            // A name starts with a letter or underscore, so text such as 2x, which no other rule
            // took, is unknown.
            if (!IsNameStart(s[0])) throw new UnknownExpressionException(s);
            int i = 0;
            while (i < s.Length && IsNameChar(s[i])) i++;
            string name = s.Substring(0, i);
            if (i == s.Length) return new VariableExpression(s);

            List<BaseExpression> indexes = null;
            if (s[i] == Builder.IndexLeftBracket)
            {
                int j = FindClosing(s, i);
                indexes = ParseList(s.Substring(i + 1, j - i - 1));
                i = j + 1;
                if (i == s.Length) return new IndexingExpression(s, name, indexes);
            }
            // The call brackets must close at the very end, so f(a)b and f(a)(b) are unknown; with
            // an index list before them the call gets parameters, otherwise its parameters are
            // null.
            if (s[i] == '(' && FindClosing(s, i) == s.Length - 1)
            {
                List<BaseExpression> args = ParseList(s.Substring(i + 1, s.Length - i - 2));
                return new FunctionExpression(s, name, indexes, args);
            }
            throw new UnknownExpressionException(s);
        }
        #endregion
    }
}
