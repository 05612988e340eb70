using System.Collections.Generic;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Utility visitor that collects annotations of the same type as a given annotation
    /// </summary>
    public sealed class AnnotationSelector : IAnnotationVisitor
    {
        /// <summary>
        /// Filled in visit order. Nothing here removes duplicates or clears between walks, so
        /// visiting the same annotation twice, or walking a second page with the same selector,
        /// appends again.
        /// </summary>
        internal List<Annotation> Collected;
        /// <summary>
        /// This is read on every Visit call, not captured once. Reassigning it partway through a
        /// walk changes which type later visits collect, while items already gathered stay in the
        /// list.
        /// </summary>
        internal Annotation Reference;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationSelector"/> class.
        /// </summary>
        public AnnotationSelector()
        {
            // Reference stays null here, and `null is T` is always false, so a selector built this
            // way collects nothing until Reference is assigned.
            Collected = new List<Annotation>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationSelector"/> class.
        /// </summary>
        /// <param name="annotation">Annotation whose type is selected.</param>
        public AnnotationSelector(Annotation annotation)
        {
            Collected = new List<Annotation>();
            // No null check is made here. A null annotation behaves like the parameterless
            // constructor: every Visit test fails and nothing is collected.
            Reference = annotation;
        }

        /// <summary>
        /// List of selected annotations
        /// </summary>
        public IList<Annotation> Selected
        {
            get
            {
                // Returns the same list object as Collected, not a copy. Items added or removed
                // through Selected change Collected, and later visits keep appending to what the
                // caller already holds.
                return Collected;
            }
        }

        /// <summary>
        /// Process link annotation
        /// </summary>
        public void Visit(LinkAnnotation link)
        {
            // The test is on the reference's runtime type, not on the visited object's. It also
            // passes when Reference's type derives from LinkAnnotation. The overload that runs
            // depends on the static type the visit is dispatched with. Every Visit below follows
            // this same pattern with its own type.
            if (Reference is LinkAnnotation)
            {
                this.Selected.Add(link);
            }
        }

        /// <summary>
        /// Process file attachment annotation
        /// </summary>
        public void Visit(FileAttachmentAnnotation attachment)
        {
            if (Reference is FileAttachmentAnnotation)
            {
                this.Selected.Add(attachment);
            }
        }

        /// <summary>
        /// Process text annotation
        /// </summary>
        public void Visit(TextAnnotation text)
        {
            if (Reference is TextAnnotation)
            {
                this.Selected.Add(text);
            }
        }

        /// <summary>
        /// Process redaction annotation
        /// </summary>
        public void Visit(RedactionAnnotation redact)
        {
            if (Reference is RedactionAnnotation)
            {
                this.Selected.Add(redact);
            }
        }

        /// <summary>
        /// Process free text annotation
        /// </summary>
        public void Visit(FreeTextAnnotation freetext)
        {
            if (Reference is FreeTextAnnotation)
            {
                this.Selected.Add(freetext);
            }
        }

        /// <summary>
        /// Process highlight annotation
        /// </summary>
        public void Visit(HighlightAnnotation highlight)
        {
            if (Reference is HighlightAnnotation)
            {
                this.Selected.Add(highlight);
            }
        }

        /// <summary>
        /// Process underline annotation
        /// </summary>
        public void Visit(UnderlineAnnotation underline)
        {
            if (Reference is UnderlineAnnotation)
            {
                this.Selected.Add(underline);
            }
        }

        /// <summary>
        /// Process strikeout annotation
        /// </summary>
        public void Visit(StrikeOutAnnotation strikeOut)
        {
            if (Reference is StrikeOutAnnotation)
            {
                this.Selected.Add(strikeOut);
            }
        }

        /// <summary>
        /// Process squiggly annotation
        /// </summary>
        public void Visit(SquigglyAnnotation squiggly)
        {
            if (Reference is SquigglyAnnotation)
            {
                this.Selected.Add(squiggly);
            }
        }

        /// <summary>
        /// Process popup annotation
        /// </summary>
        public void Visit(PopupAnnotation popup)
        {
            if (Reference is PopupAnnotation)
            {
                this.Selected.Add(popup);
            }
        }

        /// <summary>
        /// Process line annotation
        /// </summary>
        public void Visit(LineAnnotation line)
        {
            if (Reference is LineAnnotation)
            {
                this.Selected.Add(line);
            }
        }

        /// <summary>
        /// Process circle annotation
        /// </summary>
        public void Visit(CircleAnnotation circle)
        {
            if (Reference is CircleAnnotation)
            {
                this.Selected.Add(circle);
            }
        }

        /// <summary>
        /// Process square annotation
        /// </summary>
        public void Visit(SquareAnnotation square)
        {
            if (Reference is SquareAnnotation)
            {
                this.Selected.Add(square);
            }
        }

        /// <summary>
        /// Process ink annotation
        /// </summary>
        public void Visit(InkAnnotation ink)
        {
            if (Reference is InkAnnotation)
            {
                this.Selected.Add(ink);
            }
        }

        /// <summary>
        /// Process polyline annotation
        /// </summary>
        public void Visit(PolylineAnnotation polyline)
        {
            if (Reference is PolylineAnnotation)
            {
                this.Selected.Add(polyline);
            }
        }

        /// <summary>
        /// Process polygon annotation
        /// </summary>
        public void Visit(PolygonAnnotation polygon)
        {
            if (Reference is PolygonAnnotation)
            {
                this.Selected.Add(polygon);
            }
        }

        /// <summary>
        /// Process caret annotation
        /// </summary>
        public void Visit(CaretAnnotation caret)
        {
            if (Reference is CaretAnnotation)
            {
                this.Selected.Add(caret);
            }
        }

        /// <summary>
        /// Process stamp annotation
        /// </summary>
        public void Visit(StampAnnotation stamp)
        {
            if (Reference is StampAnnotation)
            {
                this.Selected.Add(stamp);
            }
        }

        /// <summary>
        /// Process widget annotation
        /// </summary>
        public void Visit(WidgetAnnotation widget)
        {
            if (Reference is WidgetAnnotation)
            {
                this.Selected.Add(widget);
            }
        }

        /// <summary>
        /// Process watermark annotation
        /// </summary>
        public void Visit(WatermarkAnnotation watermark)
        {
            if (Reference is WatermarkAnnotation)
            {
                this.Selected.Add(watermark);
            }
        }

        /// <summary>
        /// Process movie annotation
        /// </summary>
        public void Visit(MovieAnnotation movie)
        {
            if (Reference is MovieAnnotation)
            {
                this.Selected.Add(movie);
            }
        }

        /// <summary>
        /// Process RichMedia annotation
        /// </summary>
        public void Visit(RichMediaAnnotation richMedia)
        {
            if (Reference is RichMediaAnnotation)
            {
                this.Selected.Add(richMedia);
            }
        }

        /// <summary>
        /// Process screen annotation
        /// </summary>
        public void Visit(ScreenAnnotation screen)
        {
            if (Reference is ScreenAnnotation)
            {
                this.Selected.Add(screen);
            }
        }

        /// <summary>
        /// Process PDF3D annotation
        /// </summary>
        public void Visit(PDF3DAnnotation pdf3D)
        {
            if (Reference is PDF3DAnnotation)
            {
                this.Selected.Add(pdf3D);
            }

        }

        /// <summary>
        /// Process color bar annotation
        /// </summary>
        public void Visit(ColorBarAnnotation colorBar)
        {
            if (Reference is ColorBarAnnotation)
            {
                this.Selected.Add(colorBar);
            }

        }

        /// <summary>
        /// Process trim mark annotation
        /// </summary>
        public void Visit(TrimMarkAnnotation trimMark)
        {
            if (Reference is TrimMarkAnnotation)
            {
                this.Selected.Add(trimMark);
            }

        }

        /// <summary>
        /// Process bleed mark annotation
        /// </summary>
        public void Visit(BleedMarkAnnotation bleedMark)
        {
            if (Reference is BleedMarkAnnotation)
            {
                this.Selected.Add(bleedMark);
            }

        }

        /// <summary>
        /// Process registration mark annotation
        /// </summary>
        public void Visit(RegistrationMarkAnnotation registrationMark)
        {
            if (Reference is RegistrationMarkAnnotation)
            {
                this.Selected.Add(registrationMark);
            }

        }

        /// <summary>
        /// Process page information annotation
        /// </summary>
        public void Visit(PageInformationAnnotation pageInformation)
        {
            if (Reference is PageInformationAnnotation)
            {
                this.Selected.Add(pageInformation);
            }

        }
    }

}
