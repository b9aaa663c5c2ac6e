namespace ExtremeAnalytics.Evaluation
{
	using Analytics;
	using Analytics.Syntactic;
	using Analytics.Functions;
	using ExtremeAnalytics.Evaluation;

	/// <summary>
	/// Translator that registers real and complex operators and functions.
	/// </summary>
	public class Translator
		: BaseTranslator
	{
		/// <summary>
		/// Runs once per application domain before the first Translator is used, so complex
		/// literals are recognised by the parser before any expression is translated.
		/// </summary>
		static Translator()
		{
			// The first delegate decides whether a literal is complex and the second produces its
			// value; both parse with the invariant culture.
			Parser.RegisterLiteralEvaluator(
				Literals.IsComplex,
				Literals.EvaluateComplex);
		}

		#region Registration methods
		/// <summary>
		/// Registers symbolic operations corresponding to operators.
		/// </summary>
		///
		protected virtual void RegisterOperators()
		{
			// Real types
			Registrator registrator
				= new RealOperatorRegistrator();
			// Real operators are registered first, ahead of the complex ones, in the shared
			// operations table.
			registrator.Register(operations);

			// Complex types
			registrator = new ComplexOperatorRegistrator();
			// Complex operators are added to the same table after the real ones, so both kinds
			// coexist for mixed expressions.
			registrator.Register(operations);
		}

		/// <summary>
		/// Registers symbolic operations corresponding to functions.
		/// </summary>
		protected virtual void RegisterFunctions()
		{
			// Real types
			Registrator registrator
				= new RealFunctionRegistrator();
			// Real functions are registered before complex functions, keeping the same order as
			// the operators.
			registrator.Register(operations);

			// Complex types
			registrator = new ComplexFunctionRegistrator();
			// Complex functions such as Re, Im, abs and the log variants are added here, beside
			// the real versions of the same names.
			registrator.Register(operations);
		}

		/// <summary>
		/// Registers all known operations and variations.
		/// </summary>
		protected override void RecreateOperations()
		{
			// The base operations are created first so that the real and complex registrations
			// below extend them rather than being overwritten.
			base.RecreateOperations();

			// Operators are registered before functions; an override of either method should keep
			// this order.
			RegisterOperators();
			RegisterFunctions();
		}
		#endregion
	}
}
