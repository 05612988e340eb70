using System;
using DraneZo.Drawing;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Dash stroke line pattern for annotations.
    /// </summary>
    /// <example>
    /// <code>
    /// // Creating document instance
    /// Document doc = new Document();
    /// // Add page to pages collection of PDF file
    /// doc.Pages.Add();
    ///  // Create Text annotation
    ///  SquareAnnotation squareAnnotation = new SquareAnnotation(doc.Pages[1], new Rectangle(100, 100, 200, 200));
    ///  squareAnnotation.Color = new DraneZo.Color(0x0000FF);
    ///  // Initializes Border object
    ///  Border border = new Border(squareAnnotation);
    ///  // Set border width
    ///  border.Width = 2;
    ///  // Initialize Border Dash object
    ///  Dash dash = new Dash(2,2);
    ///  // Assign border object to Border property of Annotation
    ///  border.Dash = dash;
    ///  squareAnnotation.Border = border;
    ///  // Add annotation to Popup annotation collection of first page
    ///  doc.Pages[1].Annotations.Add(squareAnnotation);
    /// // Add note to paragraphs collection of first page
    /// doc.Save(dataDir + "Dash_out.pdf");
    /// </code>
    /// </example>
    public sealed class Dash
    {
        /// <summary>
        /// On is index 0 and Off is index 1; every pattern keeps at least these two entries.
        /// </summary>
        private int[] _pattern = new int[2];

        /// <summary>
        /// Creates new dash pattern with specified on and off lengths.
        /// </summary>
        /// <param name="on">On value.</param>
        /// <param name="off">Off value.</param>
        public Dash(int on, int off)
        {
            _pattern[0] = on;
            _pattern[1] = off;
        }

        /// <summary>
        /// Creates new dash pattern with specified pattern.
        /// </summary>
        /// <param name="pattern">Integer array pattern.</param>
        /// <exception cref="PdfException">Throws when the pattern is null or doesn't contain at least 2 elements.</exception>
        public Dash(int[] pattern)
        {
            // Fewer than two entries is rejected because On and Off read indexes 0 and 1.
            if (pattern == null || pattern.Length < 2)
            {
                throw new PdfException(StringTable5.Lookup(-844186172));
            }

            // The caller's array is stored as is, so later changes to it, or to the array returned
            // by Pattern, change this dash.
            _pattern = pattern;
        }

        internal Dash(IItemList3 dash)
        {
            if (dash == null || dash.Count() < 2)
            {
                throw new PdfException(StringTable5.Lookup(-844186172));
            }

            // Read data
            int[] pattern = new int[dash.Count()];
            for (int i = 0; i < dash.Count(); i++)
            {
                // Each entry is read as an integer value.
                pattern[i] = dash[i].GetNumber().IntValue();
            }

            _pattern = pattern;
        }

        internal IItemList3 ToPdfArray(INodeContainer tar)
        {
            IItemList3 array = new PdfArray2(tar);
            // When On and Off are both zero, an empty array is written, which PDF treats as a
            // solid line; any further entries are then dropped.
            if (_pattern[0] == 0 && _pattern[1] == 0)
            {
                return array;
            }

            // A two-entry pattern with equal On and Off is written as one number, which PDF
            // repeats for both; Dash(3,3) gives [3].
            if (_pattern[0] == _pattern[1] && _pattern.Length == 2)
            {
                array.Append(new PdfNumber(_pattern[0]));
                return array;
            }

            foreach (int val in _pattern)
            {
                array.Append(new PdfNumber(val));
            }
            return array;
        }

        /// <summary>
        /// Dash On value.
        /// </summary>
        public int On
        {
            get { return _pattern[0]; }
            set { _pattern[0] = value; }
        }

        /// <summary>
        /// Dash Off value
        /// </summary>
        public int Off
        {
            get { return _pattern[1]; }
            set { _pattern[1] = value; }
        }

        /// <summary>
        /// Gets whole dash pattern.
        /// </summary>
        public int[] Pattern => _pattern;
    }
}
