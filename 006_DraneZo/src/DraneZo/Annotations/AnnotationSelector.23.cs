using System.Collections.Generic;
namespace DraneZo.Annotations
{ 
    /// <summary>
    /// The annotation selector.
    /// </summary>
    public sealed class AnnotationSelector : IAnnotationVisitor
    {
        /// <summary>
        /// Collects matches in visit order. Nothing here ever clears it, so walking a second
        /// document with the same selector appends to the earlier results. An annotation visited
        /// twice appears twice.
        /// </summary>
        internal System.Collections.Generic.List<DraneZo.Annotations.Annotation> Results;
        
        /// <summary>
        /// Sample whose runtime type decides what gets collected. Each Visit overload reads it at
        /// call time, so reassigning it mid-walk changes which kinds match from then on. When it is
        /// null, every `is` test fails and nothing is ever selected.
        /// </summary>
        internal DraneZo.Annotations.Annotation Target;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationSelector"/> class.
        /// </summary> 
        public AnnotationSelector() {
            // With no sample, Target stays null and no Visit call can add anything. Target has to
            // be assigned before the walk for this instance to select anything.
            this.Results = new System.Collections.Generic.List<DraneZo.Annotations.Annotation>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationSelector"/> class using a source annotation.
        /// </summary>
        /// <param name="annotation"> A source annotation. </param>
        public AnnotationSelector(DraneZo.Annotations.Annotation annotation) {
            // Results always starts as an empty list, so Selected is never null, even before any
            // visit.
            this.Results = new System.Collections.Generic.List<DraneZo.Annotations.Annotation>();
            // The sample is stored as given, with no null check. Passing null gives the same empty
            // outcome as the parameterless constructor.
            this.Target = annotation;
        }

        /// <summary>
        /// Gets selected annotations.
        /// </summary>
        public System.Collections.Generic.IList<Annotation> Selected
        {
            get
            {
                // Returns the live Results list, not a snapshot. Anything the caller adds or
                // removes changes what later visits append to, and Visit itself adds through this
                // property.
                return this.Results;
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="link"> A link annotation. </param>
        public void Visit(LinkAnnotation link) 
        {
            // A match is by kind, not identity. Any LinkAnnotation passed in is kept when Target's
            // runtime type is LinkAnnotation or derives from it, and Target itself is kept if it
            // is visited. Every overload below follows the same rule for its own type.
            if (this.Target is LinkAnnotation)
            {
                // Upcast to the base type. This cast always succeeds because every visited kind
                // here is stored in the same list of Annotation.
                this.Selected.Add((DraneZo.Annotations.Annotation)link);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="attachment"> A file attachment annotation. </param>
        public void Visit(FileAttachmentAnnotation attachment) 
        {
            if (this.Target is FileAttachmentAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)attachment);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="text"> A text annotation. </param>
        public void Visit(TextAnnotation text) 
        {
            if (this.Target is TextAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)text);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="redact"> A redaction annotation. </param>
        public void Visit(RedactionAnnotation redact) 
        {
            if (this.Target is RedactionAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)redact);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="freetext"> A free text annotation. </param>
        public void Visit(FreeTextAnnotation freetext) 
        {
            if (this.Target is FreeTextAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)freetext);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="highlight"> A highlight annotation. </param>
        public void Visit(HighlightAnnotation highlight) 
        {
            // Only highlights are collected when the sample is a highlight. Underline, strike-out
            // and squiggly annotations have their own overloads and are not gathered with it.
            if (this.Target is HighlightAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)highlight);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="underline"> An underline annotation. </param>
        public void Visit(UnderlineAnnotation underline) 
        {
            if (this.Target is UnderlineAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)underline);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="strikeOut"> A "strike out" annotation. </param>
        public void Visit(StrikeOutAnnotation strikeOut) 
        {
            if (this.Target is StrikeOutAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)strikeOut);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="squiggly"> A squiggly annotation. </param>
        public void Visit(SquigglyAnnotation squiggly) 
        {
            if (this.Target is SquigglyAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)squiggly);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="popup"> A popup annotation. </param>
        public void Visit(PopupAnnotation popup) 
        {
            if (this.Target is PopupAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)popup);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="line"> A line annotation. </param>
        public void Visit(LineAnnotation line) 
        {
            if (this.Target is LineAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)line);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="circle"> A circle annotation. </param>
        public void Visit(CircleAnnotation circle) 
        {
            if (this.Target is CircleAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)circle);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="square"> A square annotation. </param>
        public void Visit(SquareAnnotation square) 
        {
            if (this.Target is SquareAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)square);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="ink"> An ink annotation. </param>
        public void Visit(InkAnnotation ink) 
        {
            if (this.Target is InkAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)ink);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="polyline"> A polyline annotation. </param>
        public void Visit(PolylineAnnotation polyline) 
        {
            if (this.Target is PolylineAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)polyline);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="polygon"> A polygon annotation. </param>
        public void Visit(PolygonAnnotation polygon) 
        {
            if (this.Target is PolygonAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)polygon);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="caret"> A caret annotation. </param>
        public void Visit(CaretAnnotation caret) 
        {
            if (this.Target is CaretAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)caret);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="stamp"> A stamp annotation. </param>
        public void Visit(StampAnnotation stamp) 
        {
            if (this.Target is StampAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)stamp);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="widget"> A widget annotation. </param>
        public void Visit(WidgetAnnotation widget) 
        {
            if (this.Target is WidgetAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)widget);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="watermark"> A watermark annotation. </param>
        public void Visit(WatermarkAnnotation watermark) 
        {
            if (this.Target is WatermarkAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)watermark);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="movie"> A movie annotation. </param>
        public void Visit(MovieAnnotation movie) 
        {
            if (this.Target is MovieAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)movie);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="richMedia"> A "rich media" annotation. </param>
        public void Visit(RichMediaAnnotation richMedia)
        {
            // This is the only overload that checks its argument for null. A null rich media
            // annotation is skipped, so it never enters the results through this path.
            if (richMedia != null && this.Target is RichMediaAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)richMedia);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="screen"> A screen annotation. </param>
        public void Visit(ScreenAnnotation screen) 
        {
            if (this.Target is ScreenAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)screen);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="pdf3D"> A "3D" annotation. </param>
        public void Visit(PDF3DAnnotation pdf3D) 
        {
            // Selection follows the visitor's overload, so which annotations arrive here depends
            // on how each annotation dispatches itself to the visitor.
            if (this.Target is PDF3DAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)pdf3D);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="colorBar"> A color bar annotation. </param>
        public void Visit(ColorBarAnnotation colorBar) 
        {
            if (this.Target is ColorBarAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)colorBar);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="trimMark"> A position information annotation. </param>
        public void Visit(TrimMarkAnnotation trimMark) 
        {
            // Trim, bleed, registration and page information marks each match only their own type,
            // so a trim mark sample does not pick up the other printer marks.
            if (this.Target is TrimMarkAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)trimMark);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="bleedMark"> A position information annotation. </param>
        public void Visit(BleedMarkAnnotation bleedMark) 
        {
            if (this.Target is BleedMarkAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)bleedMark);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="registrationMark"> A registration mark annotation. </param>
        public void Visit(RegistrationMarkAnnotation registrationMark) 
        {
            if (this.Target is RegistrationMarkAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)registrationMark);
            }
        }

        /// <summary>
        /// Processes annotation.
        /// </summary>
        /// <param name="pageInformation"> A page information annotation. </param>
        public void Visit(PageInformationAnnotation pageInformation) 
        {
            if (this.Target is PageInformationAnnotation)
            {
                this.Selected.Add((DraneZo.Annotations.Annotation)pageInformation);
            }
        }
    }
}
