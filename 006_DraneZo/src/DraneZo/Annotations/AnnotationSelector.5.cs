using System.Collections.Generic;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Provides functionality to filter collection of annotations by it type.
    /// Sample: 
    /// AnnotationSelector selector = new AnnotationSelector(new TextAnnotation(page, Rectangle.Trivial))
    /// foreach annotation selector.Visit(annotation)
    /// collection selector.Selected may be used as filtered annotations list
    /// </summary>
    public sealed class AnnotationSelector : IAnnotationVisitor
    {
        /// <summary>
        /// Holds every match in the order visited. Nothing here removes entries, so one selector
        /// keeps accumulating across all the annotations and pages it visits. Start a new instance
        /// for a new selection.
        /// </summary>
        internal List<Annotation> SelectedAnnotations;
        /// <summary>
        /// Only this sample's runtime type is read. Its page, rectangle and other state play no
        /// part in matching. It stays null when the parameterless constructor is used.
        /// </summary>
        readonly Annotation _expectedType;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationSelector"/> class.
        /// </summary>
        public AnnotationSelector()
        {
            // With no sample, _expectedType stays null. Because `null is T` is false for every T,
            // no Visit overload adds anything and Selected stays empty.
            this.SelectedAnnotations = new List<Annotation>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationSelector"/> class.
        /// </summary>
        /// <param name="annotation">Annotation object to compare types with.</param>
        public AnnotationSelector(Annotation annotation)
        {
            this.SelectedAnnotations = new List<Annotation>();
            // A null sample behaves like the parameterless constructor, so nothing is ever
            // selected. A sample whose class derives from one of the visited types also passes the
            // `is` test in that type's overload. Such a sample can therefore match more than one
            // overload.
            this._expectedType = annotation;
        }

        /// <summary>
        /// Gets the annotations with correct type.
        /// </summary>
        public IList<Annotation> Selected
        {
            // Returns the internal list itself, not a copy. Entries a caller adds or removes
            // through it change the same list the Visit methods append to.
            get { return SelectedAnnotations; }
        }

        /// <summary>
        /// Selects LinkAnnotation
        /// </summary>
        /// <param name="link">Annotation to check type.</param>
        public void Visit(LinkAnnotation link)
        {
            // The decision rests only on the sample's type and on which overload the caller
            // invoked. The visited object's own runtime type is never tested. Every overload below
            // follows this same rule.
            if (_expectedType is LinkAnnotation)
            {
                // There is no duplicate check, so visiting the same annotation twice adds it
                // twice. A null argument is also added when the sample matches, since List<T>
                // accepts null.
                Selected.Add(link);
            }
        }

        /// <summary>
        /// Selects FileAttachmentAnnotation
        /// </summary>
        /// <param name="attachment">Annotation to check type.</param>
        public void Visit(FileAttachmentAnnotation attachment)
        {
            if (_expectedType is FileAttachmentAnnotation)
            {
                Selected.Add(attachment);
            }
        }

        /// <summary>
        /// Selects TextAnnotation
        /// </summary>
        /// <param name="text">Annotation to check type.</param>
        public void Visit(TextAnnotation text)
        {
            if (_expectedType is TextAnnotation)
            {
                Selected.Add(text);
            }
        }

        /// <summary>
        /// Selects RedactionAnnotation
        /// </summary>
        /// <param name="redact">Annotation to check type.</param>
        public void Visit(RedactionAnnotation redact)
        {
            if (_expectedType is RedactionAnnotation)
            {
                Selected.Add(redact);
            }
        }

        /// <summary>
        /// Selects FreeTextAnnotation
        /// </summary>
        /// <param name="freetext">Annotation to check type.</param>
        public void Visit(FreeTextAnnotation freetext)
        {
            if (_expectedType is FreeTextAnnotation)
            {
                Selected.Add(freetext);
            }
        }

        /// <summary>
        /// Selects HighlightAnnotation
        /// </summary>
        /// <param name="highlight">Annotation to check type.</param>
        public void Visit(HighlightAnnotation highlight)
        {
            if (_expectedType is HighlightAnnotation)
            {
                Selected.Add(highlight);
            }
        }

        /// <summary>
        /// Selects UnderlineAnnotation
        /// </summary>
        /// <param name="underline">Annotation to check type.</param>
        public void Visit(UnderlineAnnotation underline)
        {
            if (_expectedType is UnderlineAnnotation)
            {
                Selected.Add(underline);
            }
        }

        /// <summary>
        /// Selects StrikeOutAnnotation
        /// </summary>
        /// <param name="strikeOut">Annotation to check type.</param>
        public void Visit(StrikeOutAnnotation strikeOut)
        {
            if (_expectedType is StrikeOutAnnotation)
            {
                Selected.Add(strikeOut);
            }
        }

        /// <summary>
        /// Selects SquigglyAnnotation
        /// </summary>
        /// <param name="squiggly">Annotation to check type.</param>
        public void Visit(SquigglyAnnotation squiggly)
        {
            if (_expectedType is SquigglyAnnotation)
            {
                Selected.Add(squiggly);
            }
        }

        /// <summary>
        /// Selects PopupAnnotation
        /// </summary>
        /// <param name="popup">Annotation to check type.</param>
        public void Visit(PopupAnnotation popup)
        {
            if (_expectedType is PopupAnnotation)
            {
                Selected.Add(popup);
            }
        }

        /// <summary>
        /// Selects LineAnnotation
        /// </summary>
        /// <param name="line">Annotation to check type.</param>
        public void Visit(LineAnnotation line)
        {
            if (_expectedType is LineAnnotation)
            {
                Selected.Add(line);
            }
        }

        /// <summary>
        /// Selects CircleAnnotation
        /// </summary>
        /// <param name="circle">Annotation to check type.</param>
        public void Visit(CircleAnnotation circle)
        {
            if (_expectedType is CircleAnnotation)
            {
                Selected.Add(circle);
            }
        }

        /// <summary>
        /// Selects SquareAnnotation
        /// </summary>
        /// <param name="square">Annotation to check type.</param>
        public void Visit(SquareAnnotation square)
        {
            if (_expectedType is SquareAnnotation)
            {
                Selected.Add(square);
            }
        }

        /// <summary>
        /// Selects InkAnnotation
        /// </summary>
        /// <param name="ink">Annotation to check type.</param>
        public void Visit(InkAnnotation ink)
        {
            if (_expectedType is InkAnnotation)
            {
                Selected.Add(ink);
            }
        }

        /// <summary>
        /// Selects PolylineAnnotation
        /// </summary>
        /// <param name="polyline">Annotation to check type.</param>
        public void Visit(PolylineAnnotation polyline)
        {
            if (_expectedType is PolylineAnnotation)
            {
                Selected.Add(polyline);
            }
        }

        /// <summary>
        /// Selects PolygonAnnotation
        /// </summary>
        /// <param name="polygon">Annotation to check type.</param>
        public void Visit(PolygonAnnotation polygon)
        {
            if (_expectedType is PolygonAnnotation)
            {
                Selected.Add(polygon);
            }
        }

        /// <summary>
        /// Selects CaretAnnotation
        /// </summary>
        /// <param name="caret">Annotation to check type.</param>
        public void Visit(CaretAnnotation caret)
        {
            if (_expectedType is CaretAnnotation)
            {
                Selected.Add(caret);
            }
        }

        /// <summary>
        /// Selects StampAnnotation
        /// </summary>
        /// <param name="stamp">Annotation to check type.</param>
        public void Visit(StampAnnotation stamp)
        {
            if (_expectedType is StampAnnotation)
            {
                Selected.Add(stamp);
            }
        }

        /// <summary>
        /// Selects WidgetAnnotation
        /// </summary>
        /// <param name="widget">Annotation to check type.</param>
        public void Visit(WidgetAnnotation widget)
        {
            if (_expectedType is WidgetAnnotation)
            {
                Selected.Add(widget);
            }
        }

        /// <summary>
        /// Selects WatermarkAnnotation
        /// </summary>
        /// <param name="watermark">Annotation to check type.</param>
        public void Visit(WatermarkAnnotation watermark)
        {
            if (_expectedType is WatermarkAnnotation)
            {
                Selected.Add(watermark);
            }
        }

        /// <summary>
        /// Selects MovieAnnotation
        /// </summary>
        /// <param name="movie">Annotation to check type.</param>
        public void Visit(MovieAnnotation movie)
        {
            if (_expectedType is MovieAnnotation)
            {
                Selected.Add(movie);
            }
        }

        /// <summary>
        /// Selects RichMediaAnnotation
        /// </summary>
        /// <param name="richMedia">Annotation to check type.</param>
        public void Visit(RichMediaAnnotation richMedia)
        {
            if (_expectedType is RichMediaAnnotation)
            {
                Selected.Add(richMedia);
            }
        }

        /// <summary>
        /// Selects ScreenAnnotation
        /// </summary>
        /// <param name="screen">Annotation to check type.</param>
        public void Visit(ScreenAnnotation screen)
        {
            if (_expectedType is ScreenAnnotation)
            {
                Selected.Add(screen);
            }
        }

        /// <summary>
        /// Selects PDF3DAnnotation
        /// </summary>
        /// <param name="pdf3D">Annotation to check type.</param>
        public void Visit(PDF3DAnnotation pdf3D)
        {
            if (_expectedType is PDF3DAnnotation)
            {
                Selected.Add(pdf3D);
            }
        }

        /// <summary>
        /// Selects ColorBarAnnotation
        /// </summary>
        /// <param name="colorBar">Annotation to check type.</param>
        public void Visit(ColorBarAnnotation colorBar)
        {
            if (_expectedType is ColorBarAnnotation)
            {
                Selected.Add(colorBar);
            }
        }

        /// <summary>
        /// Selects TrimMarkAnnotation
        /// </summary>
        /// <param name="trimMark">Annotation to check type.</param>
        public void Visit(TrimMarkAnnotation trimMark)
        {
            if (_expectedType is TrimMarkAnnotation)
            {
                Selected.Add(trimMark);
            }
        }

        /// <summary>
        /// Selects BleedMarkAnnotation
        /// </summary>
        /// <param name="bleedMark">Annotation to check type.</param>
        public void Visit(BleedMarkAnnotation bleedMark)
        {
            if (_expectedType is BleedMarkAnnotation)
            {
                Selected.Add(bleedMark);
            }
        }

        /// <summary>
        /// Selects RegistrationMarkAnnotation
        /// </summary>
        /// <param name="registrationMark">Annotation to check type.</param>
        public void Visit(RegistrationMarkAnnotation registrationMark)
        {
            if (_expectedType is RegistrationMarkAnnotation)
            {
                Selected.Add(registrationMark);
            }
        }

        /// <summary>
        /// Selects PageInformationAnnotation
        /// </summary>
        /// <param name="pageInformation">Annotation to check type.</param>
        public void Visit(PageInformationAnnotation pageInformation)
        {
            if (_expectedType is PageInformationAnnotation)
            {
                Selected.Add(pageInformation);
            }
        }
    }
}
