/*
 * Binds a Function to formulas for its parameters and arguments after checking both lists against
 * the function's declared counts and types. On each Calculate it evaluates the parameter formulas,
 * then the argument formulas, and passes both value arrays to the function's Calculate.
 */
using System;
using System.Collections.Generic;
using Analytics.Functions;

namespace Analytics.Formulae
{
    public class FunctionFormula : StructuredFormula
    {
        // exe steps
        protected FunctionMethod function;

        // settings
        protected int parametercount, argumentcount;
        protected Formula[] parameters, arguments;

        // runtime
        protected object[] parameterValues, argumentValues;

        public FunctionFormula(
            Function f,
            List<Formula> prms, List<Formula> args
        )
        {
            if (f == null)
            {
                throw new NULLArgumentException("Function Formula", "Function");
            }

            parametercount = f.ParameterCount;
            argumentcount = f.ArgumentCount;

            Type[] pt = GetResultTypes(prms);
            Type[] at = GetResultTypes(args);

            int ptlen = Utilities.SafeArrayLength(pt);
            int atlen = Utilities.SafeArrayLength(at);

            // Counts are checked before types, so a length mismatch reports a count error even
            // when the types also differ.
            if (ptlen != parametercount)
            {
                throw new ParameterCountException(parametercount, ptlen);
            }
            if (atlen != argumentcount)
            {
                throw new ArgumentCountException(argumentcount, atlen);
            }

            Type expected, got;
            // Declared types come first and actual result types second; the out values name the
            // required type and the offending one.
            if (!Utilities.TypesCompatible(f.ParameterTypes, pt, out expected, out got))
            {
                throw new ParameterTypeException(expected, got);
            }
            if (!Utilities.TypesCompatible(f.ArgumentTypes, at, out expected, out got))
            {
                throw new ArgumentTypeException(expected, got);
            }

            resultType = f.ResultType;
            function = new FunctionMethod(f.Calculate);

            // The value buffers are made once here and refilled on every Calculate, so the
            // function receives the same array instances each time; a null list leaves its arrays
            // unset.
            if (prms != null)
            {
                parameterValues = new object[parametercount];
                parameters = prms.ToArray();
            }
            if (args != null)
            {
                argumentValues = new object[argumentcount];
                arguments = args.ToArray();
            }
        }

        public override object Calculate()
        {
            // Parameters are evaluated before arguments, so any side effects of their formulas
            // happen in that order.
            CalculateArray(parametercount, parameters, ref parameterValues);
            CalculateArray(argumentcount, arguments, ref argumentValues);

            return function.Invoke(parameterValues, argumentValues);
        }
    }
}
