using System.Collections.Generic;


namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents annotation selector
    /// </summary>
    public sealed class AnnotationSelector : IAnnotationVisitor
    {
        /// <summary>
        /// Annotations storage 
        /// </summary>
        internal List<Annotation> SelectedAnnotations;

        /// <summary>
        /// The sample whose runtime type decides what is gathered. Only its type is ever tested,
        /// never its content. It stays null when the parameterless constructor is used.
        /// </summary>
        private readonly Annotation m_Annotation;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationSelector"/> class.
        /// </summary>
        public AnnotationSelector()
        {
            // With no sample, m_Annotation is null, so every "is" test below is false and the list
            // stays empty however many annotations are visited.
            SelectedAnnotations = new List<Annotation>();
        }
        
        /// <summary>
        /// Gathers annotations of the same kind as the given one. A null argument behaves like the
        /// parameterless constructor and selects nothing.
        /// </summary>
        public AnnotationSelector(Annotation annotation)
        {
            SelectedAnnotations = new List<Annotation>();
            // Held by reference; only its type matters, so any annotation of the wanted kind can
            // serve as the sample.
            m_Annotation = annotation;
        }
        /// <summary>
        /// Gets the selected annotation list
        /// </summary>
        public IList<Annotation> Selected
        {
            // Returns the live list rather than a copy. Items a caller adds or removes through it
            // change what this selector holds, and later visits keep appending to the same list.
            get { return SelectedAnnotations; }
        }

        /// <summary>
        /// Visits the specified link.
        /// </summary>
        /// <param name="link">The link.</param>
        public void Visit(LinkAnnotation link)
        {
            // Each overload tests the sample, not the visited item; which overload runs already
            // fixes the visited item's kind. "is" also holds when the sample's type derives from
            // the one named, so such a sample is selected here as well.
            if (m_Annotation is LinkAnnotation)
            {
                // Duplicates and nulls are not checked. Visiting the same annotation twice adds it
                // twice, and a null argument is stored as a null entry when the sample matches.
                this.Selected.Add(link);
            }
        }

        /// <summary>
        /// Visits the specified attachment.
        /// </summary>
        /// <param name="attachment">The attachment.</param>
        public void Visit(FileAttachmentAnnotation attachment)
        {
            if (m_Annotation is FileAttachmentAnnotation) 
            {
                this.Selected.Add(attachment);
            } 
        }
        /// <summary>
        /// Visits the specified text.
        /// </summary>
        /// <param name="text">The text.</param>
        public void Visit(TextAnnotation text)
        {
            if (m_Annotation is TextAnnotation) 
            {
                this.Selected.Add(text);
            }
        }

        /// <summary>
        /// Visits the specified redact.
        /// </summary>
        /// <param name="redact">The redact.</param>
        public void Visit(RedactionAnnotation redact)
        {
            if (m_Annotation is RedactionAnnotation)
            {
                this.Selected.Add(redact);
            }
        }

        /// <summary>
        /// Visits the specified freetext.
        /// </summary>
        /// <param name="freetext">The freetext.</param>
        public void Visit(FreeTextAnnotation freetext)
        {
            if (m_Annotation is FreeTextAnnotation)
            {
                this.Selected.Add(freetext);
            }
        }

        /// <summary>
        /// Visits the specified highlight.
        /// </summary>
        /// <param name="highlight">The highlight.</param>
        public void Visit(HighlightAnnotation highlight)
        {
            if (m_Annotation is HighlightAnnotation)
            {
                this.Selected.Add(highlight);
            }
        }

        /// <summary>
        /// Visits the specified underline.
        /// </summary>
        /// <param name="underline">The underline.</param>
        public void Visit(UnderlineAnnotation underline)
        {
            if (m_Annotation is UnderlineAnnotation)
            {
                this.Selected.Add(underline);
            }
        }

        /// <summary>
        /// Visits the specified strike out.
        /// </summary>
        /// <param name="strikeOut">The strike out.</param>
        public void Visit(StrikeOutAnnotation strikeOut)
        {
            if (m_Annotation is StrikeOutAnnotation)
            {
                this.Selected.Add(strikeOut);
            }
        }

        /// <summary>
        /// Visits the specified squiggly.
        /// </summary>
        /// <param name="squiggly">The squiggly.</param>
        public void Visit(SquigglyAnnotation squiggly)
        {
            if (m_Annotation is SquigglyAnnotation) 
            {
                this.Selected.Add(squiggly);
            }
        }

        /// <summary>
        /// Visits the specified popup.
        /// </summary>
        /// <param name="popup">The popup.</param>
        public void Visit(PopupAnnotation popup)
        {
            if (m_Annotation is PopupAnnotation)
            {
                this.Selected.Add(popup);
            }
        }

        /// <summary>
        /// Visits the specified line.
        /// </summary>
        /// <param name="line">The line.</param>
        public void Visit(LineAnnotation line)
        {
            if (m_Annotation is LineAnnotation) 
            {
                this.Selected.Add(line);
            }
        }

        /// <summary>
        /// Visits the specified circle.
        /// </summary>
        /// <param name="circle">The circle.</param>
        public void Visit(CircleAnnotation circle)
        {
            if (m_Annotation is CircleAnnotation)
            {
                this.Selected.Add(circle);
            }
        }

        /// <summary>
        /// Visits the specified square.
        /// </summary>
        /// <param name="square">The square.</param>
        public void Visit(SquareAnnotation square)
        {
            if (m_Annotation is SquareAnnotation) 
            {
                this.Selected.Add(square);
            }
        }

        /// <summary>
        /// Visits the specified ink.
        /// </summary>
        /// <param name="ink">The ink.</param>
        public void Visit(InkAnnotation ink)
        {
            if (m_Annotation is InkAnnotation)
            {
                this.Selected.Add(ink);
            }
        }

        /// <summary>
        /// Visits the specified polyline.
        /// </summary>
        /// <param name="polyline">The polyline.</param>
        public void Visit(PolylineAnnotation polyline)
        {
            if (m_Annotation is PolylineAnnotation)
            {
                this.Selected.Add(polyline);
            }
        }

        /// <summary>
        /// Visits the specified polygon.
        /// </summary>
        /// <param name="polygon">The polygon.</param>
        public void Visit(PolygonAnnotation polygon)
        {
            if (m_Annotation is PolygonAnnotation)
            {
                this.Selected.Add(polygon);
            }
        }

        /// <summary>
        /// Visits the specified caret.
        /// </summary>
        /// <param name="caret">The caret.</param>
        public void Visit(CaretAnnotation caret)
        {
            if (m_Annotation is CaretAnnotation)
            {
                this.Selected.Add(caret);
            }
        }

        /// <summary>
        /// Visits the specified stamp.
        /// </summary>
        /// <param name="stamp">The stamp.</param>
        public void Visit(StampAnnotation stamp)
        {
            if (m_Annotation is StampAnnotation)
            {
                this.Selected.Add(stamp);
            }
        }

        /// <summary>
        /// Visits the specified widget.
        /// </summary>
        /// <param name="widget">The widget.</param>
        public void Visit(WidgetAnnotation widget)
        {
            if (m_Annotation is WidgetAnnotation)
            {
                this.Selected.Add(widget);
            }
        }

        /// <summary>
        /// Visits the specified watermark.
        /// </summary>
        /// <param name="watermark">The watermark.</param>
        public void Visit(WatermarkAnnotation watermark)
        {
            if (m_Annotation is WatermarkAnnotation)
            {
                this.Selected.Add(watermark);
            }
        }

        /// <summary>
        /// Visits the specified movie.
        /// </summary>
        /// <param name="movie">The movie.</param>
        public void Visit(MovieAnnotation movie)
        {
            if (m_Annotation is MovieAnnotation)
            {
                this.Selected.Add(movie);
            }
        }

        /// <summary>
        /// Visits the specified rich media.
        /// </summary>
        /// <param name="richMedia">The rich media.</param>
        public void Visit(RichMediaAnnotation richMedia)
        {
            if (m_Annotation is RichMediaAnnotation)
            {
                this.Selected.Add(richMedia);
            }
        }

        /// <summary>
        /// Visits the specified screen.
        /// </summary>
        /// <param name="screen">The screen.</param>
        public void Visit(ScreenAnnotation screen)
        {
            if (m_Annotation is ScreenAnnotation)
            {
                // Selected and this.Selected are the same list, so both forms used in these
                // methods add to SelectedAnnotations.
                Selected.Add(screen);
            }
        }

        /// <summary>
        /// Visit the specified PDF 3D.
        /// </summary>
        /// <param name="pdf3D">PDF 3D</param>
         public void Visit(PDF3DAnnotation pdf3D)
        {
            if (m_Annotation is PDF3DAnnotation)
            {
                Selected.Add(pdf3D);
            }
        }

        /// <summary>
        /// Visits the specified color bar.
        /// </summary>
        /// <param name="colorBar">The color bar.</param>
        public void Visit(ColorBarAnnotation colorBar)
        {
            if (m_Annotation is ColorBarAnnotation)
            {
                Selected.Add(colorBar);
            }
        }

        /// <summary>
        /// Visits the specified trim mark.
        /// </summary>
        /// <param name="trimMark">The trim mark.</param>
        public void Visit(TrimMarkAnnotation trimMark)
        {
            if (m_Annotation is TrimMarkAnnotation)
            {
                Selected.Add(trimMark);
            }
        }

        /// <summary>
        /// Visits the specified bleed mark.
        /// </summary>
        /// <param name="bleedMark">The bleed mark.</param>
        public void Visit(BleedMarkAnnotation bleedMark)
        {
            if (m_Annotation is BleedMarkAnnotation)
            {
                Selected.Add(bleedMark);
            }
        }

        /// <summary>
        /// Visits the specified registration mark.
        /// </summary>
        /// <param name="registrationMark">The registration mark.</param>
        public void Visit(RegistrationMarkAnnotation registrationMark)
        {
            if (m_Annotation is RegistrationMarkAnnotation)
            {
                Selected.Add(registrationMark);
            }
        }

        /// <summary>
        /// Visits the specified page information.
        /// </summary>
        /// <param name="pageInformation">The page information.</param>
        public void Visit(PageInformationAnnotation pageInformation)
        {
            if (m_Annotation is PageInformationAnnotation)
            {
                Selected.Add(pageInformation);
            }
        }
    }
}
