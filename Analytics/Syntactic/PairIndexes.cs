/*
 * Stores two inclusive positions in a string, for example an opening and a closing bracket, and
 * derives the span lengths from them. Both indexes can be changed after construction, and no order
 * between them is enforced.
 */
using System;

namespace Analytics.Syntactic
{
    /// <summary>
    /// Class that represents two indexes that depicts a position of substring in a string.
    /// </summary>
    public class PairIndexes
    {
        /// <summary>
        /// The first index of the position.
        /// </summary>
        protected int index1;

        /// <summary>
        /// The second index of the position.
        /// </summary>
        protected int index2;

        #region Constructors

        /// <summary>
        /// Initialize a <see cref="PairIndexes"/> element.
        /// </summary>
        /// <param name="i1">The first index.</param>
        /// <param name="i2">The second index.</param>
        public PairIndexes(int i1, int i2)
        {
            index1 = i1;
            index2 = i2;
        }

        #endregion

        #region Properties
        /// <summary>
        /// The index pair's first element.
        /// </summary>
        public int Index1
        {
            get { return index1; }
            set { index1 = value; }
        }

        /// <summary>
        /// The index pair's second element.
        /// </summary>
        public int Index2
        {
            get { return index2; }
            set { index2 = value; }
        }

        /// <summary>
        /// The index pair's substring length.
        /// </summary>
        public int Length
        {
            // Both end positions are counted. Example: indexes 2 and 5 give 5 - 2 + 1 = 4.
            get { return index2 - index1 + 1; }
        }

        /// <summary>
        /// The index pair's substring length, not including indexes itself.
        /// </summary>
        public int LengthInside
        {
            // Leaves out both end positions, which gives the length of the text between two
            // brackets. Example: 2 and 5 give 2, adjacent indexes 3 and 4 give 0, and index2 below
            // index1 gives a negative value.
            get { return index2 - index1 - 1; }
        }

        #endregion

        #region Object overridden methods

        /// <summary>
        /// See <see cref="object.ToString"/>
        /// </summary>
        public override string ToString()
        {
            // Example: indexes 2 and 5 are formatted as "PairIndexes (2,5):4".
            return string.Format("PairIndexes ({0},{1}):{2}", index1, index2, Length);
        }

        #endregion
    }
}
