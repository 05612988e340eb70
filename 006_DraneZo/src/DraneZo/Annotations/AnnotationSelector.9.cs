using System.Collections.Generic;
using DraneZo;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Helps to select annotations.
    /// </summary>
    public sealed class AnnotationSelector : IAnnotationVisitor
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the AnnotationSelector class for the collection 
        /// of annotations associated with a page.
        /// </summary>
        public AnnotationSelector()
        {
            // No sample is stored here, so the sample field stays null and every "is" test in the
            // Visit methods is false. Selected stays empty however many annotations are visited.
            Items = new List<Annotation>();
        }

        /// <summary>
        /// Initializes a new instance of the AnnotationSelector class for the concrete 
        /// annotation.
        /// </summary>
        /// <param name="annotation">Selected annotation.</param>
        public AnnotationSelector(Annotation annotation)
        {
            // Each selector starts with its own empty list. Because the sample field is readonly,
            // selecting another kind needs a new selector.
            Items = new List<Annotation>();
            // Only the sample's runtime type is used, never its content. A sample whose type
            // derives from one of the visited types also passes that type's test.
            this.annotation = annotation;
        }

        #endregion

        #region Public_Properties

        /// <summary>
        /// Gets the list of selected annotations.
        /// </summary>
        public System.Collections.Generic.IList<Annotation> Selected
        {
            // This returns the live list, not a copy. Changes made through Selected show up in
            // Items and the other way round, and reassigning Items changes what this property
            // returns.
            get { return this.Items; }
        }

        #endregion

        #region Public_Methods

        /// <summary>
        /// Visits the LinkAnnotation instance.
        /// </summary>
        /// <param name="link">Target LinkAnnotation instance.</param>
        public void Visit(LinkAnnotation link)
        {
            // The kind of the sample alone decides. The visited link is added without looking at
            // its page, position or any other property.
            if (this.annotation is LinkAnnotation)
            {
                // Every Visit method appends in visit order with no duplicate check, so an
                // annotation visited twice is listed twice, and a null argument is stored as a
                // null entry.
                this.Selected.Add(link);
            }
        }

        /// <summary>
        /// Visits the FileAttachmentAnnotation instance.
        /// </summary>
        /// <param name="attachment">Target FileAttachmentAnnotation instance.</param>
        public void Visit(FileAttachmentAnnotation attachment)
        {
            if (this.annotation is FileAttachmentAnnotation)
            {
                this.Selected.Add(attachment);
            }
        }

        /// <summary>
        ///  Visits the TextAnnotation instance.
        /// </summary>
        /// <param name="text">Target TextAnnotation instance.</param>
        public void Visit(TextAnnotation text)
        {
            if (this.annotation is TextAnnotation)
            {
                this.Selected.Add(text);
            }
        }

        /// <summary>
        ///  Visits the RedactionAnnotation instance.
        /// </summary>
        /// <param name="redact">Target RedactionAnnotation instance.</param>
        public void Visit(RedactionAnnotation redact)
        {
            if (this.annotation is RedactionAnnotation)
            {
                this.Selected.Add(redact);
            }
        }

        /// <summary>
        /// Visits the FreeTextAnnotation instance.
        /// </summary>
        /// <param name="freetext">Target FreeTextAnnotation instance.</param>
        public void Visit(FreeTextAnnotation freetext)
        {
            if (this.annotation is FreeTextAnnotation)
            {
                this.Selected.Add(freetext);
            }
        }

        /// <summary>
        /// Visits the HighlightAnnotation instance.
        /// </summary>
        /// <param name="highlight">Target HighlightAnnotation instance.</param>
        public void Visit(HighlightAnnotation highlight)
        {
            if (this.annotation is HighlightAnnotation)
            {
                this.Selected.Add(highlight);
            }
        }

        /// <summary>
        /// Visits the UnderlineAnnotation instance.
        /// </summary>
        /// <param name="underline">Target UnderlineAnnotation instance</param>
        public void Visit(UnderlineAnnotation underline)
        {
            if (this.annotation is UnderlineAnnotation)
            {
                this.Selected.Add(underline);
            }
        }

        /// <summary>
        /// Visits the StrikeOutAnnotation instance.
        /// </summary>
        /// <param name="strikeOut">Target StrikeOutAnnotation instance</param>
        public void Visit(StrikeOutAnnotation strikeOut)
        {
            if (this.annotation is StrikeOutAnnotation)
            {
                this.Selected.Add(strikeOut);
            }
        }

        /// <summary>
        /// Visits the SquigglyAnnotation instance.
        /// </summary>
        /// <param name="squiggly">Target SquigglyAnnotation instance</param>
        public void Visit(SquigglyAnnotation squiggly)
        {
            if (this.annotation is SquigglyAnnotation)
            {
                this.Selected.Add(squiggly);
            }
        }

        /// <summary>
        /// Visits the PopupAnnotation instance.
        /// </summary>
        /// <param name="popup">Target PopupAnnotation instance.</param>
        public void Visit(PopupAnnotation popup)
        {
            if (this.annotation is PopupAnnotation)
            {
                this.Selected.Add(popup);
            }
        }

        /// <summary>
        /// Visits the LineAnnotation instance.
        /// </summary>
        /// <param name="line">Target LineAnnotation instance</param>
        public void Visit(LineAnnotation line)
        {
            if (this.annotation is LineAnnotation)
            {
                this.Selected.Add(line);
            }
        }

        /// <summary>
        ///  Visits the CircleAnnotation instance.
        /// </summary>
        /// <param name="circle">Target CircleAnnotation instance</param>
        public void Visit(CircleAnnotation circle)
        {
            if (this.annotation is CircleAnnotation)
            {
                this.Selected.Add(circle);
            }
        }

        /// <summary>
        ///  Visits the SquareAnnotation instance.
        /// </summary>
        /// <param name="square">Target SquareAnnotation instance</param>
        public void Visit(SquareAnnotation square)
        {
            if (this.annotation is SquareAnnotation)
            {
                this.Selected.Add(square);
            }
        }

        /// <summary>
        ///  Visits the InkAnnotation instance.
        /// </summary>
        /// <param name="ink">Target InkAnnotation instance</param>
        public void Visit(InkAnnotation ink)
        {
            if (this.annotation is InkAnnotation)
            {
                this.Selected.Add(ink);
            }
        }

        /// <summary>
        ///  Visits the PolylineAnnotation instance.
        /// </summary>
        /// <param name="polyline">Target PolylineAnnotation instance</param>
        public void Visit(PolylineAnnotation polyline)
        {
            if (this.annotation is PolylineAnnotation)
            {
                this.Selected.Add(polyline);
            }
        }

        /// <summary>
        /// Visits the PolygonAnnotation instance.
        /// </summary>
        /// <param name="polygon">Target PolygonAnnotation instance</param>
        public void Visit(PolygonAnnotation polygon)
        {
            if (this.annotation is PolygonAnnotation)
            {
                this.Selected.Add(polygon);
            }
        }

        /// <summary>
        /// Visits the CaretAnnotation instance.
        /// </summary>
        /// <param name="caret">Target CaretAnnotation instance</param>
        public void Visit(CaretAnnotation caret)
        {
            if (this.annotation is CaretAnnotation)
            {
                this.Selected.Add(caret);
            }
        }

        /// <summary>
        ///  Visits the StampAnnotation instance.
        /// </summary>
        /// <param name="stamp">Target StampAnnotation instance</param>
        public void Visit(StampAnnotation stamp)
        {
            if (this.annotation is StampAnnotation)
            {
                this.Selected.Add(stamp);
            }
        }

        /// <summary>
        /// Visits the WidgetAnnotation instance.
        /// </summary>
        /// <param name="widget">Target WidgetAnnotation instance</param>
        public void Visit(WidgetAnnotation widget)
        {
            if (this.annotation is WidgetAnnotation)
            {
                this.Selected.Add(widget);
            }
        }

        /// <summary>
        /// Visits the WatermarkAnnotation instance.
        /// </summary>
        /// <param name="watermark">Target WatermarkAnnotation instance</param>
        public void Visit(WatermarkAnnotation watermark)
        {
            if (this.annotation is WatermarkAnnotation)
            {
                this.Selected.Add(watermark);
            }
        }

        /// <summary>
        /// Visits the MovieAnnotation instance.
        /// </summary>
        /// <param name="movie">Target MovieAnnotation instance</param>
        public void Visit(MovieAnnotation movie)
        {
            if (this.annotation is MovieAnnotation)
            {
                this.Selected.Add(movie);
            }
        }

        /// <summary>
        /// Visits the RichMediaAnnotation instance.
        /// </summary>
        /// <param name="richMedia">Target RichMediaAnnotation instance</param>
        public void Visit(RichMediaAnnotation richMedia)
        {
            if (this.annotation is RichMediaAnnotation)
            {
                this.Selected.Add(richMedia);
            }
        }

        /// <summary>
        /// Visits the ScreenAnnotation instance.
        /// </summary>
        /// <param name="screen">Target ScreenAnnotation instance</param>
        public void Visit(ScreenAnnotation screen)
        {
            if (this.annotation is ScreenAnnotation)
            {
                this.Selected.Add(screen);
            }
        }

        /// <summary>
        /// Visits the PDF3DAnnotation instance.
        /// </summary>
        /// <param name="pdf3D">Target PDF3DAnnotation instance</param>
        public void Visit(PDF3DAnnotation pdf3D)
        {
            if (this.annotation is PDF3DAnnotation)
            {
                this.Selected.Add(pdf3D);
            }
        }

        /// <summary>
        /// Visits the ColorBarAnnotation instance.
        /// </summary>
        /// <param name="colorBar">Target ColorBarAnnotation instance</param>
        public void Visit(ColorBarAnnotation colorBar)
        {
            if (this.annotation is ColorBarAnnotation)
            {
                this.Selected.Add(colorBar);
            }
        }

        /// <summary>
        /// Visits the TrimMarkAnnotation instance.
        /// </summary>
        /// <param name="trimMark">Target TrimMarkAnnotation instance</param>
        public void Visit(TrimMarkAnnotation trimMark)
        {
            if (this.annotation is TrimMarkAnnotation)
            {
                this.Selected.Add(trimMark);
            }
        }

        /// <summary>
        /// Visits the BleedMarkAnnotation instance.
        /// </summary>
        /// <param name="bleedMark">Target BleedMarkAnnotation instance</param>
        public void Visit(BleedMarkAnnotation bleedMark)
        {
            if (this.annotation is BleedMarkAnnotation)
            {
                this.Selected.Add(bleedMark);
            }
        }

        /// <summary>
        /// Visits the RegistrationMarkAnnotation instance.
        /// </summary>
        /// <param name="registrationMark">Target RegistrationMarkAnnotation instance</param>
        public void Visit(RegistrationMarkAnnotation registrationMark)
        {
            if (this.annotation is RegistrationMarkAnnotation)
            {
                this.Selected.Add(registrationMark);
            }
        }

        /// <summary>
        /// Visits the PageInformationAnnotation instance.
        /// </summary>
        /// <param name="pageInformation">Target PageInformationAnnotation instance</param>
        public void Visit(PageInformationAnnotation pageInformation)
        {
            if (this.annotation is PageInformationAnnotation)
            {
                this.Selected.Add(pageInformation);
            }
        }

        #endregion

        #region Internal_Fields

        /// <summary>
        /// Both constructors replace this null with an empty list before any Visit method can run.
        /// </summary>
        internal List<Annotation> Items = null;

        #endregion

        #region Private_Fields

        // The selected annotation.
        private readonly Annotation annotation = null;

        #endregion
    }
}
