namespace DraneZo.Annotations
{
    /// <summary>
    /// Class that represent an annotation selector for further transformation to another representation.
    /// </summary>
    /// <remarks>
    /// This visitor's functioning based on object's type casting. If the object is successfully cast 
    /// to type that visitor should process - transformation will happen.
    /// </remarks>
    public sealed class AnnotationSelector : IAnnotationVisitor
    {
        /// <summary>
        /// Container Annotation elements for return.
        /// </summary>
        internal System.Collections.Generic.List<Annotation> SelectedAnnotations;

        /// <summary>
        /// Annotation for transformation.
        /// </summary>
        private readonly Annotation sourceAnnotation;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationSelector"/> class.
        /// </summary>
        public AnnotationSelector() => SelectedAnnotations = new System.Collections.Generic.List<Annotation>();

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationSelector"/> class.
        /// </summary>
        /// <param name="annotation">Annotation to transform.</param>
        public AnnotationSelector(Annotation annotation)
        {
            // Each selector owns a fresh, empty list, so selections made by separate selectors
            // never mix. The list stays empty until a Visit overload whose type matches the sample
            // runs.
            SelectedAnnotations = new System.Collections.Generic.List<Annotation>();
            // The sample is stored as given, without a null check. With a null sample every "is"
            // test in this class is false, so no Visit call selects anything. The parameterless
            // constructor leaves this field unset, so a selector built that way always ends up
            // with an empty selection.
            sourceAnnotation = annotation;
        }

        /// <summary>
        /// Gets selected Annotations.
        /// </summary>
        /// <value>
        /// A note Annotations.
        /// </value>
        public System.Collections.Generic.IList<Annotation> Selected => SelectedAnnotations;

        /// <summary>
        /// Visits a specified link.
        /// </summary>
        /// <param name="link">The link.</param>
        public void Visit(LinkAnnotation link)
        {
            // The test looks only at the runtime type of the sample given to the constructor,
            // never at the visited link. An "is" check also succeeds when the sample's type
            // derives from LinkAnnotation, so a derived sample still selects plain links. Every
            // Visit overload below applies this same rule with its own type.
            if (sourceAnnotation is LinkAnnotation)
            {
                // Selected hands out this same list rather than a copy, so callers see every later
                // addition and can also change its contents. Items stay in the order they were
                // visited. List keeps duplicates, so visiting one annotation twice adds it twice.
                // The visited argument is not checked for null, so a null passed in while the
                // sample matches is stored as well. If the sample itself is among the visited
                // annotations, it is collected along with the others.
                Selected.Add(link);
            }
        }

        /// <summary>
        /// Visits a specified attachment.
        /// </summary>
        /// <param name="attachment">The attachment.</param>
        public void Visit(FileAttachmentAnnotation attachment)
        {
            // No property of either annotation is compared; only the kind matters. With an
            // attachment sample, every attachment visited is taken, whatever it holds.
            if (sourceAnnotation is FileAttachmentAnnotation)
            {
                Selected.Add(attachment);
            }
        }

        /// <summary>
        /// Visits a specified text.
        /// </summary>
        /// <param name="text">The text.</param>
        public void Visit(TextAnnotation text)
        {
            if (sourceAnnotation is TextAnnotation)
            {
                Selected.Add(text);
            }
        }

        /// <summary>
        /// Visits a specified redact.
        /// </summary>
        /// <param name="redact">The redact.</param>
        public void Visit(RedactionAnnotation redact)
        {
            if (sourceAnnotation is RedactionAnnotation)
            {
                Selected.Add(redact);
            }
        }

        /// <summary>
        /// Visits a specified freetext.
        /// </summary>
        /// <param name="freetext">The freetext.</param>
        public void Visit(FreeTextAnnotation freetext)
        {
            if (sourceAnnotation is FreeTextAnnotation)
            {
                Selected.Add(freetext);
            }
        }

        /// <summary>
        /// Visits a specified highlight.
        /// </summary>
        /// <param name="highlight">The highlight.</param>
        public void Visit(HighlightAnnotation highlight)
        {
            if (sourceAnnotation is HighlightAnnotation)
            {
                Selected.Add(highlight);
            }
        }

        /// <summary>
        /// Visits a specified underline.
        /// </summary>
        /// <param name="underline">The underline.</param>
        public void Visit(UnderlineAnnotation underline)
        {
            if (sourceAnnotation is UnderlineAnnotation)
            {
                Selected.Add(underline);
            }
        }

        /// <summary>
        /// Visits a specified StrikeOut annotation.
        /// </summary>
        /// <param name="strikeOut">The StrikeOut annotation.</param>
        public void Visit(StrikeOutAnnotation strikeOut)
        {
            if (sourceAnnotation is StrikeOutAnnotation)
            {
                Selected.Add(strikeOut);
            }
        }

        /// <summary>
        /// Visits a specified Squiggly annotation.
        /// </summary>
        /// <param name="squiggly">The Squiggly annotation.</param>
        public void Visit(SquigglyAnnotation squiggly)
        {
            if (sourceAnnotation is SquigglyAnnotation)
            {
                Selected.Add(squiggly);
            }
        }

        /// <summary>
        /// Visits a specified popup.
        /// </summary>
        /// <param name="popup">The popup.</param>
        public void Visit(PopupAnnotation popup)
        {
            if (sourceAnnotation is PopupAnnotation)
            {
                Selected.Add(popup);
            }
        }

        /// <summary>
        /// Visits a specified line.
        /// </summary>
        /// <param name="line">The line.</param>
        public void Visit(LineAnnotation line)
        {
            if (sourceAnnotation is LineAnnotation)
            {
                Selected.Add(line);
            }
        }

