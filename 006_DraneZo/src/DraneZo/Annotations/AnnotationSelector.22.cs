using System.Collections.Generic;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Selects annotation with specified type.
    /// </summary>
    public sealed class AnnotationSelector : IAnnotationVisitor
    {
        /// <summary>
        /// Filled only by the Visit methods, in visiting order. A selector reused for another walk
        /// keeps earlier matches and appends to them, and an annotation visited twice appears
        /// twice.
        /// </summary>
        internal List<Annotation> SelectedList;
        /// <summary>
        /// Only the runtime type of this sample matters, never its content. When it is null, as
        /// after the parameterless constructor, every type test below fails and Selected stays
        /// empty.
        /// </summary>
        internal Annotation Filter;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationSelector"/> class.
        /// </summary>
        public AnnotationSelector()
        {
            // The list exists from construction, so Selected is never null, even before any visit.
            this.SelectedList = new List<Annotation>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationSelector"/> class
        /// which selects annotations of the same type as the specified annotation.
        /// </summary>
        /// <param name="annotation">Annotation whose type is selected.</param>
        public AnnotationSelector(Annotation annotation)
        {
            this.SelectedList = new List<Annotation>();
            // The sample is only type-tested. A null argument behaves like the parameterless
            // constructor.
            this.Filter = annotation;
        }

        /// <summary>
        /// Gets the selected annotations.
        /// </summary>
        public IList<Annotation> Selected
        {
            // Returns the live list, not a copy. Caller edits change the list later visits append
            // to, and matches made after reading appear in the list already held.
            get{ return this.SelectedList; }
        }

        /// <summary>
        /// Method to hadle linkAnnotation annotation.
        /// </summary>
        /// <param name="link">Link annotation object.</param>
        public void Visit(LinkAnnotation link)
        {
            // Each overload tests the sample with "is", which also holds when the sample's runtime
            // type derives from the tested type. The match therefore follows which overload is
            // visited, not exact type equality. With a TextAnnotation sample, visiting two text
            // annotations and one link annotation leaves two entries.
            if (this.Filter is LinkAnnotation)
                this.Selected.Add(link);
        }

        /// <summary>
        /// Method to hadle attachment annotation.
        /// </summary>
        /// <param name="attachment">Attachment annotation object.</param>
        public void Visit(FileAttachmentAnnotation attachment)
        {
            if (this.Filter is FileAttachmentAnnotation)
                this.Selected.Add(attachment);
        }

        /// <summary>
        /// Method to hadle text annotation.
        /// </summary>
        /// <param name="text">Text annotation object.</param>
        public void Visit(TextAnnotation text)
        {
            if (this.Filter is TextAnnotation)
                this.Selected.Add(text);
        }

        /// <summary>
        /// Method to handle redact annotation.
        /// </summary>
        /// <param name="redact">Redaction annotation object.</param>
        public void Visit(RedactionAnnotation redact)
        {
            if (this.Filter is RedactionAnnotation)
                this.Selected.Add(redact);
        }

        /// <summary>
        /// Method to handle freetext annotation.
        /// </summary>
        /// <param name="freetext">FreeText annotation.</param>
        public void Visit(FreeTextAnnotation freetext)
        {
            if (this.Filter is FreeTextAnnotation)
                this.Selected.Add(freetext);
        }

        /// <summary>
        /// Method to handle highlight annotation.
        /// </summary>
        /// <param name="highlight">Highlight annotation object.</param>
        public void Visit(HighlightAnnotation highlight)
        {
            if (this.Filter is HighlightAnnotation)
                this.Selected.Add(highlight);
        }
        
        /// <summary>
        /// Method to handle underline annotation.
        /// </summary>
        /// <param name="underline">Underline annotation.</param>
        public void Visit(UnderlineAnnotation underline)
        {
            if (this.Filter is UnderlineAnnotation)
                this.Selected.Add(underline);
        }

        /// <summary>
        /// Method to handle strike out annotation.
        /// </summary>
        /// <param name="strikeOut">Strike out annotation</param>
        public void Visit(StrikeOutAnnotation strikeOut)
        {
            if (this.Filter is StrikeOutAnnotation)
                this.Selected.Add(strikeOut);
        }

        /// <summary>
        /// Method to handle squiggly annotation.
        /// </summary>
        /// <param name="squiggly">Squigly annotation.</param>
        public void Visit(SquigglyAnnotation squiggly)
        {
            if (this.Filter is SquigglyAnnotation)
                this.Selected.Add(squiggly);
        }

        /// <summary>
        /// Method to handle popup annotation.
        /// </summary>
        /// <param name="popup">Popup annotation object.</param>
        public void Visit(PopupAnnotation popup)
        {
            if (this.Filter is PopupAnnotation)
                this.Selected.Add(popup);
        }

        /// <summary>
        /// Method to handle line annotation.
        /// </summary>
        /// <param name="line">Line annotation object</param>
        public void Visit(LineAnnotation line)
        {
            if (this.Filter is LineAnnotation)
                this.Selected.Add(line);
        }

        /// <summary>
        /// Method to handle circle annotation.
        /// </summary>
        /// <param name="circle">Circle annotation object.</param>
        public void Visit(CircleAnnotation circle)
        {
            if (this.Filter is CircleAnnotation)
                this.Selected.Add(circle);
        }

        /// <summary>
        /// Method to handle square annotation.
        /// </summary>
        /// <param name="square">Square annotation object.</param>
        public void Visit(SquareAnnotation square)
        {
            if (this.Filter is SquareAnnotation)
                this.Selected.Add(square);
        }

        /// <summary>
        /// Method to handle ink annotation.
        /// </summary>
        /// <param name="ink">Ink annotation object.</param>
        public void Visit(InkAnnotation ink)
        {
            if (this.Filter is InkAnnotation)
                this.Selected.Add(ink);
        }

        /// <summary>
        /// Method to handle polyline annotation.
        /// </summary>
        /// <param name="polyline">Polyline annotation object.</param>
        public void Visit(PolylineAnnotation polyline)
        {
            if (this.Filter is PolylineAnnotation)
                this.Selected.Add(polyline);
        }

        /// <summary>
        /// Method to handle polygon annotation.
        /// </summary>
        /// <param name="polygon">Polygon annotation object.</param>
        public void Visit(PolygonAnnotation polygon)
        {
            if (this.Filter is PolygonAnnotation)
                this.Selected.Add(polygon);
        }

        /// <summary>
        /// Method to handle caret annotation.
        /// </summary>
        /// <param name="caret">Caret annotation object.</param>
        public void Visit(CaretAnnotation caret)
        {
            if (this.Filter is CaretAnnotation)
                this.Selected.Add(caret);
        }

        /// <summary>
        /// Method to handle stamp annotation.
        /// </summary>
        /// <param name="stamp">Stamp annotation.</param>
        public void Visit(StampAnnotation stamp)
        {
            if (this.Filter is StampAnnotation)
                this.Selected.Add(stamp);
        }

        /// <summary>
        /// Method to handle widget annotation.
        /// </summary>
        /// <param name="widget">Widget annotation.</param>
        public void Visit(WidgetAnnotation widget)
        {
            if (this.Filter is WidgetAnnotation)
                this.Selected.Add(widget);
        }
        /// <summary>
        /// Method to handle watermark annotation.
        /// </summary>
        /// <param name="watermark">Watermark annotation.</param>
        public void Visit(WatermarkAnnotation watermark)
        {
            if (this.Filter is WatermarkAnnotation)
                this.Selected.Add(watermark);
        }

        /// <summary>
        /// Method to handle movie annotation.
        /// </summary>
        /// <param name="movie">Movie annotation object.</param>
        public void Visit(MovieAnnotation movie)
        {
            if (this.Filter is MovieAnnotation)
                this.Selected.Add(movie);
        }

        /// <summary>
        /// Method to handle RichMedia annotation.
        /// </summary>
        /// <param name="richMedia">RichMedia annotation object.</param>
        public void Visit(RichMediaAnnotation richMedia)
        {
            // A null argument is never added here, whatever the sample is.
            if (richMedia != null && this.Filter is RichMediaAnnotation)
                this.Selected.Add(richMedia);
        }

        /// <summary>
        /// Method to handle screen annotation.
        /// </summary>
        /// <param name="screen">Screen annotation.</param>
        public void Visit(ScreenAnnotation screen)
        {
            if (this.Filter is ScreenAnnotation)
                this.Selected.Add(screen);
        }

        /// <summary>
        /// Method to handle PDF3D annotation.
        /// </summary>
        /// <param name="pdf3D"></param>
        public void Visit(PDF3DAnnotation pdf3D)
        {
            if (this.Filter is PDF3DAnnotation)
                this.Selected.Add(pdf3D);
        }

        /// <summary>
        /// Visit method to handle Color Bar Annotation
        /// </summary>
        /// <param name="colorBar"></param>
        public void Visit(ColorBarAnnotation colorBar)
        {
            if (this.Filter is ColorBarAnnotation)
                this.Selected.Add(colorBar);
        }

        /// <summary>
        /// Appends the trim mark only when the sample is a TrimMarkAnnotation, by the same rule as
        /// the other overloads.
        /// </summary>
        public void Visit(TrimMarkAnnotation trimMark)
        {
            if (this.Filter is TrimMarkAnnotation)
                this.Selected.Add(trimMark);
        }

        /// <summary>
        /// Appends the bleed mark only when the sample is a BleedMarkAnnotation.
        /// </summary>
        public void Visit(BleedMarkAnnotation bleedMark)
        {
            if (this.Filter is BleedMarkAnnotation)
                this.Selected.Add(bleedMark);
        }

        /// <summary>
        /// Appends the registration mark only when the sample is a RegistrationMarkAnnotation.
        /// Selected and SelectedList are the same list, so adding through either has the same
        /// effect.
        /// </summary>
        public void Visit(RegistrationMarkAnnotation registrationMark)
        {
            if (this.Filter is RegistrationMarkAnnotation)
                Selected.Add(registrationMark);
        }

        /// <summary>
        /// Appends the page information annotation only when the sample is a
        /// PageInformationAnnotation.
        /// </summary>
        public void Visit(PageInformationAnnotation pageInformation)
        {
            if (this.Filter is PageInformationAnnotation)
                this.Selected.Add(pageInformation);
        }
    }
}
