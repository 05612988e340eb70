using System;
using PdfModel;

namespace DraneZo.InteractiveFeatures
{

    /// <summary>
    /// Explicit indirect destination specifies that the vertical coordinate <see cref="Top"/> of the
    /// page should be positioned at the top edge of the window and the contents
    /// of the page magnified just enough to fit the entire width of its bounding
    /// box within the window.
    /// </summary>
    public sealed class FitBHExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Indicates Y coordinate of the top edge of the page in the default user
        /// space.
        /// </summary>
        public double Top
        {
            // The array is laid out as [page, /FitBH, top]. When the top entry is missing or not a
            // number, 0 is returned.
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
        /// Initializes a new instance of the <see cref="FitBHExplicitDestination"/> class.
        /// </summary>
        /// <param name="page">A destination page.</param>
        /// <param name="top">Indicates Y coordinate of the hop edge of the page in the default user
        /// space.</param>
        public FitBHExplicitDestination(Page page, double top)
            : base(page, ExplicitDestinationType.FitBH, new double[] { top })
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FitBHExplicitDestination"/> class.
        /// </summary>
        /// <param name="document">A <see cref="Document"/> which contains required destination page.</param>
        /// <param name="pageNumber">A 1-based index of the required destination page.</param>
        /// <param name="top">Indicates Y coordinate of the hop edge of the page in the default user
        /// space.</param>
        /// <remarks>Obsolete.</remarks>
        [Obsolete("Use constructor without Document argument.")]
        public FitBHExplicitDestination(Document document, int pageNumber, double top) : this(pageNumber, top) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FitBHExplicitDestination"/> class.
        /// </summary>
        /// <param name="pageNumber">A 1-based index of the required destination page.</param>
        /// <param name="top">Indicates Y coordinate of the hop edge of the page in the default user
        /// space.</param>
        public FitBHExplicitDestination(int pageNumber, double top) :
            base(pageNumber, ExplicitDestinationType.FitBH, new double[] { top }) { }

        internal FitBHExplicitDestination(IPdfArray dest) : base(dest) { }

        /// <summary>
        /// Returns string representation of the specified destination.
        /// </summary>
        /// <returns>String representation of the specified destination.</returns>
        /// <example>
        /// "FitBHExplicitDestination <c>{0}</c> FitBH {1}".FormatWith(PageNumber, Top)
        /// </example>
        public override string ToString()
        {
            // For example, page 1 with top 700 gives "1 FitBH 700".
            return string.Format(Culture, "{0} FitBH {1}", PageNumber, Top);
        }
    }
}
