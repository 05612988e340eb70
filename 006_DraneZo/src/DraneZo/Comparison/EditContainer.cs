/*
 * Records one difference between the compared documents: its number, the operation behind it, a
 * table flag read through IsFlagged, and the rectangles it covers. The rectangle list starts empty
 * and is returned by reference, so callers fill it through Rects.
 */
using System.Collections.Generic;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Holds difference between source documents
    /// </summary>
    public class EditContainer
    {
        private readonly int _id;
        private readonly bool _isTable;
        private readonly DiffOperation _operation;
        private readonly List<Rectangle> _rects;

        internal EditContainer(int id, DiffOperation operation, bool isTable)
        {
            _isTable = isTable;
            _id = id;
            _operation = operation;
            _rects = new List<Rectangle>();
        }

        /// <summary>
        /// Same as the three-argument constructor with the table flag set to false.
        /// </summary>
        internal EditContainer(int id, DiffOperation operation)
        {
            _isTable = false;
            _id = id;
            _operation = operation;
            _rects = new List<Rectangle>();
        }

        /// <summary>
        /// Gets the number of the edit
        /// </summary>
        public int Id
        {
            get { return this._id; }
        }

        /// <summary>
        /// Returns the isTable value given at construction; it cannot change afterwards.
        /// </summary>
        internal bool IsFlagged()
        {
            return this._isTable;
        }

        /// <summary>
        /// Gets the operation
        /// </summary>
        public DiffOperation Operation
        {
            get { return this._operation; }

        }

        /// <summary>
        /// Gets rectangles with differences
        /// </summary>
        public List<Rectangle> Rects
        {
            get { return this._rects; }
        }
    }
}
