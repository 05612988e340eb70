using System.Collections.Generic;
using DraneZo.Annotations;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents support for search various types of annotations. Filtered results can be found in Selected list after passing AnnotationSelector instance to Accept method.
    /// </summary>
    public sealed class AnnotationSelector : IAnnotationVisitor 
    {
        /// <summary>
        /// Selected annotations 
        /// </summary>
        internal List<Annotation> Matches;

        /// <summary>
        /// Annotation
        /// </summary>
        private readonly Annotation _annotation;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationSelector"/> class
        /// </summary>
        public AnnotationSelector()
        {
            // No sample is stored here, so _annotation stays null. Null is never an instance of
            // any type, so every Visit check below is false, and Selected stays empty however many
            // annotations are visited.
            Matches = new List<Annotation>();
        }

        /// <summary>
        /// Initializes new instance of AnnotationSelector
        /// </summary>
        /// <param name="annotation">Instance of Annotation whose type is used to select annotations.</param>
        public AnnotationSelector(Annotation annotation)
        {
            // Each instance gets its own empty list. Results from repeated walks with the same
            // instance pile up in it in visit order. Nothing removes duplicates, so an annotation
            // visited twice is listed twice.
            Matches = new List<Annotation>();
            // The sample is kept only for its runtime type and is never added to the results
            // unless the walk itself visits it. Passing null gives the same empty result as the
            // parameterless constructor.
            _annotation = annotation;
        }

        /// <summary>
        /// Contains selected annotations if any.
        /// </summary>
        public IList<Annotation> Selected { get { return Matches; } }

        #region IAnnotationVisitor Members

        /// <summary>
        /// Visit method on Link annotation
        /// </summary>
        /// <param name="link">Link annotation visited</param>
        public void Visit(LinkAnnotation link)
        {
            // The test is on the sample, not on link. The overload already fixes which kind is
            // being visited, so this check only decides whether that kind is wanted. Because "is"
            // also holds for derived types, a sample whose runtime type derives from
            // LinkAnnotation still selects links. Adding through Selected writes into Matches,
            // since both refer to the same list.
            if (_annotation is LinkAnnotation)
                Selected.Add(link);
        }

        /// <summary>
        /// Visit method on Attachment annotation
        /// </summary>
        /// <param name="attachment">Attachment annotation visited</param>
        public void Visit(FileAttachmentAnnotation attachment)
        {
            // Every overload keeps the same rule: test the sample against the overload's own
            // parameter type and add the visited annotation only then. An overload added for
            // another kind must test against that same kind, or it would collect annotations of
            // the wrong kind.
            if (_annotation is FileAttachmentAnnotation)
                Selected.Add(attachment);
        }

        /// <summary>
        /// Visit method on Text annotation
        /// </summary>
        /// <param name="text">Text annotation visited</param>
        public void Visit(TextAnnotation text)
        {
            if (_annotation is TextAnnotation)
                Selected.Add(text);
        }

        /// <summary>
        /// Visit method on Redaction annotation
        /// </summary>
        /// <param name="redact">Redact annotation visited</param>
        public void Visit(RedactionAnnotation redact)
        {
            if (_annotation is RedactionAnnotation)
                Selected.Add(redact);
        }

        /// <summary>
        /// Visit method on FreeText annotation
        /// </summary>
        /// <param name="freetext">FreeText annotation visited</param>
        public void Visit(FreeTextAnnotation freetext)
        {
            if (_annotation is FreeTextAnnotation)
                Selected.Add(freetext);
        }

        /// <summary>
        /// Visit method on Highlight annotation
        /// </summary>
        /// <param name="highlight">Highlight annotation visited</param>
        public void Visit(HighlightAnnotation highlight)
        {
            if (_annotation is HighlightAnnotation)
                Selected.Add(highlight);
        }

        /// <summary>
        /// Visit method on Underline annotation
        /// </summary>
        /// <param name="underline">Underline annotation visited</param>
        public void Visit(UnderlineAnnotation underline)
        {
            if (_annotation is UnderlineAnnotation)
                Selected.Add(underline);
        }

        /// <summary>
        /// Visit method on StrikeOut annotation
        /// </summary>
        /// <param name="strikeOut">StrikeOut annotation visited</param>
        public void Visit(StrikeOutAnnotation strikeOut)
        {
            if (_annotation is StrikeOutAnnotation)
                Selected.Add(strikeOut);
        }

        /// <summary>
        /// Visit method on Squiggly annotation
        /// </summary>
        /// <param name="squiggly">Squiggly annotation visited</param>
        public void Visit(SquigglyAnnotation squiggly)
        {
            if (_annotation is SquigglyAnnotation)
                Selected.Add(squiggly);
        }

        /// <summary>
        /// Visit method on Popup annotation
        /// </summary>
        /// <param name="popup">Popup annotation visited</param>
        public void Visit(PopupAnnotation popup)
        {
            // Popups are matched like any other kind: they are collected only when the sample is
            // itself a popup. A sample of another kind does not pull in its popup.
            if (_annotation is PopupAnnotation)
                Selected.Add(popup);
        }

        /// <summary>
        /// Visit method on Line annotation
        /// </summary>
        /// <param name="line">Line annotation visited</param>
        public void Visit(LineAnnotation line)
        {
            if (_annotation is LineAnnotation)
                Selected.Add(line);
        }

        /// <summary>
        /// Visit method on Circle annotation
        /// </summary>
        /// <param name="circle">Circle annotation visited</param>
        public void Visit(CircleAnnotation circle)
        {
            if (_annotation is CircleAnnotation)
                Selected.Add(circle);
        }

        /// <summary>
        /// Visit method on Square annotation
        /// </summary>
        /// <param name="square">Square annotation visited</param>
        public void Visit(SquareAnnotation square)
        {
            if (_annotation is SquareAnnotation)
                Selected.Add(square);
        }

        /// <summary>
        /// Visit method on Ink annotation
        /// </summary>
        /// <param name="ink">Ink annotation visited</param>
        public void Visit(InkAnnotation ink)
        {
            if (_annotation is InkAnnotation)
                Selected.Add(ink);
        }

        /// <summary>
        /// Visit method on Polyline annotation
        /// </summary>
        /// <param name="polyline">Polyline annotation visited</param>
        public void Visit(PolylineAnnotation polyline)
        {
            if (_annotation is PolylineAnnotation)
                Selected.Add(polyline);
        }

        /// <summary>
        /// Visit method on Polygon annotation
        /// </summary>
        /// <param name="polygon">Polygon annotation visited</param>
        public void Visit(PolygonAnnotation polygon)
        {
            if (_annotation is PolygonAnnotation)
                Selected.Add(polygon);
        }

        /// <summary>
        /// Visit method on Caret annotation
        /// </summary>
        /// <param name="caret">Caret annotation visited</param>
        public void Visit(CaretAnnotation caret)
        {
            if (_annotation is CaretAnnotation)
                Selected.Add(caret);
        }

        /// <summary>
        /// Visit method on Stamp annotation
        /// </summary>
        /// <param name="stamp">Stamp annotation visited</param>
        public void Visit(StampAnnotation stamp)
        {
            if (_annotation is StampAnnotation)
                Selected.Add(stamp);
        }

        /// <summary>
        /// Visit method on Widget annotation
        /// </summary>
        /// <param name="widget">Widget annotation visited</param>
        public void Visit(WidgetAnnotation widget)
        {
            // With a widget sample, every widget the walk reaches is collected. Any narrower
            // choice among them is left to the caller reading Selected.
            if (_annotation is WidgetAnnotation)
                Selected.Add(widget);
        }

        /// <summary>
        /// Visit method on WatermarkAnnotation
        /// </summary>
        /// <param name="watermark">WatermarkAnnotation visited</param>
        public void Visit(WatermarkAnnotation watermark)
        {
            if (_annotation is WatermarkAnnotation)
                Selected.Add(watermark);
        }

        /// <summary>
        /// Visit method on MovieAnnotation
        /// </summary>
        /// <param name="movie">MovieAnnotation visited</param>
        public void Visit(MovieAnnotation movie)
        {
            if (_annotation is MovieAnnotation)
                Selected.Add(movie);
        }

        /// <summary>
        /// Visit method on RichMediaAnnotation
        /// </summary>
        /// <param name="richMedia">RichMediaAnnotation visited</param>
        public void Visit(RichMediaAnnotation richMedia)
        {
            if (_annotation is RichMediaAnnotation)
                Selected.Add(richMedia);
        }

        /// <summary>
        /// Visit method on ScreenAnnotation
        /// </summary>
        /// <param name="screen">ScreenAnnotation visited</param>
        public void Visit(ScreenAnnotation screen)
        {
            if (_annotation is ScreenAnnotation)
                Selected.Add(screen);
        }

        /// <summary>
        /// Visit method on PDF3DAnnotation
        /// </summary>
        /// <param name="pdf3D">PDF3DAnnotation visited</param>
        public void Visit(PDF3DAnnotation pdf3D)
        {
            if (_annotation is PDF3DAnnotation)
                Selected.Add(pdf3D);            
        }

        /// <summary>
        /// Visit method on ColorBarAnnotation
        /// </summary>
        /// <param name="colorBar">ColorBarAnnotation visited</param>
        public void Visit(ColorBarAnnotation colorBar)
        {
            if (_annotation is ColorBarAnnotation)
                Selected.Add(colorBar);
        }

        /// <summary>
        /// Visit method on TrimMarkAnnotation
        /// </summary>
        /// <param name="trimMark">TrimMarkAnnotation visited</param>
        public void Visit(TrimMarkAnnotation trimMark)
        {
            if (_annotation is TrimMarkAnnotation)
                Selected.Add(trimMark);
        }

        /// <summary>
        /// Visit method on BleedMarkAnnotation
        /// </summary>
        /// <param name="bleedMark">BleedMarkAnnotation visited</param>
        public void Visit(BleedMarkAnnotation bleedMark)
        {
            if (_annotation is BleedMarkAnnotation)
                Selected.Add(bleedMark);
        }

        /// <summary>
        /// Visit method on RegistrationMarkAnnotation
        /// </summary>
        /// <param name="registrationMark">RegistrationMarkAnnotation visited</param>
        public void Visit(RegistrationMarkAnnotation registrationMark)
        {
            if (_annotation is RegistrationMarkAnnotation)
                Selected.Add(registrationMark);
        }

        /// <summary>
        /// Visit method on PageInformationAnnotation
        /// </summary>
        /// <param name="pageInformation">PageInformationAnnotation visited</param>
        public void Visit(PageInformationAnnotation pageInformation)
        {
            if (_annotation is PageInformationAnnotation)
                Selected.Add(pageInformation);
        }
        #endregion
    }
}