        /// <summary>
        /// Visits a specified circle.
        /// </summary>
        /// <param name="circle">The circle.</param>
        public void Visit(CircleAnnotation circle)
        {
            if (sourceAnnotation is CircleAnnotation)
            {
                Selected.Add(circle);
            }
        }

        /// <summary>
        /// Visits a specified square.
        /// </summary>
        /// <param name="square">The square.</param>
        public void Visit(SquareAnnotation square)
        {
            if (sourceAnnotation is SquareAnnotation)
            {
                Selected.Add(square);
            }
        }

        /// <summary>
        /// Visits a specified ink.
        /// </summary>
        /// <param name="ink">The ink.</param>
        public void Visit(InkAnnotation ink)
        {
            if (sourceAnnotation is InkAnnotation)
            {
                Selected.Add(ink);
            }
        }

        /// <summary>
        /// Visits a specified polyline.
        /// </summary>
        /// <param name="polyline">The polyline.</param>
        public void Visit(PolylineAnnotation polyline)
        {
            if (sourceAnnotation is PolylineAnnotation)
            {
                Selected.Add(polyline);
            }
        }

        /// <summary>
        /// Visits a specified polygon.
        /// </summary>
        /// <param name="polygon">The polygon.</param>
        public void Visit(PolygonAnnotation polygon)
        {

            // As with every overload, a sample of another kind makes this call a no-op. The
            // visited polygon is neither recorded nor changed.
            if (sourceAnnotation is PolygonAnnotation)
            {
                Selected.Add(polygon);
            }
        }

        /// <summary>
        /// Visits a specified caret.
        /// </summary>
        /// <param name="caret">The caret.</param>
        public void Visit(CaretAnnotation caret)
        {
            if (sourceAnnotation is CaretAnnotation)
            {
                Selected.Add(caret);
            }
        }

        /// <summary>
        /// Visits a specified stamp.
        /// </summary>
        /// <param name="stamp">The stamp.</param>
        public void Visit(StampAnnotation stamp)
        {
            if (sourceAnnotation is StampAnnotation)
            {
                Selected.Add(stamp);
            }
        }

        /// <summary>
        /// Visits a specified widget.
        /// </summary>
        /// <param name="widget">The widget.</param>
        public void Visit(WidgetAnnotation widget)
        {
            // Form widgets are chosen the same way. A widget sample therefore collects every
            // widget the walk reaches, regardless of which field or page it belongs to.
            if (sourceAnnotation is WidgetAnnotation)
            {
                Selected.Add(widget);
            }
        }

        /// <summary>
        /// Visits a specified watermark.
        /// </summary>
        /// <param name="watermark">The watermark.</param>
        public void Visit(WatermarkAnnotation watermark)
        {
            if (sourceAnnotation is WatermarkAnnotation)
            {
                Selected.Add(watermark);
            }
        }

        /// <summary>
        /// Visits a specified movie annotation.
        /// </summary>
        /// <param name="movie">The movie.</param>
        public void Visit(MovieAnnotation movie)
        {
            if (sourceAnnotation is MovieAnnotation)
            {
                this.Selected.Add(movie);
            }
        }

        /// <summary>
        /// Visits a specified richMedia.
        /// </summary>
        /// <param name="richMedia">The richMedia.</param>
        public void Visit(RichMediaAnnotation richMedia)
        {
            if (this.sourceAnnotation is RichMediaAnnotation)
            {
                this.Selected.Add(richMedia);
            }
        }

        /// <summary>
        /// Visits a specified screen.
        /// </summary>
        /// <param name="screen">The screen.</param>
        public void Visit(ScreenAnnotation screen)
        {
            if (this.sourceAnnotation is ScreenAnnotation)
            {
                this.Selected.Add(screen);
            }
        }

        /// <summary>
        /// Visits a specified pdf3d.
        /// </summary>
        /// <param name="pdf3D">The pdf 3D.</param>
        public void Visit(PDF3DAnnotation pdf3D)
        {
            if (this.sourceAnnotation is PDF3DAnnotation)
            {
                this.Selected.Add(pdf3D);
            }
        }

        /// <summary>
        /// Visits a specified colorBar annotation.
        /// </summary>
        /// <param name="colorBar">The ColorBar.</param>
        public void Visit(ColorBarAnnotation colorBar)
        {
            if (this.sourceAnnotation is ColorBarAnnotation)
            {
                this.Selected.Add(colorBar);
            }
        }

        /// <summary>
        /// Visits a specified TrimMark annotation.
        /// </summary>
        /// <param name="trimMark">The TrimMark annotation.</param>
        public void Visit(TrimMarkAnnotation trimMark)
        {
            if (sourceAnnotation is TrimMarkAnnotation)
            {
                Selected.Add(trimMark);
            }
        }

        /// <summary>
        /// Visits a specified BleedMark annotation.
        /// </summary>
        /// <param name="bleedMark">The BleedMark annotation.</param>
        public void Visit(BleedMarkAnnotation bleedMark)
        {
            if (sourceAnnotation is BleedMarkAnnotation)
            {
                Selected.Add(bleedMark);
            }
        }

        /// <summary>
        /// Visits a specified RegistrationMark annotation.
        /// </summary>
        /// <param name="registrationMark">The RegistrationMark annotation.</param>
        public void Visit(RegistrationMarkAnnotation registrationMark)
        {
            if (sourceAnnotation is RegistrationMarkAnnotation)
            {
                Selected.Add(registrationMark);
            }
        }

        /// <summary>
        /// Visits a specified PageInformation.
        /// </summary>
        /// <param name="pageInformation">The Page Information annotation.</param>
        public void Visit(PageInformationAnnotation pageInformation)
        {
            if (this.sourceAnnotation is PageInformationAnnotation)
            {
                this.Selected.Add(pageInformation);
            }
        }
    }
}
