using System;
using PdfModel;

namespace DraneZo.InteractiveFeatures
{

    /// <summary>
    /// Explicit indirect destination specifies that the left, bottom, right, and top coordinates of the
    /// specified rectangle (in default user space) should be displayed entirely
    /// within the window.
    /// </summary>
    public sealed class FitRExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Indicates X coordinate of the left edge of the displayed rectangle in the default user
        /// space.
        /// </summary>
        public double Left
        {
            // Entry 2 of the destination array is the first number after the page and the FitR
            // type name. A missing or non-numeric entry gives 0 instead of an exception.
            get
            {
                try
                {
                    // The array is laid out as [page, /FitR, left, bottom, right, top], so left is
                    // at index 2 and top at index 5.
                    return GetDestinationArray()[2].ToNumber().ToDouble();
                }
                catch (Exception)
                {
                }
                return 0.0D;
            }
        }

        /// <summary>
        /// Indicates Y coordinate of the bottom edge of the displayed rectangle in the default user
        /// space.
        /// </summary>
        public double Bottom
        {
            get
            {
                try
                {
                    return GetDestinationArray()[3].ToNumber().ToDouble();
                }
                catch (Exception)
                {
                }
                return 0.0D;
            }
        }

        /// <summary>
        /// Indicates X coordinate of the right edge of the displayed rectangle in the default user
        /// space.
        /// </summary>
        public double Right
        {
            get
            {
                try
                {
                    return GetDestinationArray()[4].ToNumber().ToDouble();
                }
                catch (Exception)
                {
                }
                return 0.0D;
            }
        }

        /// <summary>
        /// Indicates Y coordinate of the top edge of the displayed rectangle in the default user
        /// space.
        /// </summary>
        public double Top
        {
            get
            {
                try
                {
                    return GetDestinationArray()[5].ToNumber().ToDouble();
                }
                catch (Exception)
                {
                }
                return 0.0D;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FitRExplicitDestination"/> class.
        /// </summary>
        /// <param name="page">A destination page.</param>
        /// <param name="left">Indicates X coordinate of the left edge of the rectangle in the default user
        /// space.</param>
        /// <param name="bottom">Indicates Y coordinate of the bottom edge of the rectangle in the default user
        /// space.</param>
        /// <param name="right">Indicates X coordinate of the right edge of the rectangle in the default user
        /// space.</param>
        /// <param name="top">Indicates Y coordinate of the top edge of the rectangle in the default user
        /// space.</param>
        public FitRExplicitDestination(Page page, double left, double bottom,
            double right, double top)
            : base(page, ExplicitDestinationType.FitR, new double[] { left, bottom, right, top })
        { }


        /// <summary>
        /// Initializes a new instance of the <see cref="FitRExplicitDestination"/> class.
        /// </summary>
        /// <param name="document">A <see cref="Document"/> which contains required destination page.</param>
        /// <param name="pageNumber">A 1-based index of the required destination page.</param>
        /// <param name="left">Indicates X coordinate of the left edge of the rectangle in the default user
        /// space.</param>
        /// <param name="bottom">Indicates Y coordinate of the bottom edge of the rectangle in the default user
        /// space.</param>
        /// <param name="right">Indicates X coordinate of the right edge of the rectangle in the default user
        /// space.</param>
        /// <param name="top">Indicates Y coordinate of the top edge of the rectangle in the default user
        /// space.</param>
        /// <remarks>Obsolete.</remarks>
        [Obsolete("Use constructor without Document argument.")]
        public FitRExplicitDestination(Document document, int pageNumber, double left, double bottom,
            double right, double top)
            : this(pageNumber, left, bottom, right, top)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FitRExplicitDestination"/> class.
        /// </summary>
        /// <param name="pageNumber">A 1-based index of the required destination page.</param>
        /// <param name="left">Indicates X coordinate of the left edge of the rectangle in the default user
        /// space.</param>
        /// <param name="bottom">Indicates Y coordinate of the bottom edge of the rectangle in the default user
        /// space.</param>
        /// <param name="right">Indicates X coordinate of the right edge of the rectangle in the default user
        /// space.</param>
        /// <param name="top">Indicates Y coordinate of the top edge of the rectangle in the default user
        /// space.</param>
        public FitRExplicitDestination(int pageNumber, double left, double bottom,
            double right, double top)
            : base(pageNumber, ExplicitDestinationType.FitR, new double[] { left, bottom, right, top })
        { }

        internal FitRExplicitDestination(IPdfArray dest) : base(dest) { }

        /// <summary>
        /// Returns string representation of the specified destination.
        /// </summary>
        /// <returns>String representation of the specified destination.</returns>
        /// <example>
        /// "FitRExplicitDestination <c>{0}</c> FitR {1} {2} {3} {4}".FormatWith(PageNumber, Left, Bottom, Right, Top)
        /// </example>
        public override string ToString()
        {
            // For example, page 2 with the rectangle 10, 20, 300, 400 gives "2 FitR 10 20 300
            // 400". A coordinate that cannot be read appears as 0.
            return string.Format(Culture, "{0} FitR {1} {2} {3} {4}", PageNumber, Left, Bottom, Right, Top);
        }
    }
}
