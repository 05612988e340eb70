using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Annotation selector, implements IAnnotationVisitor.
    /// </summary>
    public sealed class AnnotationSelector : IAnnotationVisitor
    {
        /// <summary>
        /// Matches are kept in the order the walk calls Visit. The list is never cleared here, so
        /// reusing one selector for a second walk appends to the results of the first. An
        /// annotation visited twice is added twice.
        /// </summary>
        internal List<Annotation> Matches = new();
        /// <summary>
        /// Only the runtime type of this reference is used, never its contents. The parameterless
        /// constructor leaves it null, and then every Visit below fails its test and Selected stays
        /// empty. It is a writable field, so changing it during a walk changes which kind the later
        /// visits collect.
        /// </summary>
        internal Annotation Filter;

        /// <summary>
        /// Annotation selector, implements IAnnotationVisitor.
        /// </summary>
        public AnnotationSelector()
        {
        }


        /// <summary>
        /// Annotation selector, implements IAnnotationVisitor.
        /// </summary>
        public AnnotationSelector(Annotation annotation)
        {
            // A null argument is stored as it is, which gives the same empty result as the
            // parameterless constructor.
            Filter = annotation;
        }

        /// <summary>
        /// Returns list of selected annotations.
        /// </summary>
        public IList<Annotation> Selected => Matches;

        /// <summary>
        /// Visit Link. Checks if current annotation is link, and if so, adds to selected.
        /// </summary>
        /// <param name="link"> link</param>
        public void Visit(LinkAnnotation link)
        {
            // The test is made on Filter, not on link. The overload the walk calls decides the
            // kind of the visited annotation, and link itself is never type-checked. The is test
            // also passes when Filter's runtime type derives from LinkAnnotation, so a derived
            // filter still selects this kind.
            if (Filter is LinkAnnotation)
            {
                // Selected returns the Matches list itself, not a copy. Callers who already hold
                // it see this add at once, and anything they add or remove changes the selector's
                // results. A null link is added as a null entry when the filter matches, because
                // List<T> accepts null.
                Selected.Add((Annotation)link);
            }
        }

        /// <summary>
        /// Visit FileAttachmentAnnotation. Checks if current annotation is FileAttachmentAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="attachment">FileAttachmentAnnotation</param>
        public void Visit(FileAttachmentAnnotation attachment)
        {
            // This and every Visit below follow the same rule as the link case. The kind of Filter
            // is compared with the kind of the overload, and the visited instance is never
            // inspected.
            if (Filter is FileAttachmentAnnotation)
            {
                Selected.Add((Annotation)attachment);
            }
        }

        /// <summary>
        /// Visit TextAnnotation. Checks if current annotation is TextAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="text">TextAnnotation</param>
        public void Visit(TextAnnotation text)
        {
            if (Filter is TextAnnotation)
            {
                Selected.Add((Annotation)text);
            }
        }

        /// <summary>
        /// Visit RedactionAnnotation. Checks if current annotation is RedactionAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="redact">RedactionAnnotation</param>
        public void Visit(RedactionAnnotation redact)
        {
            if (Filter is RedactionAnnotation)
            {
                Selected.Add((Annotation)redact);
            }
        }

        /// <summary>
        /// Visit FreeTextAnnotation. Checks if current annotation is FreeTextAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="freetext">FreeTextAnnotation</param>
        public void Visit(FreeTextAnnotation freetext)
        {
            if (Filter is FreeTextAnnotation)
            {
                Selected.Add((Annotation)freetext);
            }
        }

        /// <summary>
        /// Visit HighlightAnnotation. Checks if current annotation is HighlightAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="highlight">HighlightAnnotation</param>
        public void Visit(HighlightAnnotation highlight)
        {
            // Worked example: Filter is a HighlightAnnotation, and the walk visits highlight A,
            // link B, then highlight C. Selected ends as [A, C]. B is skipped because
            // Visit(LinkAnnotation) finds that Filter is not a LinkAnnotation.
            if (Filter is HighlightAnnotation)
            {
                Selected.Add((Annotation)highlight);
            }
        }

        /// <summary>
        /// Visit UnderlineAnnotation. Checks if current annotation is UnderlineAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="underline">UnderlineAnnotation</param>
        public void Visit(UnderlineAnnotation underline)
        {
            if (Filter is UnderlineAnnotation)
            {
                Selected.Add((Annotation)underline);
            }
        }

        /// <summary>
        /// Visit StrikeOutAnnotation. Checks if current annotation is StrikeOutAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="strikeOut">StrikeOutAnnotation</param>
        public void Visit(StrikeOutAnnotation strikeOut)
        {
            if (Filter is StrikeOutAnnotation)
            {
                Selected.Add((Annotation)strikeOut);
            }
        }

        /// <summary>
        /// Visit SquigglyAnnotation. Checks if current annotation is SquigglyAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="squiggly">SquigglyAnnotation</param>
        public void Visit(SquigglyAnnotation squiggly)
        {
            if (Filter is SquigglyAnnotation)
            {
                Selected.Add((Annotation)squiggly);
            }
        }

        /// <summary>
        /// Visit PopupAnnotation. Checks if current annotation is PopupAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="popup">PopupAnnotation</param>
        public void Visit(PopupAnnotation popup)
        {
            // A popup is only collected when the walk itself calls this overload for it. Nothing
            // here follows a parent annotation to its popup.
            if (Filter is PopupAnnotation)
            {
                Selected.Add((Annotation)popup);
            }
        }

        /// <summary>
        /// Visit LineAnnotation. Checks if current annotation is LineAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="line">LineAnnotation</param>
        public void Visit(LineAnnotation line)
        {
            if (Filter is LineAnnotation)
            {
                Selected.Add((Annotation)line);
            }
        }

        /// <summary>
        /// Visit CircleAnnotation. Checks if current annotation is CircleAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="circle">CircleAnnotation</param>
        public void Visit(CircleAnnotation circle)
        {
            if (Filter is CircleAnnotation)
            {
                Selected.Add((Annotation)circle);
            }
        }

        /// <summary>
        /// Visit SquareAnnotation. Checks if current annotation is SquareAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="square">SquareAnnotation</param>
        public void Visit(SquareAnnotation square)
        {
            if (Filter is SquareAnnotation)
            {
                Selected.Add((Annotation)square);
            }
        }

        /// <summary>
        /// Visit InkAnnotation. Checks if current annotation is InkAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="ink">InkAnnotation</param>
        public void Visit(InkAnnotation ink)
        {
            if (Filter is InkAnnotation)
            {
                Selected.Add((Annotation)ink);
            }
        }

        /// <summary>
        /// Visit PolylineAnnotation. Checks if current annotation is PolylineAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="polyline">PolylineAnnotation</param>
        public void Visit(PolylineAnnotation polyline)
        {
            if (Filter is PolylineAnnotation)
            {
                Selected.Add((Annotation)polyline);
            }
        }

        /// <summary>
        /// Visit PolygonAnnotation. Checks if current annotation is PolygonAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="polygon">PolygonAnnotation</param>
        public void Visit(PolygonAnnotation polygon)
        {
            if (Filter is PolygonAnnotation)
            {
                Selected.Add((Annotation)polygon);
            }
        }

        /// <summary>
        /// Visit CaretAnnotation. Checks if current annotation is CaretAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="caret">CaretAnnotation</param>
        public void Visit(CaretAnnotation caret)
        {
            if (Filter is CaretAnnotation)
            {
                Selected.Add((Annotation)caret);
            }
        }

        /// <summary>
        /// Visit StampAnnotation. Checks if current annotation is StampAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="stamp">StampAnnotation</param>
        public void Visit(StampAnnotation stamp)
        {
            if (Filter is StampAnnotation)
            {
                Selected.Add((Annotation)stamp);
            }
        }

        /// <summary>
        /// Visit WidgetAnnotation. Checks if current annotation is WidgetAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="widget">WidgetAnnotation</param>
        public void Visit(WidgetAnnotation widget)
        {
            // Only the overload decides the match here too. A widget is never compared with the
            // filter's page, field or appearance, so every widget the walk reaches is collected.
            if (Filter is WidgetAnnotation)
            {
                Selected.Add((Annotation)widget);
            }
        }

        /// <summary>
        /// Visit WatermarkAnnotation. Checks if current annotation is WatermarkAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="watermark">WatermarkAnnotation</param>
        public void Visit(WatermarkAnnotation watermark)
        {
            if (Filter is WatermarkAnnotation)
            {
                Selected.Add((Annotation)watermark);
            }
        }

        /// <summary>
        /// Visit MovieAnnotation. Checks if current annotation is MovieAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="movie">MovieAnnotation</param>
        public void Visit(MovieAnnotation movie)
        {
            if (Filter is MovieAnnotation)
            {
                Selected.Add((Annotation)movie);
            }
        }

        /// <summary>
        /// Visit RichMediaAnnotation. Checks if current annotation is RichMediaAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="richMedia">RichMediaAnnotation</param>
        public void Visit(RichMediaAnnotation richMedia)
        {
            if (Filter is RichMediaAnnotation)
            {
                Selected.Add((Annotation)richMedia);
            }
        }

        /// <summary>
        /// Visit ScreenAnnotation. Checks if current annotation is ScreenAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="screen">ScreenAnnotation</param>
        public void Visit(ScreenAnnotation screen)
        {
            if (Filter is ScreenAnnotation)
            {
                Selected.Add((Annotation)screen);
            }
        }

        /// <summary>
        /// Visit PDF3DAnnotation. Checks if current annotation is PDF3DAnnotation, and if so, adds to selected.
        /// </summary>
        /// <param name="pdf3D">PDF3DAnnotation</param>
        public void Visit(PDF3DAnnotation pdf3D)
        {
            if (Filter is PDF3DAnnotation)
            {
                Selected.Add((Annotation)pdf3D);
            }
        }

        /// <summary>
        /// Visit ColorBarAnnotation. Checks if current annotation is ColorBarAnnotation, and if so, adds to selected.
        /// </summary>
        public void Visit(ColorBarAnnotation colorBar)
        {
            // The last five overloads have the same filter-type test as the rest. A filter of any
            // one of these kinds collects only visits of that kind.
            if (Filter is ColorBarAnnotation)
            {
                Selected.Add((Annotation)colorBar);
            }
        }


        /// <summary>
        /// Visit TrimMarkAnnotation. Checks if current annotation is TrimMarkAnnotation, and if so, adds to selected.
        /// </summary>
        public void Visit(TrimMarkAnnotation trimMark)
        {
            if (Filter is TrimMarkAnnotation)
            {
                Selected.Add((Annotation)trimMark);
            }
        }

        /// <summary>
        /// Visit BleedMarkAnnotation. Checks if current annotation is BleedMarkAnnotation, and if so, adds to selected.
        /// </summary>
        public void Visit(BleedMarkAnnotation bleedMark)
        {
            if (Filter is BleedMarkAnnotation)
            {
                Selected.Add((Annotation)bleedMark);
            }
        }

        /// <summary>
        /// Visit RegistrationMarkAnnotation. Checks if current annotation is RegistrationMarkAnnotation, and if so, adds to selected.
        /// </summary>
        public void Visit(RegistrationMarkAnnotation registrationMark)
        {
            if (Filter is RegistrationMarkAnnotation)
            {
                Selected.Add((Annotation)registrationMark);
            }
        }

        /// <summary>
        /// Visit PageInformationAnnotation. Checks if current annotation is PageInformationAnnotation, and if so, adds to selected.
        /// </summary>
        public void Visit(PageInformationAnnotation pageInformation)
        {
            if (Filter is PageInformationAnnotation)
            {
                Selected.Add((Annotation)pageInformation);
            }
        }
    }
}
