/*
 * Keeps a list of derivative rules keyed by function name plus parameter count and argument count,
 * so one name can carry several rules of different shape. Every lookup, add, set and remove goes
 * through GetIndex, a linear scan that returns the first match. DerivativeContext starts empty,
 * and its UpdateDefault only clears the list. AutoDerivativeContext fills the list when it is
 * constructed: it asks NRTE's ClassFinder for descendants of FunctionalDerivative and creates one
 * instance of each sealed, non-abstract type.
 */
using System;
using System.Collections.Generic;

namespace Analytics.Derivatives
{
	/// <summary>
	/// A class that contains <see cref="FunctionalDerivative"/> and allows their management.
	/// </summary>
	public class DerivativeContext
	{
		#region Properties

        /// <summary>
        /// Functional derivatives used by this context.
        /// </summary>
		protected List<FunctionalDerivative> functions;

		/// <summary>
		/// Returns the list of the functions for this context.
		/// If this list hasn't been defined, it'll be set as new empty list.
		/// </summary>
		protected List<FunctionalDerivative> FunctionDerivatives
		{
			// The list is created on first access, so callers of this property never get null;
			// FunctionCount reads the field instead so that asking for a count does not allocate.
			get { return functions ?? (functions = new List<FunctionalDerivative>()); }
		}

		/// <summary>
		/// Gets the index of a specified function.
		/// </summary>
		/// <param name="func">Function's name.</param>
		/// <param name="pcount">Function's parameter count.</param>
		/// <param name="acount">Function's argument count.</param>
		/// <returns>The index or -1 if not found.</returns>
		protected int GetIndex(string func, int pcount, int acount)
		{
			// The count is read once before the loop. All three keys must match, so a name with
			// one argument and the same name with two arguments are separate rules; the first
			// matching index wins.
			for (int count = FunctionDerivatives.Count, i = 0; i < count; i++ )
			{
				FunctionalDerivative d = FunctionDerivatives[i];
				// Null entries are skipped instead of being dereferenced.
				if (d == null) continue;
				if (d.FunctionName == func
					&& d.ParameterCount == pcount
					&& d.ArgumentCount == acount)
					return i;
			}
			return -1;
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public DerivativeContext() { }

		#endregion

		#region Methods

		/// <summary>
		/// Gets the <see cref="FunctionalDerivative"/>.
		/// </summary>
		/// <param name="func">Function's name.</param>
		/// <param name="pcount">Function's parameter count.</param>
		/// <param name="acount">Function's argument count.</param>
		/// <returns>Function's derivative or null.</returns>
		public FunctionalDerivative this[string func, int pcount, int acount]
		{
			get
			{
				int i = GetIndex(func, pcount, acount);
				// GetIndex has already created the list through FunctionDerivatives, so the field
				// is non-null whenever i is a valid index.
				if (i >= 0) return functions[i];
				return null;
			}
		}


		/// <summary>
		/// Adds the functional derivative if isn't defined.
		/// </summary>
		/// <param name="d">The functional derivative to 'add'.</param>
		/// <returns>True if the derivative has been added, false otherwise.</returns>
		public virtual bool Add(FunctionalDerivative d)
		{
			// A rule whose name and counts are already present is refused and the existing one is
			// kept; Set is the call that replaces a rule.
			if (GetIndex(d.FunctionName, d.ParameterCount, d.ArgumentCount) >= 0) return false;
			FunctionDerivatives.Add(d);
			return true;
		}

		/// <summary>
		/// Sets the functional derivative.
		/// </summary>
		/// <param name="d">The functional derivative to 'set'.</param>
		public virtual void Set(FunctionalDerivative d)
		{
			int i = GetIndex(d.FunctionName, d.ParameterCount, d.ArgumentCount);
			// A match is overwritten at its own position, which keeps the list order; otherwise
			// the rule is appended, so Set never adds a second rule for a key that is already
			// present.
			if (i >= 0)
			{
				FunctionDerivatives[i] = d;
				return;
			}
			FunctionDerivatives.Add(d);
		}

		/// <summary>
		/// Removes the functional derivative.
		/// </summary>
		/// <param name="func">The functions's name which derivative needs to be removed.</param>
		/// <param name="pcount">The function's parameter count.</param>
		/// <param name="acount">The function's argument count.</param>
		/// <returns>True if the derivative has been removed, false otherwise.</returns>
		public virtual bool Remove(string func, int pcount, int acount)
		{
			int i = GetIndex(func, pcount, acount);
			if (i < 0) return false;
			// Only the first matching rule is removed.
			FunctionDerivatives.RemoveAt(i);
			return true;
		}

		/// <summary>
		/// Removes the functional derivative.
		/// </summary>
		/// <param name="index">The functions's index in the list, which derivative needs to be removed.</param>
		/// <returns>True if the derivative has been removed, false otherwise.</returns>
		public virtual bool Remove(int index)
		{
			// An out-of-range index returns false instead of letting RemoveAt throw
			// ArgumentOutOfRangeException.
			if (index < 0 || index >= FunctionCount) return false;
			FunctionDerivatives.RemoveAt(index);
			return true;
		}

		/// <summary>
		/// Clears all functional derivatives.
		/// </summary>
		public virtual void Clear()
		{
			FunctionDerivatives.Clear();
		}

		/// <summary>
		/// Redefines all intern functional derivatives to the context's default value.
		/// </summary>
		public virtual void UpdateDefault()
		{
			// The base context has no built-in rules, so resetting it to its defaults leaves it
			// empty.
			Clear();
		}

		#endregion

		#region Properties
		/// <summary>
		/// Gets the number of functional derivatives that this context contains.
		/// </summary>
		public int FunctionCount
		{
			get { return functions == null ? 0 : functions.Count; }
		}

		#endregion
	}

