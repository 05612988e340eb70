/*
 * Selects annotations by kind. Each Visit overload appends the visited annotation to a shared list
 * when the annotation passed to the constructor (the sample) is an instance of that overload's
 * parameter type, so visiting many annotations gathers those of the sample's kind. Matching is by
 * type alone, not identity, so the sample itself is selected only if it is also visited. The list
 * grows across visits and nothing here clears it. With the parameterless constructor no sample is
 * set, and since a null reference fails every type test, nothing is ever selected.
 */
using System.Collections.Generic;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Class for AnnotationSelector provide selectable list of annotations
    /// </summary>
    public sealed class AnnotationSelector : IAnnotationVisitor
    {
        /// <summary>
        /// Backing list exposed through Selected; it is internal and not readonly, so code in the
        /// same assembly can reach or replace it directly.
        /// </summary>
        internal List<Annotation> SelectedItems;
        /// <summary>
        /// The sample whose runtime type decides which overloads select. It is readonly, so it
        /// stays fixed for the selector's lifetime and stays null after the default constructor.
        /// </summary>
        private readonly Annotation input;

        /// <summary>
        /// Default constructor for AnnotationSelector class
        /// </summary>
        public AnnotationSelector()
        {
            // Start with an empty list so Selected never returns null, even when no visit matches.
            SelectedItems = new List<Annotation>();
        }

        /// <summary>
        /// Constructor for AnnotationSelector class
        /// </summary>
        /// <param name="annotation">Provide annotation as input</param>
        public AnnotationSelector(Annotation annotation)
        {
            SelectedItems = new List<Annotation>();
            // Stored as given; a null argument behaves like the default constructor.
            input = annotation;
        }

        /// <summary>
        /// Gets the selected list of annotations
        /// </summary>
        public IList<Annotation> Selected
        {
            // Returns the live list, not a copy, so additions or removals made through Selected
            // change what later reads see.
            get => SelectedItems;
        }

        /// <inheritdoc />
        public void Visit(LinkAnnotation link)
        {
            // The test uses is, so a sample whose type derives from LinkAnnotation also passes.
            // Example: with a HighlightAnnotation sample, visiting a LinkAnnotation fails here
            // unless HighlightAnnotation derives from LinkAnnotation, while visiting another
            // HighlightAnnotation adds it in the highlight overload.
            if (input is LinkAnnotation)
            {
                // Adds through Selected, which is the same list as SelectedItems; visiting the
                // same annotation twice adds it twice, since List.Add does not check for
                // duplicates.
                Selected.Add(link);
            }
        }
        /// <inheritdoc />
        public void Visit(FileAttachmentAnnotation attachment)
        {
            if (input is FileAttachmentAnnotation)
            {
                Selected.Add(attachment);
            }
        }
        /// <inheritdoc />
        public void Visit(TextAnnotation text)
        {
            if (input is TextAnnotation)
            {
                Selected.Add(text);
            }
        }
        /// <inheritdoc />
        public void Visit(RedactionAnnotation redact)
        {
            if (input is RedactionAnnotation)
            {
                Selected.Add(redact);
            }
        }
        /// <inheritdoc />
        public void Visit(FreeTextAnnotation freetext)
        {
            if (input is FreeTextAnnotation)
            {
                Selected.Add(freetext);
            }
        }
        /// <inheritdoc />
        public void Visit(HighlightAnnotation highlight)
        {
            if (input is HighlightAnnotation)
            {
                Selected.Add(highlight);
            }
        }
        /// <inheritdoc />
        public void Visit(UnderlineAnnotation underline)
        {
            if (input is UnderlineAnnotation)
            {
                Selected.Add(underline);
            }
        }
        /// <inheritdoc />
        public void Visit(StrikeOutAnnotation strikeOut)
        {
            if (input is StrikeOutAnnotation)
            {
                Selected.Add(strikeOut);
            }
        }
        /// <inheritdoc />
        public void Visit(SquigglyAnnotation squiggly)
        {
            if (input is SquigglyAnnotation)
            {
                Selected.Add(squiggly);
            }
        }
        /// <inheritdoc />
        public void Visit(PopupAnnotation popup)
        {
            if (input is PopupAnnotation)
            {
                Selected.Add(popup);
            }
        }
        /// <inheritdoc />
        public void Visit(LineAnnotation line)
        {
            if (input is LineAnnotation)
            {
                Selected.Add(line);
            }
        }
        /// <inheritdoc />
        public void Visit(CircleAnnotation circle)
        {
            if (input is CircleAnnotation)
            {
                Selected.Add(circle);
            }
        }
        /// <inheritdoc />
        public void Visit(SquareAnnotation square)
        {
            // As in the other overloads, which branch runs depends on the overload chosen for the
            // visited annotation, not on a test of that annotation's own runtime type.
            if (input is SquareAnnotation)
            {
                Selected.Add(square);
            }

        }
        /// <inheritdoc />
        public void Visit(InkAnnotation ink)
        {
            if (input is InkAnnotation)
            {
                Selected.Add(ink);
            }
        }
        /// <inheritdoc />
        public void Visit(PolylineAnnotation polyline)
        {
            if (input is PolylineAnnotation)
            {
                Selected.Add(polyline);
            }
        }
        /// <inheritdoc />
        public void Visit(PolygonAnnotation polygon)
        {
            if (input is PolygonAnnotation)
            {
                Selected.Add(polygon);
            }
        }
        /// <inheritdoc />
        public void Visit(CaretAnnotation caret)
        {
            if (input is CaretAnnotation)
            {
                Selected.Add(caret);
            }
        }
        /// <inheritdoc />
        public void Visit(StampAnnotation stamp)
        {
            if (input is StampAnnotation)
            {
                Selected.Add(stamp);
            }
        }
        /// <inheritdoc />
        public void Visit(WidgetAnnotation widget)
        {
            if (input is WidgetAnnotation)
            {
                Selected.Add(widget);
            }
        }
        /// <inheritdoc />
        public void Visit(WatermarkAnnotation watermark)
        {
            if (input is WatermarkAnnotation)
            {
                Selected.Add(watermark);
            }
        }
        /// <inheritdoc />
        public void Visit(MovieAnnotation movie)
        {
            if (input is MovieAnnotation)
            {
                Selected.Add(movie);
            }
        }
        /// <inheritdoc />
        public void Visit(RichMediaAnnotation richMedia)
        {
            if (input is RichMediaAnnotation)
            {
                Selected.Add(richMedia);
            }
        }
        /// <inheritdoc />
        public void Visit(ScreenAnnotation screen)
        {
            if (input is ScreenAnnotation)
            {
                Selected.Add(screen);
            }
        }
        /// <inheritdoc />
        public void Visit(PDF3DAnnotation pdf3D)
        {
            // Same pattern: the sample's type is compared with the parameter type, and the visited
            // object is added unchanged when they match.
            if (input is PDF3DAnnotation)
            {
                Selected.Add(pdf3D);
            }
        }

        /// <inheritdoc />
        public void Visit(ColorBarAnnotation colorBar)
        {
            if (input is ColorBarAnnotation)
            {
                Selected.Add(colorBar);
            }
        }
        /// <inheritdoc />
        public void Visit(TrimMarkAnnotation trimMark)
        {
            if (input is TrimMarkAnnotation)
            {
                Selected.Add(trimMark);
            }
        }
        /// <inheritdoc />
        public void Visit(BleedMarkAnnotation bleedMark)
        {
            if (input is BleedMarkAnnotation)
            {
                Selected.Add(bleedMark);
            }
        }
        /// <inheritdoc />
        public void Visit(RegistrationMarkAnnotation registrationMark)
        {
            if (input is RegistrationMarkAnnotation)
            {
                Selected.Add(registrationMark);
            }
        }

        /// <inheritdoc />
        public void Visit(PageInformationAnnotation pageInformation)
        {
            // As in every overload, a non-matching visit leaves the list unchanged and signals
            // nothing, so an empty Selected means either no visits or no matches.
            if (input is PageInformationAnnotation)
            {
                Selected.Add(pageInformation);
            }
        }
    }
}
