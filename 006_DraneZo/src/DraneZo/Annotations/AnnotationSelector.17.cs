using System.Collections.Generic;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Collects annotations whose type matches the type of the sample annotation
    /// </summary>
    public sealed class AnnotationSelector : IAnnotationVisitor
    {
        /// <summary>
        /// Only grows. The selector never clears it, so reusing one instance for a second walk
        /// appends to the results of the first. Selected hands out this same list rather than a
        /// copy, so edits a caller makes through it change it directly.
        /// </summary>
        internal List<Annotation> Matches;

        /// <summary>
        /// This is a mutable internal field. Assigning it between visits changes which types match
        /// from then on, while earlier matches stay in the list.
        /// </summary>
        internal Annotation Sample;

        /// <summary>
        /// Class constructor
        /// </summary>
        public AnnotationSelector() : this(null)
        {
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="annotation">Initial annotation</param>
        public AnnotationSelector(Annotation annotation)
        {
            // Created here so Selected is never null, even when no sample is given and nothing can
            // match.
            Matches = new List<Annotation>();
            // May be null, since the parameterless constructor passes null. Every type test below
            // is then false and the list stays empty however many annotations are visited.
            this.Sample = annotation;
        }

        /// <summary>
        /// List of selected annotations
        /// </summary>
        public IList<Annotation> Selected => this.Matches;

        /// <summary>
        /// Visits link annotation
        /// </summary>
        /// <param name="link">Link annotation</param>
        public void Visit(LinkAnnotation link)
        {
            // The test is on the sample's runtime type, not on the visited annotation. A pattern
            // test with "is" is also true when the sample's type derives from the checked type, so
            // such a sample gathers annotations of the base type's overload as well as its own.
            // The same annotation visited twice is added twice, because nothing removes
            // duplicates.
            if (this.Sample is LinkAnnotation)
                this.Selected.Add(link);
        }

        /// <summary>
        /// Visits file attachment annotation
        /// </summary>
        /// <param name="attachment">Attachment annotation</param>
        public void Visit(FileAttachmentAnnotation attachment)
        {
            // Every overload repeats one rule for its own parameter type. The sample's type alone
            // decides which overloads may add, and the visited annotation is added without any
            // further check of its own state.
            if (this.Sample is FileAttachmentAnnotation)
                this.Selected.Add(attachment);
        }

        /// <summary>
        /// Visits text annotation
        /// </summary>
        /// <param name="text">Text annotation</param>
        public void Visit(TextAnnotation text)
        {
            if (this.Sample is TextAnnotation)
                this.Selected.Add(text);
        }

        /// <summary>
        /// Visits redaction annotation
        /// </summary>
        /// <param name="redact">Redaction annotation</param>
        public void Visit(RedactionAnnotation redact)
        {
            if (this.Sample is RedactionAnnotation)
                this.Selected.Add(redact);
        }

        /// <summary>
        /// Visits free text annotation
        /// </summary>
        /// <param name="freetext">Free text annotation</param>
        public void Visit(FreeTextAnnotation freetext)
        {
            if (this.Sample is FreeTextAnnotation)
                this.Selected.Add(freetext);
        }

        /// <summary>
        /// Visits highlight annotation
        /// </summary>
        /// <param name="highlight">Highlight annotation</param>
        public void Visit(HighlightAnnotation highlight)
        {
            if (this.Sample is HighlightAnnotation)
                this.Selected.Add(highlight);
        }

        /// <summary>
        /// Visits underline annotation
        /// </summary>
        /// <param name="underline">Underline annotation</param>
        public void Visit(UnderlineAnnotation underline)
        {
            if (this.Sample is UnderlineAnnotation)
                this.Selected.Add(underline);
        }

        /// <summary>
        /// Visits strike out annotation
        /// </summary>
        /// <param name="strikeOut">Strike out annotation</param>
        public void Visit(StrikeOutAnnotation strikeOut)
        {
            if (this.Sample is StrikeOutAnnotation)
                this.Selected.Add(strikeOut);
        }

        /// <summary>
        /// Visits squiggly annotation
        /// </summary>
        /// <param name="squiggly">Squiggly annotation</param>
        public void Visit(SquigglyAnnotation squiggly)
        {
            if (this.Sample is SquigglyAnnotation)
                this.Selected.Add(squiggly);
        }

        /// <summary>
        /// Visits popup annotation
        /// </summary>
        /// <param name="popup">Popup annotation</param>
        public void Visit(PopupAnnotation popup)
        {
            // Same rule as the other overloads. A popup is collected only when the sample itself
            // is a popup annotation, not when it belongs to another annotation that is being
            // collected.
            if (this.Sample is PopupAnnotation)
            this.Selected.Add(popup);
        }

        /// <summary>
        /// Visits line annotation
        /// </summary>
        /// <param name="line">Line annotation</param>
        public void Visit(LineAnnotation line)
        {
            if (this.Sample is LineAnnotation)
                this.Selected.Add(line);
        }

        /// <summary>
        /// Visits circle annotation
        /// </summary>
        /// <param name="circle">Circle annotation</param>
        public void Visit(CircleAnnotation circle)
        {
            if (this.Sample is CircleAnnotation)
                this.Selected.Add(circle);
        }

        /// <summary>
        /// Visits square annotation
        /// </summary>
        /// <param name="square">Square annotation</param>
        public void Visit(SquareAnnotation square)
        {
            if (this.Sample is SquareAnnotation)
                this.Selected.Add(square);
        }

        /// <summary>
        /// Visits ink annotation
        /// </summary>
        /// <param name="ink">Ink annotation</param>
        public void Visit(InkAnnotation ink)
        {
            if (this.Sample is InkAnnotation)
                this.Selected.Add(ink);
        }

        /// <summary>
        /// Visits polyline annotation
        /// </summary>
        /// <param name="polyline">Polyline annotation</param>
        public void Visit(PolylineAnnotation polyline)
        {
            if (this.Sample is PolylineAnnotation)
                this.Selected.Add(polyline);
        }

        /// <summary>
        /// Visits polygon annotation
        /// </summary>
        /// <param name="polygon">Polygon annotation</param>
        public void Visit(PolygonAnnotation polygon)
        {
            if (this.Sample is PolygonAnnotation)
                this.Selected.Add(polygon);
        }

        /// <summary>
        /// Visits caret annotation
        /// </summary>
        /// <param name="caret">Caret annotation</param>
        public void Visit(CaretAnnotation caret)
        {
            if (this.Sample is CaretAnnotation)
                this.Selected.Add(caret);
        }

        /// <summary>
        /// Visits stamp annotation
        /// </summary>
        /// <param name="stamp">Stamp annotation</param>
        public void Visit(StampAnnotation stamp)
        {
            if (this.Sample is StampAnnotation)
                this.Selected.Add(stamp);
        }

        /// <summary>
        /// Visits widget annotation
        /// </summary>
        /// <param name="widget">Widget annotation</param>
        public void Visit(WidgetAnnotation widget)
        {
            if (this.Sample is WidgetAnnotation)
                this.Selected.Add(widget);
        }

        /// <summary>
        /// Visits watermark annotation
        /// </summary>
        /// <param name="watermark">Watermark annotation</param>
        public void Visit(WatermarkAnnotation watermark)
        {
            if (this.Sample is WatermarkAnnotation)
                this.Selected.Add(watermark);
        }

        /// <summary>
        /// Visits movie annotation
        /// </summary>
        /// <param name="movie">Movie annotation</param>
        public void Visit(MovieAnnotation movie)
        {
            if (this.Sample is MovieAnnotation)
                this.Selected.Add(movie);
        }
        
        /// <summary>
        /// Visits rich media annotation
        /// </summary>
        /// <param name="richMedia">Rich media annotation</param>
        public void Visit(RichMediaAnnotation richMedia)
        {
            if (this.Sample is RichMediaAnnotation)
                this.Selected.Add(richMedia);
        }

        /// <summary>
        /// Visits screen annotation
        /// </summary>
        /// <param name="screen">Screen annotation</param>
        public void Visit(ScreenAnnotation screen)
        {
            if (this.Sample is ScreenAnnotation)
                this.Selected.Add(screen);
        }

        /// <summary>
        /// Visits 3D annotation
        /// </summary>
        /// <param name="pdf3D">3D annotation</param>
        public void Visit(PDF3DAnnotation pdf3D)
        {
            if (this.Sample is PDF3DAnnotation)
                this.Selected.Add(pdf3D);
        }
        
        /// <summary>
        /// Visits color bar annotation
        /// </summary>
        /// <param name="colorBar">Color bar annotation</param>
        public void Visit(ColorBarAnnotation colorBar)
        {
            if (this.Sample is ColorBarAnnotation)
                this.Selected.Add(colorBar);
        }

        /// <summary>
        /// Visits trim mark annotation
        /// </summary>
        /// <param name="trimMark">Trim mark annotation</param>
        public void Visit(TrimMarkAnnotation trimMark)
        {
            if (this.Sample is TrimMarkAnnotation)
                this.Selected.Add(trimMark);
        }

        /// <summary>
        /// Visits bleed mark annotation
        /// </summary>
        /// <param name="bleedMark">Bleed mark annotation</param>
        public void Visit(BleedMarkAnnotation bleedMark)
        {
            if (this.Sample is BleedMarkAnnotation)
                this.Selected.Add(bleedMark);
        }
        
        /// <summary>
        /// Visits registration mark annotation
        /// </summary>
        /// <param name="registrationMark">Registration mark annotation</param>
        public void Visit(RegistrationMarkAnnotation registrationMark)
        {
            if (this.Sample is RegistrationMarkAnnotation)
                this.Selected.Add(registrationMark);
        }

        /// <summary>
        /// Visits page information annotation
        /// </summary>
        /// <param name="pageInformation">Page information annotation</param>
        public void Visit(PageInformationAnnotation pageInformation)
        {
            // If a walk visits annotations through this overload while the sample is some other
            // type, nothing is added. Covering a further annotation type needs its own overload
            // with the matching test.
            if (this.Sample is PageInformationAnnotation)
                this.Selected.Add(pageInformation);
        }
    }
}
