/*
 * Collects every visited annotation whose kind matches the kind of one target annotation. A caller
 * builds the selector with the target, calls Visit with each annotation it wants to test, and then
 * reads Selected for the matches. Each Visit overload checks the target against its own parameter
 * type and, on a match, appends the visited annotation. Nothing else is compared, so any two
 * annotations of the same kind match whatever their content.
 */
using System.Collections.Generic;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Implements IAnnotationVisitor with one overload per annotation type, and every overload
    /// follows the same test-then-append pattern.
    /// </summary>
    public sealed class AnnotationSelector : IAnnotationVisitor
    {
        /// <summary>
        /// Holds the matches in visit order. Duplicates are kept, so visiting the same annotation
        /// twice adds it twice. Both constructors start it empty and nothing here clears it, so a
        /// reused selector keeps its earlier matches.
        /// </summary>
        internal List<Annotation> SelectedAnnotations;
        /// <summary>
        /// Only its runtime type is used. When it is null, as after the parameterless constructor,
        /// every "is" test is false and no Visit call adds anything.
        /// </summary>
        internal Annotation TargetAnnotation;

        /// <summary>
        /// Leaves the target null, so the selection stays empty unless the internal target field is
        /// set before visiting.
        /// </summary>
        public AnnotationSelector()
        {
            this.SelectedAnnotations = new List<Annotation>();
        }

        /// <summary>
        /// The target itself is not put in the list; it is added only if it is also passed to a
        /// matching Visit overload.
        /// </summary>
        public AnnotationSelector(Annotation annotation)
        {
            this.SelectedAnnotations = new List<Annotation>();
            this.TargetAnnotation = annotation;
        }

        /// <summary>
        /// Returns the live internal list, not a copy. Later Visit calls show up in a reference
        /// already handed out, and changes made through that reference alter the selection.
        /// </summary>
        public IList<Annotation> Selected
        {
            get { return this.SelectedAnnotations; }
        }

        public void Visit(LinkAnnotation link)
        {
            // The test is on the target, not on the visited annotation, and it passes when the
            // target is a LinkAnnotation or a type derived from it. For example, with a
            // LinkAnnotation target, visiting three links and one text annotation leaves three
            // entries.
            if (this.TargetAnnotation is LinkAnnotation)
            {
                this.Selected.Add(link);
            }
        }

        public void Visit(FileAttachmentAnnotation attachment)
        {
            if (this.TargetAnnotation is FileAttachmentAnnotation)
            {
                this.Selected.Add(attachment);
            }
        }

        public void Visit(TextAnnotation text)
        {
            if (this.TargetAnnotation is TextAnnotation)
            {
                this.Selected.Add(text);
            }
        }

        public void Visit(RedactionAnnotation redact)
        {
            if (this.TargetAnnotation is RedactionAnnotation)
            {
                this.Selected.Add(redact);
            }
        }

        public void Visit(FreeTextAnnotation freetext)
        {
            if (this.TargetAnnotation is FreeTextAnnotation)
            {
                this.Selected.Add(freetext);
            }
        }

        public void Visit(HighlightAnnotation highlight)
        {
            if (this.TargetAnnotation is HighlightAnnotation)
            {
                this.Selected.Add(highlight);
            }
        }

        public void Visit(UnderlineAnnotation underline)
        {
            if (this.TargetAnnotation is UnderlineAnnotation)
            {
                this.Selected.Add(underline);
            }
        }

        public void Visit(StrikeOutAnnotation strikeOut)
        {
            if (this.TargetAnnotation is StrikeOutAnnotation)
            {
                this.Selected.Add(strikeOut);
            }
        }

        public void Visit(SquigglyAnnotation squiggly)
        {
            if (this.TargetAnnotation is SquigglyAnnotation)
            {
                this.Selected.Add(squiggly);
            }
        }

        public void Visit(PopupAnnotation popup)
        {
            if (this.TargetAnnotation is PopupAnnotation)
            {
                this.Selected.Add(popup);
            }
        }

        public void Visit(LineAnnotation line)
        {
            if (this.TargetAnnotation is LineAnnotation)
            {
                this.Selected.Add(line);
            }
        }

        public void Visit(CircleAnnotation circle)
        {
            if (this.TargetAnnotation is CircleAnnotation)
            {
                this.Selected.Add(circle);
            }
        }

        public void Visit(SquareAnnotation square)
        {
            if (this.TargetAnnotation is SquareAnnotation)
            {
                this.Selected.Add(square);
            }
        }

        /// <summary>
        /// As in every overload, the visited ink annotation is added as it is; its data and
        /// identity are not compared with the target's.
        /// </summary>
        public void Visit(InkAnnotation ink)
        {
            if (this.TargetAnnotation is InkAnnotation)
            {
                this.Selected.Add(ink);
            }
        }

        public void Visit(PolylineAnnotation polyline)
        {
            if (this.TargetAnnotation is PolylineAnnotation)
            {
                this.Selected.Add(polyline);
            }
        }

        public void Visit(PolygonAnnotation polygon)
        {
            if (this.TargetAnnotation is PolygonAnnotation)
            {
                this.Selected.Add(polygon);
            }
        }

        public void Visit(CaretAnnotation caret)
        {
            if (this.TargetAnnotation is CaretAnnotation)
            {
                this.Selected.Add(caret);
            }
        }

        public void Visit(StampAnnotation stamp)
        {
            if (this.TargetAnnotation is StampAnnotation)
            {
                this.Selected.Add(stamp);
            }
        }

        public void Visit(WidgetAnnotation widget)
        {
            if (this.TargetAnnotation is WidgetAnnotation)
            {
                this.Selected.Add(widget);
            }
        }

        public void Visit(WatermarkAnnotation watermark)
        {
            if (this.TargetAnnotation is WatermarkAnnotation)
            {
                this.Selected.Add(watermark);
            }
        }

        public void Visit(MovieAnnotation movie)
        {
            if (this.TargetAnnotation is MovieAnnotation)
            {
                this.Selected.Add(movie);
            }
        }

        public void Visit(RichMediaAnnotation richMedia)
        {
            if (this.TargetAnnotation is RichMediaAnnotation)
            {
                this.Selected.Add(richMedia);
            }
        }

        public void Visit(ScreenAnnotation screen)
        {
            if (this.TargetAnnotation is ScreenAnnotation)
            {
                this.Selected.Add(screen);
            }
        }

        public void Visit(PDF3DAnnotation pdf3D)
        {
            if (this.TargetAnnotation is PDF3DAnnotation)
            {
                this.Selected.Add(pdf3D);
            }
        }

        public void Visit(ColorBarAnnotation colorBar)
        {
            if (this.TargetAnnotation is ColorBarAnnotation)
            {
                this.Selected.Add(colorBar);
            }
        }

        public void Visit(TrimMarkAnnotation trimMark)
        {
            if (this.TargetAnnotation is TrimMarkAnnotation)
            {
                this.Selected.Add(trimMark);
            }
        }

        public void Visit(BleedMarkAnnotation bleedMark)
        {
            if (this.TargetAnnotation is BleedMarkAnnotation)
            {
                this.Selected.Add(bleedMark);
            }
        }

        public void Visit(RegistrationMarkAnnotation registrationMark)
        {
            if (this.TargetAnnotation is RegistrationMarkAnnotation)
            {
                this.Selected.Add(registrationMark);
            }
        }

        /// <summary>
        /// Matching rests on the target's type alone, so a PageInformationAnnotation target selects
        /// every page-information annotation that is visited.
        /// </summary>
        public void Visit(PageInformationAnnotation pageInformation)
        {
            if (this.TargetAnnotation is PageInformationAnnotation)
            {
                this.Selected.Add(pageInformation);
            }
        }
    }
}
