/*
 * Builds a trim mark annotation at one corner of a page's trim box. The base constructor receives
 * the page, the corner position, a mark size of 24 and the page's TrimBox. This class then
 * overrides the line length (15), offset (9), default size (24) and designated box. During
 * construction it also writes a fixed name value under a fixed key in the engine dictionary.
 */
using System;

namespace DraneZo.Annotations
{
    /// <inheritdoc />
    public sealed class TrimMarkAnnotation : CornerPrinterMarkAnnotation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TrimMarkAnnotation"/> class.
        /// </summary>
        /// <param name="page">Page where annotation will be attached.</param>
        /// <param name="position">Position of annotation.</param>
        public TrimMarkAnnotation(Page page, PrinterMarkCornerPosition position) : base(page, position, 24d, page.TrimBox)
        {
            INamedValue name = PdfObjectFactory.CreateName(StringDecoder2.GetString(1581166289));
            // The entry is replaced if the key is already present and added otherwise, so the
            // dictionary ends up with exactly one value for that key in both cases.
            if (GetEngineDict().ContainsKey(StringDecoder2.GetString(1581217983)))
            {
                GetEngineDict().Replace(StringDecoder2.GetString(1581217983), (IStreamObject)name);
                return;
            }
            GetEngineDict().Add(StringDecoder2.GetString(1581217983), (IStreamObject)name);
        }

        /// <inheritdoc />
        public override AnnotationType AnnotationType => AnnotationType.TrimMark;

        /// <inheritdoc />
        public override void Accept(AnnotationSelector visitor)
        {
            // Double dispatch calls the selector's Visit overload for this concrete annotation
            // type.
            visitor.Visit(this);
        }

        /// <inheritdoc />
        protected override double MarkLineLength => 15d;

        /// <inheritdoc />
        protected override double MarkOffset => 9d;

        /// <inheritdoc />
        protected override double DefaultMarkSize => 24d;

        /// <inheritdoc />
        protected override Rectangle DesignatedPageBox => GetPage().TrimBox;
    }
}
