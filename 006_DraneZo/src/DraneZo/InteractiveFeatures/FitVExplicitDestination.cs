using System;
using PdfModel;

namespace DraneZo.InteractiveFeatures
{

    /// <summary>
    /// Explicit indirect destination specifies that the horizontal coordinate <see cref="Left"/> should be
    /// positioned at the left edge of the window and the contents of the page
    /// magnified just enough to fit the entire height of the page within the
    /// window.
    /// </summary>
    public sealed class FitVExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Indicates X coordinate of the left edge of the page in the default user
        /// space.
        /// </summary>
        public double Left
        {
            // The array is laid out as [page, /FitV, left]. When the left entry is missing or not
            // a number, 0 is returned.
            get
            {
                try
                {
                    return GetDestinationArray()[2].ToNumber().ToDouble();
                }
                catch (Exception)
                {
                }
                return 0.0D;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FitVExplicitDestination"/> class.
        /// </summary>
        /// <param name="page">A destination page.</param>
        /// <param name="left">Indicates X coordinate of the left edge of the page in the default user
        /// space.</param>
        public FitVExplicitDestination(Page page, double left)
            : base(page, ExplicitDestinationType.FitV, new double[] { left })
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FitVExplicitDestination"/> class.
        /// </summary>
        /// <param name="document">A <see cref="Document"/> which contains required destination page.</param>
        /// <param name="pageNumber">A 1-based index of the required destination page.</param>
        /// <param name="left">Indicates X coordinate of the left edge of the page in the default user
        /// space.</param>
        /// <remarks>Obsolete.</remarks>
        [Obsolete("Use constructor without Document argument.")]
        public FitVExplicitDestination(Document document,int pageNumber, double left)
            : this(pageNumber, left)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FitVExplicitDestination"/> class.
        /// </summary>
        /// <param name="pageNumber">A 1-based index of the required destination page.</param>
        /// <param name="left">Indicates X coordinate of the left edge of the page in the default user
        /// space.</param>
        public FitVExplicitDestination(int pageNumber, double left)
            : base(pageNumber, ExplicitDestinationType.FitV, new double[] { left })
        { }

        internal FitVExplicitDestination(IPdfArray dest) : base(dest) { }

        /// <summary>
        /// Returns string representation of the specified destination.
        /// </summary>
        /// <returns>String representation of the specified destination.</returns>
        /// <example>
        /// "FitVExplicitDestination <c>{0}</c> FitV {1}".FormatWith(PageNumber, Left)
        /// </example>
        public override string ToString()
        {
            // For example, page 2 with left 36 gives "2 FitV 36".
            return string.Format(Culture, "{0} FitV {1}", PageNumber, Left);
        }
    }
}
