using System;
using PdfModel;

namespace DraneZo.InteractiveFeatures
{
    /// <summary>
    /// Explicit indirect destination specifies that the specified page should be displayed
    /// such that its contents fit the window.
    /// </summary>
    public sealed class FitExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FitExplicitDestination"/> class.
        /// </summary>
        /// <param name="page">A destination page.</param>
        public FitExplicitDestination(Page page) :
            base(page, ExplicitDestinationType.Fit, new double[0]) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FitExplicitDestination"/> class.
        /// </summary>
        /// <param name="document">A <see cref="Document"/> which contains required destination page.</param>
        /// <param name="pageNumber">A 1-based index of the required destination page.</param>
        /// <remarks>Obsolete.</remarks>
        [Obsolete("Use constructor without Document argument.")]
        public FitExplicitDestination(Document document, int pageNumber) : this(pageNumber) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FitExplicitDestination"/> class.
        /// </summary>
        /// <param name="pageNumber">A 1-based index of the required destination page.</param>
        public FitExplicitDestination(int pageNumber) :
            base(pageNumber, ExplicitDestinationType.Fit, new double[0]) { }

        internal FitExplicitDestination(IPdfArray dest) : base(dest) { }

        #region public

        /// <summary>
        /// Returns string representation of the specified destination.
        /// </summary>
        /// <returns>String representation of the specified destination.</returns>
        /// <example>
        /// "FitExplicitDestination <c>{0}</c> Fit".FormatWith(PageNumber)
        /// </example>
        public override string ToString()
        {
            // PageNumber and the fit keyword, for example page 3 gives "3 Fit".
            return string.Format(Culture, "{0} Fit", PageNumber);
        }
        #endregion
    }
}
