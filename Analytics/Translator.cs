/*
 * Turns formula texts into compiled formulas over the translator's variables, and into the texts
 * of their derivatives. A formula is parsed, simplified, and compiled node by node: each operator
 * and function is picked by the result types of its operands among the registered operations.
 * The names Pi and e stand for their constants unless a variable takes the name.
 */
using System;
using System.Collections.Generic;
using Analytics.Derivatives;
using Analytics.Formulae;
using Analytics.Functions;
using Analytics.Operators;
using Analytics.Syntactic;
using Analytics.Variables;

namespace Analytics
{
	public class Translator
	{
		protected OperationSet operations;
		protected Dictionary<string, Variable> variables;
		protected DerivativeContext derivatives;

		/// <summary>
		/// Creates the operations the translator compiles with: every registered operator and
		/// function.
		/// </summary>
		protected virtual void RecreateOperations()
		{
			operations = new AutoOperations();
		}

		public Translator()
		{
			variables = new Dictionary<string, Variable>();
			RecreateOperations();
		}

		public Dictionary<string, Variable> Variables
		{
			get { return variables; }
		}

		/// <summary>
		/// Adds the variable, or replaces the one of the same name.
		/// </summary>
		public void Add(Variable v)
		{
			variables[v.Name] = v;
		}

		public void Add(string name, double value)
		{
			Add(new RealVariable(name, value));
		}

		public Formula BuildFormula(string text)
		{
			BaseExpression e = BaseExpression.Build(text);
			e.Simplify();
			return Compile(e.Reduce());
		}

		/// <summary>
		/// The simplified text of the derivative of the formula by the variable.
		/// </summary>
		public string Derivative(string text, string vName)
		{
			if (derivatives == null) derivatives = new AutoDerivativeContext();
			BaseExpression e = BaseExpression.Build(text);
			e.Simplify();
			BaseExpression d = e.Derivative(derivatives, vName);
			d.Simplify();
			return d.Reconstruct();
		}

		#region Compilation
		private List<Formula> CompileList(List<BaseExpression> expressions)
		{
			if (expressions == null) return null;
			List<Formula> res = new List<Formula>();
			for (int i = 0; i < expressions.Count; i++)
			{
				res.Add(Compile(expressions[i].Reduce()));
			}
			return res;
		}

		protected virtual Formula Compile(BaseExpression e)
		{
			if (e is LiteralExpression) return CompileLiteral(e.Reconstruct());
			if (e is VariableExpression) return CompileVariable(((VariableExpression)e).Name);
			if (e is IndexingExpression) return CompileItem((IndexingExpression)e);
			if (e is FunctionExpression) return CompileFunction((FunctionExpression)e);
			if (e is UnaryOperatorExpression) return CompileUnary((UnaryOperatorExpression)e);
			if (e is BinaryOperationsExpression) return CompileBinary((BinaryOperationsExpression)e);
			throw new UnsupportedExpressionTypeException(e.GetType());
		}

		private static Formula CompileLiteral(string text)
		{
			LiteralEvaluator evaluator = Parser.FindEvaluator(text);
			if (evaluator == null) throw new UnknownLiteralException(text);
			Type t;
			object value = evaluator.Evaluate(text, out t);
			return new LiteralFormula(value, t);
		}

		private Formula CompileVariable(string name)
		{
			Variable v;
			if (variables.TryGetValue(name, out v)) return new VariableFormula(v);
			if (name == Symbols.PiString) return new LiteralFormula(Math.PI, typeof(double));
			if (name == Symbols.EulerString) return new LiteralFormula(Math.E, typeof(double));
			throw new VariableNotFoundException(name);
		}

		private Formula CompileItem(IndexingExpression e)
		{
			Variable v;
			variables.TryGetValue(e.Name, out v);
			IndexedVariable iv = v as IndexedVariable;
			if (iv == null) throw new VariableNotFoundException(e.Name);
			List<Formula> indexes = CompileList(e.Indexes) ?? new List<Formula>();
			return new IndexedItemFormula(iv, indexes.ToArray());
		}

		private Formula CompileFunction(FunctionExpression e)
		{
			List<Formula> prms = CompileList(e.Parameters), args = CompileList(e.Arguments);
			Type[] pt = StructuredFormula.GetResultTypes(prms), at = StructuredFormula.GetResultTypes(args);
			Function f = operations.Functions.FindFunction(e.Name, pt, at);
			if (f == null) throw new FunctionNotFoundException(Builder.BuildFunction(e.Name, Function.TypeNames(pt), Function.TypeNames(at)));
			return new FunctionFormula(f, prms, args);
		}

		private Formula CompileUnary(UnaryOperatorExpression e)
		{
			Formula operand = Compile(e.Operand.Reduce());
			UnaryOperator op = operations.Operators.FindUnary(e.Type, operand.ResultType);
			if (op == null) throw new UnaryOperatorNotFoundException(e.Type.GetOperatorSign(), operand.ResultType);
			return new UnaryOperationFormula(op, operand);
		}

		private Formula CompileBinary(BinaryOperationsExpression e)
		{
			List<Formula> operands = CompileList(e.Operands);
			BinaryOperator[] ops = new BinaryOperator[operands.Count - 1];
			Type t = operands[0].ResultType;
			for (int i = 0; i < ops.Length; i++)
			{
				OperatorType type = e.GetOperatorType(i);
				Type u = operands[i + 1].ResultType;
				ops[i] = operations.Operators.FindBinary(type, t, u);
				if (ops[i] == null) throw new BinaryOperatorNotFoundException(type.GetOperatorSign(), t, u);
				t = ops[i].ReturnType;
			}
			return new BinaryOperationsFormula(ops, operands.ToArray());
		}
		#endregion
	}
}
