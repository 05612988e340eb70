using System;
using System.Linq;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Accomplishes the trim mark annotations
    /// </summary>
    public sealed class TrimMarkAnnotation : CornerPrinterMarkAnnotation
    {
        /// <summary>
        /// The base receives a default mark size of 24 and the page's trim box.
        /// </summary>
        public TrimMarkAnnotation(Page page, PrinterMarkCornerPosition position)
            : base(page, position, 24, page.TrimBox)
        {
            INamedValue mViewStr = PdfObjectFactory.CreateValue("False");
            // The base may already have written NoView, so the key is overwritten rather than
            // added twice.
            if (GetDictionary().Contains("NoView"))
            {
                GetDictionary().Set("NoView", (PdfObject)mViewStr);
            }
            else
            {
                GetDictionary().Add("NoView", (PdfObject)mViewStr);
            }
        }

        /// <summary>
        ///  Gets Type of the annotation.
        /// </summary>
        /// <value>The annotation type.</value>
        public override AnnotationType AnnotationType
        {
            get
            {
                return AnnotationType.TrimMark;
            }
        }

        /// <summary>
        /// Used to realize visitor pattern - method accepts visitor.
        /// For more details see GoF patterns and in particular the visitor pattern
        /// </summary>
        /// <param name="visitor">instance of AnnotationSelector</param>
        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Defines the length of the lines forming marker
        /// </summary>
        protected override double MarkLineLength
        {
            // Lines start 9 units from the marked point and run 15 more, ending at 24, the default
            // mark size.
            get { return 15; }
        }

        /// <summary>
        /// Defines the offset from the marked point to start of lines forming a marker
        /// </summary>
        protected override double MarkOffset
        {
            get { return 9; }
        }

        /// <summary>
        /// Defines the default size of the mark which is used when no size is specified for annotation
        /// </summary>
        protected override double DefaultMarkSize
        {
            get { return 24; }
        }

        protected override Rectangle DesignatedPageBox
        {
            // The trim box is read from the page on each call, so later box changes are picked up.
            get { return GetPage().TrimBox; }
        }
    }
}