    /// <summary>
    /// A class that find all available functional derivatives in this assembly and sets them as intern functional derivatives list.
    /// </summary>
	public class AutoDerivativeContext : DerivativeContext
	{
		#region Methods

        /// <summary>
        /// Find all available functional derivatives in this assembly and sets them as intern functional derivatives list.
        /// </summary>
		protected virtual void UpdateRegisteredFunctions()
		{
			// A fresh list replaces the old one, so every rule added or set before this call is
			// discarded.
			functions = new List<FunctionalDerivative>();
			List<Type> derivativeTypes;
			// The returned number is used as the count of entries in derivativeTypes, and a count of zero
			// or less leaves the list empty.
			var count = NRTE.ClassFinder.FindAllDescendants(typeof(FunctionalDerivative), out derivativeTypes);
			if(count<=0) return;
			for (var i = 0 ; i<count ; i++)
			{
				var t = derivativeTypes[i];
				// Only sealed, concrete types are instantiated; abstract bases such as
				// BinaryParametricFunctionalDerivative are skipped, and so are concrete classes
				// that are not sealed.
				if (t.IsAbstract || !t.IsSealed) continue;
				var derivative = NRTE.ClassFinder.InstantiateClass(t) as FunctionalDerivative;
				// A type whose instance comes back null, or is not a FunctionalDerivative, is
				// skipped.
				if(derivative==null) continue;
				// Instances are appended without going through Add, so two types with the same
				// name and counts both end up in the list, and lookups return the one found first.
				functions.Add(derivative);
			}
		}

		/// <summary>
		/// Calls <see cref="UpdateRegisteredFunctions"/>.
		/// </summary>
        public override void UpdateDefault()
		{
			UpdateRegisteredFunctions();
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public AutoDerivativeContext()
		{
			// The virtual UpdateDefault is called from the constructor. A further subclass that
			// overrides it will therefore run its override before that subclass's own constructor
			// body.
			UpdateDefault();
		}

        #endregion
	}
}
