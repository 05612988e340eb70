using System;
using PdfModel;

namespace DraneZo.InteractiveFeatures
{

    /// <summary>
    /// Explicit indirect destination specifies that the page's bounding box should
    /// be magnified just enough to fit the entire width and height of the box
    /// within the window.
    /// </summary>
    public sealed class FitBExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FitBExplicitDestination"/> class.
        /// </summary>
        /// <param name="page">A destination page.</param>
        public FitBExplicitDestination(Page page) :
            base(page, ExplicitDestinationType.FitB, new double[0]) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FitBExplicitDestination"/> class.
        /// </summary>
        /// <param name="document">A <see cref="Document"/> which contains required destination page.</param>
        /// <param name="pageNumber">A 1-based index of the required destination page.</param>
        /// <remarks>Obsolete.</remarks>
        [Obsolete("Use constructor without Document argument.")]
        public FitBExplicitDestination(Document document, int pageNumber) : this(pageNumber) { }


        /// <summary>
        /// Initializes a new instance of the <see cref="FitBExplicitDestination"/> class.
        /// </summary>
        /// <param name="pageNumber">A 1-based index of the required destination page.</param>
        public FitBExplicitDestination(int pageNumber) :
            base(pageNumber, ExplicitDestinationType.FitB, new double[0]) { }

        /// <summary>
        /// Wraps an existing destination array as it is, without checking its type or its length.
        /// </summary>
        internal FitBExplicitDestination(IPdfArray dest) : base(dest) { }

        /// <summary>
        /// Returns string representation of the specified destination.
        /// </summary>
        /// <returns>String representation of the specified destination.</returns>
        /// <example>
        /// "FitBExplicitDestination <c>{0}</c> FitB".FormatWith(PageNumber)
        /// </example>
        public override string ToString()
        {
            // PageNumber and the FitB keyword, for example page 3 gives "3 FitB".
            return string.Format(Culture, "{0} FitB", PageNumber);
        }
    }
}
