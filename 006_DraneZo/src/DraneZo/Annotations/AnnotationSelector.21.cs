/*
 * Collects annotations whose type matches the type of a target annotation given at construction.
 * Each Visit overload tests whether Target is an instance of that overload's parameter type and,
 * if so, appends the visited annotation to the Results list, which Selected exposes. Matches
 * accumulate across Visit calls, so one selector can gather matches from many annotations. Because
 * `is` also accepts derived types, a Target whose class derives from a visited type matches that
 * overload as well.
 */
using System.Collections.Generic;

namespace DraneZo.Annotations
{
    public sealed class AnnotationSelector : IAnnotationVisitor
    {
        /// <summary>
        /// Holds the matches. Selected returns this same list object, not a copy, so anything added
        /// or removed through Selected changes it directly.
        /// </summary>
        internal List<Annotation> Results;
        /// <summary>
        /// Only the type of this annotation is tested. The instance is not added to Results by
        /// itself; it is added only if it is passed to a Visit overload whose type it matches.
        /// </summary>
        internal Annotation Target;

        /// <summary>
        /// Target stays null here, and `null is T` is false for every type. A selector built this
        /// way never selects anything unless Target is assigned later from inside the assembly.
        /// </summary>
        public AnnotationSelector()
        {
            this.Results = new List<Annotation>();
        }

        public AnnotationSelector(Annotation annotation)
        {
            this.Results = new List<Annotation>();
            this.Target = annotation;
        }

        /// <summary>
        /// Callers that keep this reference see the matches added by later Visit calls.
        /// </summary>
        public IList<Annotation> Selected
        {
            get
            {
                return this.Results;
            }
        }

        /// <summary>
        /// The same test is used in every overload. For example, with a HighlightAnnotation as
        /// Target, visiting a LinkAnnotation adds nothing, while visiting a HighlightAnnotation
        /// adds it. Duplicates are not checked, so visiting the same annotation twice adds it
        /// twice.
        /// </summary>
        public void Visit(LinkAnnotation link)
        {
            if (this.Target is LinkAnnotation)
            {
                // Adds through the Selected property rather than the field; both refer to the same
                // list.
                Selected.Add(link);
            }
        }

        public void Visit(FileAttachmentAnnotation attachment)
        {
            if (this.Target is FileAttachmentAnnotation)
            {
                Selected.Add(attachment);
            }
        }

        public void Visit(TextAnnotation text)
        {
            if (this.Target is TextAnnotation)
            {
                Selected.Add(text);
            }
        }

        public void Visit(RedactionAnnotation redact)
        {
            if (this.Target is RedactionAnnotation)
            {
                Selected.Add(redact);
            }
        }

        public void Visit(FreeTextAnnotation freetext)
        {
            if (this.Target is FreeTextAnnotation)
            {
                Selected.Add(freetext);
            }
        }

        public void Visit(HighlightAnnotation highlight)
        {
            if (this.Target is HighlightAnnotation)
            {
                Selected.Add(highlight);
            }
        }

        public void Visit(UnderlineAnnotation underline)
        {
            if (this.Target is UnderlineAnnotation)
            {
                Selected.Add(underline);
            }
        }

        public void Visit(StrikeOutAnnotation strikeOut)
        {
            if (this.Target is StrikeOutAnnotation)
            {
                Selected.Add(strikeOut);
            }
        }

        public void Visit(SquigglyAnnotation squiggly)
        {
            if (this.Target is SquigglyAnnotation)
            {
                Selected.Add(squiggly);
            }
        }

        public void Visit(PopupAnnotation popup)
        {
            if (this.Target is PopupAnnotation)
            {
                Selected.Add(popup);
            }
        }

        public void Visit(LineAnnotation line)
        {
            if (this.Target is LineAnnotation)
            {
                Selected.Add(line);
            }
        }

        public void Visit(CircleAnnotation circle)
        {
            if (this.Target is CircleAnnotation)
            {
                Selected.Add(circle);
            }
        }

        public void Visit(SquareAnnotation square)
        {
            if (this.Target is SquareAnnotation)
            {
                Selected.Add(square);
            }
        }

        public void Visit(InkAnnotation ink)
        {
            if (this.Target is InkAnnotation)
            {
                Selected.Add(ink);
            }
        }

        public void Visit(PolylineAnnotation polyline)
        {
            if (this.Target is PolylineAnnotation)
            {
                Selected.Add(polyline);
            }
        }

        public void Visit(PolygonAnnotation polygon)
        {
            if (this.Target is PolygonAnnotation)
            {
                Selected.Add(polygon);
            }
        }

        public void Visit(CaretAnnotation caret)
        {
            if (this.Target is CaretAnnotation)
            {
                Selected.Add(caret);
            }
        }

        public void Visit(StampAnnotation stamp)
        {
            if (this.Target is StampAnnotation)
            {
                Selected.Add(stamp);
            }
        }

        public void Visit(WidgetAnnotation widget)
        {
            if (this.Target is WidgetAnnotation)
            {
                Selected.Add(widget);
            }
        }

        public void Visit(WatermarkAnnotation watermark)
        {
            if (this.Target is WatermarkAnnotation)
            {
                Selected.Add(watermark);
            }
        }

        public void Visit(MovieAnnotation movie)
        {
            if (this.Target is MovieAnnotation)
            {
                Selected.Add(movie);
            }
        }

        public void Visit(RichMediaAnnotation richMedia)
        {
            // This is the only overload that checks its argument for null. In the other overloads,
            // a null argument is added to the list whenever Target matches, because the test looks
            // only at Target.
            if (richMedia != null && this.Target is RichMediaAnnotation)
            {
                Selected.Add(richMedia);
            }
        }

        public void Visit(ScreenAnnotation screen)
        {
            if (this.Target is ScreenAnnotation)
            {
                Selected.Add(screen);
            }
        }

        public void Visit(PDF3DAnnotation pdf3D)
        {
            if (this.Target is PDF3DAnnotation)
            {
                Selected.Add(pdf3D);
            }
        }

        public void Visit(ColorBarAnnotation colorBar)
        {
            if (this.Target is ColorBarAnnotation)
            {
                Selected.Add(colorBar);
            }
        }

        public void Visit(TrimMarkAnnotation trimMark)
        {
            if (this.Target is TrimMarkAnnotation)
            {
                Selected.Add(trimMark);
            }
        }

        public void Visit(BleedMarkAnnotation bleedMark)
        {
            if (this.Target is BleedMarkAnnotation)
            {
                Selected.Add(bleedMark);
            }
        }

        public void Visit(RegistrationMarkAnnotation registrationMark)
        {
            if (this.Target is RegistrationMarkAnnotation)
            {
                Selected.Add(registrationMark);
            }
        }

        /// <summary>
        /// Every Visit method of IAnnotationVisitor must be implemented here. A new annotation type
        /// added to that interface needs an overload with the same test, or annotations of that
        /// type are never selected.
        /// </summary>
        public void Visit(PageInformationAnnotation pageInformation)
        {
            if (this.Target is PageInformationAnnotation)
            {
                Selected.Add(pageInformation);
            }
        }
    }
}
