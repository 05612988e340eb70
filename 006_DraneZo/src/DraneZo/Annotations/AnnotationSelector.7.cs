/*
 * Collects, into one growing list, the annotations handed to its Visit overloads whenever the
 * sample annotation given at construction is an instance of that overload's parameter type. Each
 * overload runs the same test on the stored sample and appends its argument through Selected. The
 * list therefore fills in the order the visits arrive and is never cleared, reordered or
 * deduplicated. Which overload runs is fixed by the compile-time type of the argument, so one
 * selector can be passed through many visits and read once afterwards.
 */
namespace DraneZo.Annotations
{
    /// <summary>
    /// Selects the visited annotations that are of the same type as a given annotation.
    /// </summary>
    public sealed class AnnotationSelector : IAnnotationVisitor
    {
        /// <summary>
        /// Shared result list: every overload appends to it through Selected, and this one list
        /// instance lives for the whole life of the selector, so results from all visits pile up
        /// here; an annotation visited twice appears twice.
        /// </summary>
        internal System.Collections.Generic.List<Annotation> selectedAnnotations;

        /// <summary>
        /// Fixed at construction and only read afterwards; it is not added to the list itself
        /// unless it is also visited. When the parameterless constructor leaves it null, every is
        /// test below fails, so that selector collects nothing.
        /// </summary>
        private readonly Annotation sampleAnnotation;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationSelector" /> class.
        /// </summary>
        public AnnotationSelector()
        {
            // The sample stays null here, so with this constructor Selected remains empty however
            // many annotations are visited.
            this.selectedAnnotations = new System.Collections.Generic.List<Annotation>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationSelector" /> class.
        /// </summary>
        /// <param name="annotation">The annotation whose type is selected.</param>
        public AnnotationSelector(Annotation annotation)
        {
            this.selectedAnnotations = new System.Collections.Generic.List<Annotation>();
            // No null check: passing null gives the same empty selection as the parameterless
            // constructor.
            this.sampleAnnotation = annotation;
        }

        /// <summary>
        /// Gets a <see cref="System.Collections.Generic.IList{Annotation}" /> instance which contain selected <see cref="Annotation" /> object elements.
        /// </summary>
        public System.Collections.Generic.IList<Annotation> Selected
        {
            get
            {
                // Returns the live list rather than a copy, so the overloads add through this
                // property and callers see later additions; anything a caller adds or removes also
                // changes the selector's own results.
                return this.selectedAnnotations;
            }
        }

        public void Visit(LinkAnnotation link)
        {
            // The test is on the sample, not on the visited link: the link is kept whenever the
            // sample is a LinkAnnotation or of any type derived from it. For example, a
            // LinkAnnotation sample visited with three links and two text annotations leaves
            // exactly the three links in Selected, in visit order.
            if (this.sampleAnnotation is LinkAnnotation)
            {
                this.Selected.Add(link);
            }
        }

        public void Visit(FileAttachmentAnnotation attachment)
        {
            if (this.sampleAnnotation is FileAttachmentAnnotation)
            {
                this.Selected.Add(attachment);
            }
        }

        public void Visit(TextAnnotation text)
        {
            if (this.sampleAnnotation is TextAnnotation)
            {
                this.Selected.Add(text);
            }
        }

        public void Visit(RedactionAnnotation redact)
        {
            if (this.sampleAnnotation is RedactionAnnotation)
            {
                this.Selected.Add(redact);
            }
        }

        public void Visit(FreeTextAnnotation freetext)
        {
            if (this.sampleAnnotation is FreeTextAnnotation)
            {
                this.Selected.Add(freetext);
            }
        }

        public void Visit(HighlightAnnotation highlight)
        {
            if (this.sampleAnnotation is HighlightAnnotation)
            {
                this.Selected.Add(highlight);
            }
        }

        public void Visit(UnderlineAnnotation underline)
        {
            if (this.sampleAnnotation is UnderlineAnnotation)
            {
                this.Selected.Add(underline);
            }
        }

        public void Visit(StrikeOutAnnotation strikeOut)
        {
            if (this.sampleAnnotation is StrikeOutAnnotation)
            {
                this.Selected.Add(strikeOut);
            }
        }

        public void Visit(SquigglyAnnotation squiggly)
        {
            if (this.sampleAnnotation is SquigglyAnnotation)
            {
                this.Selected.Add(squiggly);
            }
        }

        public void Visit(PopupAnnotation popup)
        {
            if (this.sampleAnnotation is PopupAnnotation)
            {
                this.Selected.Add(popup);
            }
        }

        /// <summary>
        /// Visit a line annotation.
        /// </summary>
        public void Visit(LineAnnotation line)
        {
            // Same pattern as every other overload: with a LineAnnotation sample, a visited
            // CircleAnnotation goes to the circle overload, whose test fails unless the sample is
            // also a CircleAnnotation, so the circle is skipped.
            if (this.sampleAnnotation is LineAnnotation)
            {
                this.Selected.Add(line);
            }
        }

        public void Visit(CircleAnnotation circle)
        {
            if (this.sampleAnnotation is CircleAnnotation)
            {
                this.Selected.Add(circle);
            }
        }

        public void Visit(SquareAnnotation square)
        {
            if (this.sampleAnnotation is SquareAnnotation)
            {
                this.Selected.Add(square);
            }
        }

        public void Visit(InkAnnotation ink)
        {
            if (this.sampleAnnotation is InkAnnotation)
            {
                this.Selected.Add(ink);
            }
        }

        public void Visit(PolylineAnnotation polyline)
        {
            if (this.sampleAnnotation is PolylineAnnotation)
            {
                this.Selected.Add(polyline);
            }
        }

        public void Visit(PolygonAnnotation polygon)
        {
            if (this.sampleAnnotation is PolygonAnnotation)
            {
                this.Selected.Add(polygon);
            }
        }

        public void Visit(CaretAnnotation caret)
        {
            if (this.sampleAnnotation is CaretAnnotation)
            {
                this.Selected.Add(caret);
            }
        }

        public void Visit(StampAnnotation stamp)
        {
            if (this.sampleAnnotation is StampAnnotation)
            {
                this.Selected.Add(stamp);
            }
        }

        public void Visit(WidgetAnnotation widget)
        {
            if (this.sampleAnnotation is WidgetAnnotation)
            {
                this.Selected.Add(widget);
            }
        }

        public void Visit(WatermarkAnnotation watermark)
        {
            if (this.sampleAnnotation is WatermarkAnnotation)
            {
                this.Selected.Add(watermark);
            }
        }

        public void Visit(MovieAnnotation movie)
        {
            if (this.sampleAnnotation is MovieAnnotation)
            {
                this.Selected.Add(movie);
            }
        }

        public void Visit(RichMediaAnnotation richMedia)
        {
            if (this.sampleAnnotation is RichMediaAnnotation)
            {
                this.Selected.Add(richMedia);
            }
        }

        public void Visit(ScreenAnnotation screen)
        {
            if (this.sampleAnnotation is ScreenAnnotation)
            {
                this.Selected.Add(screen);
            }
        }

        public void Visit(PDF3DAnnotation pdf3D)
        {
            if (this.sampleAnnotation is PDF3DAnnotation)
            {
                this.Selected.Add(pdf3D);
            }
        }

        public void Visit(ColorBarAnnotation colorBar)
        {
            if (this.sampleAnnotation is ColorBarAnnotation)
            {
                this.Selected.Add(colorBar);
            }
        }

        public void Visit(TrimMarkAnnotation trimMark)
        {
            if (this.sampleAnnotation is TrimMarkAnnotation)
            {
                this.Selected.Add(trimMark);
            }
        }

        public void Visit(BleedMarkAnnotation bleedMark)
        {
            if (this.sampleAnnotation is BleedMarkAnnotation)
            {
                this.Selected.Add(bleedMark);
            }
        }

        public void Visit(RegistrationMarkAnnotation registrationMark)
        {
            if (this.sampleAnnotation is RegistrationMarkAnnotation)
            {
                this.Selected.Add(registrationMark);
            }
        }

        /// <summary>
        /// Adding an annotation type here means adding another overload with the same sample test
        /// and Add call; no other member of this class needs to change.
        /// </summary>
        public void Visit(PageInformationAnnotation pageInformation)
        {
            if (this.sampleAnnotation is PageInformationAnnotation)
            {
                this.Selected.Add(pageInformation);
            }
        }
    }
}
