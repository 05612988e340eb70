/*
 * Holds the settings for one comparison as plain properties: an extraction area, a table exclusion
 * flag, two arrays of excluded rectangles and an edit operation order, all stored as given without
 * checks.
 */
using System;
using DraneZo;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Provides options for comparison
    /// </summary>
    public class ComparisonOptions
    {
        private Rectangle _extractionArea;
        private bool _excludeTables;
        private Rectangle[] _excludeAreas1;
        private Rectangle[] _excludeAreas2;
        private EditOperationsOrder _editOperationsOrder;

        /// <summary>
        /// Only the edit order gets an explicit starting value; the area and both exclude arrays
        /// start null and ExcludeTables starts false.
        /// </summary>
        public ComparisonOptions()
        {
           EditOperationsOrder = EditOperationsOrder.DeleteFirst;
        }

        public Rectangle ExtractionArea
        {
            get { return this._extractionArea; }
            set { this._extractionArea = value; }
        }


        public bool ExcludeTables
        {
            get { return this._excludeTables; }
            set { this._excludeTables = value; }
        }
        /// <summary>
        /// The array is kept by reference, so changing its elements later also changes these
        /// options.
        /// </summary>
        public Rectangle[] ExcludeAreas1
        {
            get { return this._excludeAreas1; }
            set { this._excludeAreas1 = value; }
        }


        public Rectangle[] ExcludeAreas2
        {
            get { return this._excludeAreas2; }
            set { this._excludeAreas2 = value; }
        }

        public EditOperationsOrder EditOperationsOrder
        {
            get { return this._editOperationsOrder; }
            set { this._editOperationsOrder = value; }
        }
    }
}
