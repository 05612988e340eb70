using System.Collections.Generic;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Visitor class to retrieve certain type of annotation.
    /// </summary>
    public sealed class AnnotationSelector : IAnnotationVisitor
    {
        /// <summary>
        /// Matches are appended in the order the walk visits them. There is no duplicate check, so
        /// an annotation visited twice appears twice. Selected returns this same list rather than a
        /// copy. Changes made through it, or through this field by code in the assembly, show up in
        /// later reads. Replacing the field also changes what Selected returns, because the
        /// property reads the field each time.
        /// </summary>
        internal List<Annotation> selected;
        /// <summary>
        /// This field is set only in the constructor, so the kind being selected cannot change
        /// between visits.
        /// </summary>
        private readonly Annotation pattern;

        /// <summary>
        /// With this constructor the pattern stays null, and `null is T` is false for every type.
        /// So every Visit call adds nothing and Selected stays empty however many annotations are
        /// walked.
        /// </summary>
        public AnnotationSelector()
        {
            selected = new List<Annotation>();
        }

        /// <summary>
        /// The sample annotation is used only for its runtime type. None of its other contents are
        /// compared, so any annotation of the wanted kind works as the pattern. A null argument
        /// behaves like the parameterless constructor and selects nothing.
        /// </summary>
        public AnnotationSelector(Annotation annotation)
        {
            selected = new List<Annotation>();
            pattern = annotation;
        }

        /// <summary>
        /// Returns list of selected annotations
        /// </summary>
        public IList<Annotation> Selected => selected;

        /// <summary>
        /// Method to retrieve LinkAnnotations
        /// </summary>
        public void Visit(LinkAnnotation link)
        {
            // Each Visit overload runs for one annotation type, and it adds the visited annotation
            // only when the pattern's runtime type passes `is` for that same type. The test also
            // passes when the pattern's type derives from the checked type. So a pattern of a
            // derived type can select annotations from more than one overload. Every other
            // overload below repeats this same rule for its own type.
            if (pattern is LinkAnnotation)
            {
                Selected.Add(link);
            }
        }

        /// <summary>
        /// Method to retrieve FileAttachmentAnnotations
        /// </summary>
        public void Visit(FileAttachmentAnnotation attachment)
        {
            if (pattern is FileAttachmentAnnotation)
            {
                Selected.Add(attachment);
            }
        }

        /// <summary>
        /// Method to retrieve TextAnnotations
        /// </summary>
        public void Visit(TextAnnotation text)
        {
            if (pattern is TextAnnotation)
            {
                Selected.Add(text);
            }
        }

        /// <summary>
        /// Method to retrieve RedactAnnotations
        /// </summary>
        public void Visit(RedactionAnnotation redact)
        {
            if (pattern is RedactionAnnotation)
            {
                Selected.Add(redact);
            }
        }

        /// <summary>
        /// Method to retrieve FreeTextAnnotations.
        /// </summary>
        public void Visit(FreeTextAnnotation freetext)
        {
            if (pattern is FreeTextAnnotation)
            {
                Selected.Add(freetext);
            }
        }

        /// <summary>
        /// Method to retrieve HighlightAnnotations.
        /// </summary>
        public void Visit(HighlightAnnotation highlight)
        {
            if (pattern is HighlightAnnotation)
            {
                Selected.Add(highlight);
            }
        }

        /// <summary>
        /// Method to retrieve UnderlineAnnotations.
        /// </summary>
        public void Visit(UnderlineAnnotation underline)
        {
            if (pattern is UnderlineAnnotation)
            {
                Selected.Add(underline);
            }
        }

        /// <summary>
        /// Method to retrieve StrikeOutAnnotations.
        /// </summary>
        public void Visit(StrikeOutAnnotation strikeOut)
        {
            if (pattern is StrikeOutAnnotation)
            {
                Selected.Add(strikeOut);
            }
        }

        /// <summary>
        /// Method to retrieve SquigglyAnnotations.
        /// </summary>
        public void Visit(SquigglyAnnotation squiggly)
        {
            if (pattern is SquigglyAnnotation)
            {
                Selected.Add(squiggly);
            }
        }

        /// <summary>
        /// Method to retrieve PopupAnnotations.
        /// </summary>
        public void Visit(PopupAnnotation popup)
        {
            if (pattern is PopupAnnotation)
            {
                Selected.Add(popup);
            }
        }

        /// <summary>
        /// Method to retrieve LineAnnotations.
        /// </summary>
        public void Visit(LineAnnotation line)
        {
            if (pattern is LineAnnotation)
            {
                Selected.Add(line);
            }
        }

        /// <summary>
        /// Method to retrieve CircleAnnotations.
        /// </summary>
        public void Visit(CircleAnnotation circle)
        {
            if (pattern is CircleAnnotation)
            {
                Selected.Add(circle);
            }
        }

        /// <summary>
        /// Method to retrieve SquareAnnotations.
        /// </summary>
        public void Visit(SquareAnnotation square)
        {
            if (pattern is SquareAnnotation)
            {
                Selected.Add(square);
            }
        }

        /// <summary>
        /// Method to retrieve InkAnnotations.
        /// </summary>
        public void Visit(InkAnnotation ink)
        {
            if (pattern is InkAnnotation)
            {
                Selected.Add(ink);
            }
        }

        /// <summary>
        /// Method to retrieve PolylineAnnotations.
        /// </summary>
        public void Visit(PolylineAnnotation polyline)
        {
            if (pattern is PolylineAnnotation)
            {
                Selected.Add(polyline);
            }
        }

        /// <summary>
        /// Method to retrieve PolygonAnnotations.
        /// </summary>
        public void Visit(PolygonAnnotation polygon)
        {
            if (pattern is PolygonAnnotation)
            {
                Selected.Add(polygon);
            }
        }

        /// <summary>
        /// Method to retrieve CaretAnnotations.
        /// </summary>
        public void Visit(CaretAnnotation caret)
        {
            if (pattern is CaretAnnotation)
            {
                Selected.Add(caret);
            }
        }

        /// <summary>
        /// Method to retrieve StampAnnotations.
        /// </summary>
        public void Visit(StampAnnotation stamp)
        {
            if (pattern is StampAnnotation)
            {
                Selected.Add(stamp);
            }
        }

        /// <summary>
        /// Method to retrieve WidgetAnnotations.
        /// </summary>
        public void Visit(WidgetAnnotation widget)
        {
            if (pattern is WidgetAnnotation)
            {
                Selected.Add(widget);
            }
        }

        /// <summary>
        /// Method to retrieve WatermarkAnnotations.
        /// </summary>
        public void Visit(WatermarkAnnotation watermark)
        {
            if (pattern is WatermarkAnnotation)
            {
                Selected.Add(watermark);
            }
        }

        /// <summary>
        /// Method to retrieve MovieAnnotations.
        /// </summary>
        public void Visit(MovieAnnotation movie)
        {
            if (pattern is MovieAnnotation)
            {
                Selected.Add(movie);
            }
        }

        /// <summary>
        /// Method to retrieve RichMediaAnnotations.
        /// </summary>
        public void Visit(RichMediaAnnotation richMedia)
        {
            if (pattern is RichMediaAnnotation)
            {
                Selected.Add(richMedia);
            }
        }

        /// <summary>
        /// Method to retrieve ScreenAnnotations.
        /// </summary>
        public void Visit(ScreenAnnotation screen)
        {
            if (pattern is ScreenAnnotation)
            {
                Selected.Add(screen);
            }
        }

        /// <summary>
        /// Method to retrieve PDF3DAnnotations.
        /// </summary>
        public void Visit(PDF3DAnnotation pdf3D)
        {
            if (pattern is PDF3DAnnotation)
            {
                Selected.Add(pdf3D);
            }
        }

        /// <summary>
        /// Select <see cref="T:DraneZo.Annotations.ColorBarAnnotation" /> instances.
        /// </summary>
        public void Visit(ColorBarAnnotation colorBar)
        {
            if (pattern is ColorBarAnnotation)
            {
                Selected.Add(colorBar);
            }
        }

        /// <summary>
        /// Method to retrieve TrimMarkAnnotations.
        /// </summary>
        public void Visit(TrimMarkAnnotation trimMark)
        {
            if (pattern is TrimMarkAnnotation)
            {
                Selected.Add(trimMark);
            }
        }

        /// <summary>
        /// Method to retrieve BleedMarkAnnotations.
        /// </summary>
        public void Visit(BleedMarkAnnotation bleedMark)
        {
            if (pattern is BleedMarkAnnotation)
            {
                Selected.Add(bleedMark);
            }
        }

        /// <summary>
        /// Method to retrieve RegistrationMarkAnnotations.
        /// </summary>
        public void Visit(RegistrationMarkAnnotation registrationMark)
        {
            if (pattern is RegistrationMarkAnnotation)
            {
                Selected.Add(registrationMark);
            }
        }

        /// <summary>
        /// Method to retrieve PageInformationAnnotations.
        /// </summary>
        public void Visit(PageInformationAnnotation pageInformation)
        {
            if (pattern is PageInformationAnnotation)
            {
                Selected.Add(pageInformation);
            }
        }
    }
}
