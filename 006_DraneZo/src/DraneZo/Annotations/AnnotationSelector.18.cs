/*
 * Collects annotations whose kind matches a reference annotation. The reference is stored in
 * currentAnnotation by the one-argument constructor, and callers then invoke Visit once per
 * candidate. Each overload tests the reference, not the candidate, with an "is" check for its own
 * annotation type, and appends the candidate to one shared list when the test passes. Results
 * build up across calls in visiting order and are read back through Selected.
 */
using System.Collections.Generic;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Every overload follows the same pattern, so the selection depends entirely on which overload
    /// runs and on the runtime type of currentAnnotation.
    /// </summary>
    public sealed class AnnotationSelector : IAnnotationVisitor
    {
        /// <summary>
        /// Holds the matches in the order their Visit calls arrived; no overload removes entries or
        /// checks for existing ones, so visiting the same annotation twice lists it twice.
        /// </summary>
        internal List<Annotation> selectedAnnotations;
        /// <summary>
        /// Serves as the type template for every overload; when it is null, every "is" test fails
        /// and nothing is ever selected.
        /// </summary>
        internal Annotation currentAnnotation;

        /// <summary>Constructor for AnnotationSelector.</summary>
        public AnnotationSelector()
        {
            // Leaves currentAnnotation null, so until that field is assigned this instance selects
            // nothing.
            selectedAnnotations = new List<Annotation>();
        }

        /// <summary>
        /// With a HighlightAnnotation passed here, a later Visit(HighlightAnnotation) adds its
        /// argument, while Visit(InkAnnotation) finds the reference is not an InkAnnotation and
        /// adds nothing.
        /// </summary>
        public AnnotationSelector(Annotation annotation)
        {
            selectedAnnotations = new List<Annotation>();
            currentAnnotation = annotation;
        }

        /// <summary>Gets the list of selected annotations.</summary>
        public IList<Annotation> Selected
        {
            // Hands out the live internal list rather than a snapshot, so entries added by later
            // Visit calls appear in it and changes made through it affect this selector.
            get { return selectedAnnotations; }
        }

        /// <summary>
        /// The argument already has the overload's type, so only the reference annotation is
        /// tested; an "is" test also passes when the reference is a subclass of the tested type.
        /// </summary>
        public void Visit(LinkAnnotation link)
        {
            // When this test fails, the call has no effect, and the list and both fields stay
            // unchanged.
            if (currentAnnotation is LinkAnnotation)
            {
                Selected.Add(link);
            }
        }

        public void Visit(FileAttachmentAnnotation attachment)
        {
            if (currentAnnotation is FileAttachmentAnnotation)
            {
                Selected.Add(attachment);
            }
        }

        public void Visit(TextAnnotation text)
        {
            if (currentAnnotation is TextAnnotation)
            {
                Selected.Add(text);
            }
        }

        public void Visit(RedactionAnnotation redact)
        {
            if (currentAnnotation is RedactionAnnotation)
            {
                Selected.Add(redact);
            }
        }

        public void Visit(FreeTextAnnotation freetext)
        {
            if (currentAnnotation is FreeTextAnnotation)
            {
                Selected.Add(freetext);
            }
        }

        public void Visit(HighlightAnnotation highlight)
        {
            if (currentAnnotation is HighlightAnnotation)
            {
                Selected.Add(highlight);
            }
        }

        public void Visit(UnderlineAnnotation underline)
        {
            if (currentAnnotation is UnderlineAnnotation)
            {
                Selected.Add(underline);
            }
        }

        public void Visit(StrikeOutAnnotation strikeOut)
        {
            if (currentAnnotation is StrikeOutAnnotation)
            {
                Selected.Add(strikeOut);
            }
        }

        public void Visit(SquigglyAnnotation squiggly)
        {
            if (currentAnnotation is SquigglyAnnotation)
            {
                Selected.Add(squiggly);
            }
        }

        public void Visit(PopupAnnotation popup)
        {
            if (currentAnnotation is PopupAnnotation)
            {
                Selected.Add(popup);
            }
        }

        public void Visit(LineAnnotation line)
        {
            if (currentAnnotation is LineAnnotation)
            {
                Selected.Add(line);
            }
        }

        public void Visit(CircleAnnotation circle)
        {
            if (currentAnnotation is CircleAnnotation)
            {
                Selected.Add(circle);
            }
        }

        public void Visit(SquareAnnotation square)
        {
            if (currentAnnotation is SquareAnnotation)
            {
                Selected.Add(square);
            }
        }

        public void Visit(InkAnnotation ink)
        {
            if (currentAnnotation is InkAnnotation)
            {
                Selected.Add(ink);
            }
        }

        public void Visit(PolylineAnnotation polyline)
        {
            if (currentAnnotation is PolylineAnnotation)
            {
                Selected.Add(polyline);
            }
        }

        public void Visit(PolygonAnnotation polygon)
        {
            if (currentAnnotation is PolygonAnnotation)
            {
                Selected.Add(polygon);
            }
        }

        public void Visit(CaretAnnotation caret)
        {
            if (currentAnnotation is CaretAnnotation)
            {
                Selected.Add(caret);
            }
        }

        public void Visit(StampAnnotation stamp)
        {
            if (currentAnnotation is StampAnnotation)
            {
                Selected.Add(stamp);
            }
        }

        public void Visit(WidgetAnnotation widget)
        {
            if (currentAnnotation is WidgetAnnotation)
            {
                Selected.Add(widget);
            }
        }

        public void Visit(WatermarkAnnotation watermark)
        {
            if (currentAnnotation is WatermarkAnnotation)
            {
                Selected.Add(watermark);
            }
        }

        public void Visit(MovieAnnotation movie)
        {
            if (currentAnnotation is MovieAnnotation)
            {
                Selected.Add(movie);
            }
        }

        public void Visit(RichMediaAnnotation richMedia)
        {
            // This is the only overload that skips a null argument; the other overloads add
            // whatever they receive once the type test passes.
            if (richMedia != null && currentAnnotation is RichMediaAnnotation)
            {
                Selected.Add(richMedia);
            }
        }

        public void Visit(ScreenAnnotation screen)
        {
            if (currentAnnotation is ScreenAnnotation)
            {
                Selected.Add(screen);
            }
        }

        public void Visit(PDF3DAnnotation pdf3D)
        {
            if (currentAnnotation is PDF3DAnnotation)
            {
                Selected.Add(pdf3D);
            }
        }

        public void Visit(ColorBarAnnotation colorBar)
        {
            if (currentAnnotation is ColorBarAnnotation)
            {
                Selected.Add(colorBar);
            }
        }

        public void Visit(TrimMarkAnnotation trimMark)
        {
            if (currentAnnotation is TrimMarkAnnotation)
            {
                Selected.Add(trimMark);
            }
        }

        public void Visit(BleedMarkAnnotation bleedMark)
        {
            if (currentAnnotation is BleedMarkAnnotation)
            {
                Selected.Add(bleedMark);
            }
        }

        public void Visit(RegistrationMarkAnnotation registrationMark)
        {
            if (currentAnnotation is RegistrationMarkAnnotation)
            {
                Selected.Add(registrationMark);
            }
        }

        public void Visit(PageInformationAnnotation pageInformation)
        {
            if (currentAnnotation is PageInformationAnnotation)
            {
                // As with every other overload, a match only appends to the list; the caller
                // decides when visiting is finished and reads the results through Selected.
                Selected.Add(pageInformation);
            }
        }
    }
}
