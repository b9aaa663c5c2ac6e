/*
 * Holds an opening and a closing character. Counter reports whether a given character opens the
 * pair, closes it or does neither, so a caller can track nesting depth by adding up the results
 * across a string. Equality compares both characters by value, and the operators, Equals and
 * GetHashCode all follow that rule.
 */
using System;

namespace Analytics.Syntactic
{
	/// <summary>
	/// Class that represents a symbol pair.
	/// </summary>
	public class SymbolPair
	{
		/// <summary>
		/// The symbol that opens.
		/// </summary>
		protected char opening;

		/// <summary>
		/// The symbol that closes.
		/// </summary>
		protected char closing;

		#region Constructors

		/// <summary>
		/// Initialize a symbols pair.
		/// </summary>
		/// <param name="c1">The opening symbol.</param>
		/// <param name="c2">The closing symbol.</param>
		public SymbolPair(char c1, char c2)
		{
			opening = c1;
			closing = c2;
		}

		#endregion

		#region Properties
		/// <summary>
		/// Gets the pair's opening symbol.
		/// </summary>
		public char Opening
		{
			get { return opening; }
		}

		/// <summary>
		/// Gets the pair's closing symbol.
		/// </summary>
		public char Closing
		{
			get { return closing; }
		}
		#endregion

		#region Methods

		/// <summary>
		/// Function that determines if the symbol c is the pair's opening character or its
		/// closing one.
		/// </summary>
		/// <param name="c">A character.</param>
		/// <returns>1 if the character matches with the opening one, -1 if it matches with the closing one, 0 if it matches with none.</returns>
		public int Counter(char c)
		{
			// Opening is tested first, so if both characters are the same, every occurrence counts
			// as +1. Example: for '(' and ')', the characters of "(a)" give 1 + 0 - 1 = 0, which
			// means the brackets are balanced.
			if (c == opening)
				return 1;
			if (c == closing)
				return -1;
			return 0;
		}

		#endregion 
		
		#region Pair and Object overridden methods
		/// <summary>
		/// Determines if two <see cref="SymbolPair"/> objects are equals.
		/// </summary>
		/// <param name="p1">The first <see cref="SymbolPair"/> object.</param>
		/// <param name="p2">The second <see cref="SymbolPair"/> object.</param>
		/// <returns>True if they're equals, false if not.</returns>
		public static bool operator ==(SymbolPair p1, SymbolPair p2)
		{
			// Both operands are cast to object so that the null checks do not call this operator
			// again. Two nulls are equal, and exactly one null is unequal.
			if ((object)p1 == null && (object)p2 == null) return true;
			if ((object)p1 == null || (object)p2 == null) return false;
			return (p1.Opening == p2.Opening) && (p1.Closing == p2.Closing);
		}

		/// <summary>
		/// Determines if two <see cref="SymbolPair"/> objects are not equals.
		/// </summary>
		/// <param name="p1">The first <see cref="SymbolPair"/> object.</param>
		/// <param name="p2">The second <see cref="SymbolPair"/> object.</param>
		/// <returns>True if they're not equals, false if not.</returns>
		public static bool operator !=(SymbolPair p1, SymbolPair p2)
		{
			// Defined through == so the two operators can never disagree.
			return !(p1 == p2);
		}

		/// <summary>
		/// See <see cref="object.ToString"/>
		/// </summary>
		/// <returns>The <see cref="SymbolPair"/> formatted in a string object.</returns>
		public override string ToString()
		{
			// Example: the pair '(' and ')' gives "()".
			return opening.ToString() + closing.ToString();
		}

		/// <summary>
		/// See <see cref="object.Equals(object)"/>
		/// </summary>
		/// <param name="obj">An object to compare.</param>
		/// <returns>True if the object is the same than the <see cref="SymbolPair"/>, false if not.</returns>
		public override bool Equals(object obj)
		{
			// The as cast turns any object that is not a SymbolPair into null, and == then reports
			// it unequal because this is never null.
			return (obj as SymbolPair == this);
		}

		/// <summary>
		/// See <see cref="object.GetHashCode"/>
		/// </summary>
		/// <returns>A hash code.</returns>
		public override int GetHashCode()
		{
			// Combining the two hashes with OR gives equal pairs the same hash; the swapped pair
			// and any pair whose bits OR to the same value also collide.
			return opening.GetHashCode() | closing.GetHashCode();
		}
		#endregion	
	}
}
