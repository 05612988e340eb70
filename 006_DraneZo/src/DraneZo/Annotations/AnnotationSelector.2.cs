/*
 * Collects the annotations that share a kind with a sample annotation given at construction. A
 * caller passes annotations to the Visit overloads. Each overload appends its argument to one
 * shared list when the sample is an instance of that overload's parameter type, and ignores it
 * otherwise. Matches build up in the order they are visited and are read through Selected. Nothing
 * here clears the list, so reusing one selector across several passes keeps the earlier matches.
 */
using System.Collections.Generic;

namespace DraneZo.Annotations
{
    public sealed class AnnotationSelector : IAnnotationVisitor
    {
        /// <summary>
        /// Backing list for Selected. It is internal and not readonly, so code in the same assembly
        /// can read, fill or replace it, and Selected then returns the replacement.
        /// </summary>
        internal List<Annotation> Results;

        /// <summary>
        /// Sample whose runtime type decides which overloads collect; it stays null under the
        /// parameterless constructor.
        /// </summary>
        private readonly Annotation _replacement;

        /// <summary>
        /// With no sample, every Visit check applies is to null, which is false, so this selector
        /// never collects anything.
        /// </summary>
        public AnnotationSelector()
        {
            Results = new List<Annotation>();
        }

        /// <summary>
        /// A null argument behaves like the parameterless constructor. The sample itself is not
        /// added to Results.
        /// </summary>
        public AnnotationSelector(Annotation annotation)
        {
            Results = new List<Annotation>();
            _replacement = annotation;
        }

        /// <summary>
        /// Returns the Results list itself, so adding or removing through this property changes
        /// what later reads of Results see.
        /// </summary>
        public IList<Annotation> Selected => Results;

        public void Visit(LinkAnnotation link)
        {
            // The is test also matches subclasses, so a sample whose runtime type derives from
            // LinkAnnotation still makes this overload collect links.
            if (_replacement is LinkAnnotation)
                Selected.Add(link);
        }

        public void Visit(FileAttachmentAnnotation attachment)
        {
            if (_replacement is FileAttachmentAnnotation)
                Selected.Add(attachment);
        }

        public void Visit(TextAnnotation text)
        {
            if (_replacement is TextAnnotation)
                Selected.Add(text);
        }

        public void Visit(RedactionAnnotation redact)
        {
            if (_replacement is RedactionAnnotation)
                Selected.Add(redact);
        }

        public void Visit(FreeTextAnnotation freetext)
        {
            if (_replacement is FreeTextAnnotation)
                Selected.Add(freetext);
        }

        /// <summary>
        /// Example: with a HighlightAnnotation sample, visiting a link, then a highlight, then
        /// another highlight leaves Selected holding just the two highlights, in that order.
        /// </summary>
        public void Visit(HighlightAnnotation highlight)
        {
            if (_replacement is HighlightAnnotation)
                Selected.Add(highlight);
        }

        public void Visit(UnderlineAnnotation underline)
        {
            if (_replacement is UnderlineAnnotation)
                Selected.Add(underline);
        }

        public void Visit(StrikeOutAnnotation strikeOut)
        {
            if (_replacement is StrikeOutAnnotation)
                Selected.Add(strikeOut);
        }

        public void Visit(SquigglyAnnotation squiggly)
        {
            if (_replacement is SquigglyAnnotation)
                Selected.Add(squiggly);
        }

        public void Visit(PopupAnnotation popup)
        {
            if (_replacement is PopupAnnotation)
                Selected.Add(popup);
        }

        public void Visit(LineAnnotation line)
        {
            if (_replacement is LineAnnotation)
                Selected.Add(line);
        }

        public void Visit(CircleAnnotation circle)
        {
            if (_replacement is CircleAnnotation)
                Selected.Add(circle);
        }

        public void Visit(SquareAnnotation square)
        {
            if (_replacement is SquareAnnotation)
                Selected.Add(square);
        }

        public void Visit(InkAnnotation ink)
        {
            if (_replacement is InkAnnotation)
                Selected.Add(ink);
        }

        public void Visit(PolylineAnnotation polyline)
        {
            if (_replacement is PolylineAnnotation)
                Selected.Add(polyline);
        }

        public void Visit(PolygonAnnotation polygon)
        {
            if (_replacement is PolygonAnnotation)
                Selected.Add(polygon);
        }

        public void Visit(CaretAnnotation caret)
        {
            if (_replacement is CaretAnnotation)
                Selected.Add(caret);
        }

        public void Visit(StampAnnotation stamp)
        {
            if (_replacement is StampAnnotation)
                Selected.Add(stamp);
        }

        public void Visit(WidgetAnnotation widget)
        {
            if (_replacement is WidgetAnnotation)
                Selected.Add(widget);
        }

        public void Visit(WatermarkAnnotation watermark)
        {
            if (_replacement is WatermarkAnnotation)
                Selected.Add(watermark);
        }

        public void Visit(MovieAnnotation movie)
        {
            if (_replacement is MovieAnnotation)
                Selected.Add(movie);
        }

        public void Visit(RichMediaAnnotation richMedia)
        {
            if (_replacement is RichMediaAnnotation)
                Selected.Add(richMedia);
        }

        public void Visit(ScreenAnnotation screen)
        {
            if (_replacement is ScreenAnnotation)
                Selected.Add(screen);
        }

        public void Visit(PDF3DAnnotation pdf3D)
        {
            if (_replacement is PDF3DAnnotation)
                Selected.Add(pdf3D);
        }

        public void Visit(ColorBarAnnotation colorBar)
        {
            if (_replacement is ColorBarAnnotation)
                Selected.Add(colorBar);
        }

        public void Visit(TrimMarkAnnotation trimMark)
        {
            if (_replacement is TrimMarkAnnotation)
                Selected.Add(trimMark);
        }

        public void Visit(BleedMarkAnnotation bleedMark)
        {
            if (_replacement is BleedMarkAnnotation)
                Selected.Add(bleedMark);
        }

        public void Visit(RegistrationMarkAnnotation registrationMark)
        {
            if (_replacement is RegistrationMarkAnnotation)
                Selected.Add(registrationMark);
        }

        /// <summary>
        /// This overload follows the same rule as all the others: the test looks only at the sample
        /// and never at the visited annotation's own fields, so an annotation visited twice is
        /// added twice.
        /// </summary>
        public void Visit(PageInformationAnnotation pageInformation)
        {
            if (_replacement is PageInformationAnnotation)
                Selected.Add(pageInformation);
        }
    }
}
