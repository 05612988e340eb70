using System.Collections.Generic;


namespace DraneZo.Annotations
{    /// <summary>
		/// Contains the logic to work with the annotation.
		/// Internal visitor interface implementation.
		/// </summary>
    public sealed class AnnotationSelector : IAnnotationVisitor
    {
        /// <summary>
        /// Every Visit method appends to this same list, which Selected hands out. Entries keep the
        /// order of visits, and an annotation visited twice is listed twice.
        /// </summary>
        internal List<Annotation> SelectedAnnotations;
        /// <summary>
        /// Only the runtime type of this sample matters; none of its content is read. An is test
        /// also passes when the sample's type derives from the tested type.
        /// </summary>
        internal Annotation FilterAnnotation;
        /// <summary>
        /// No sample is set here, so every type test fails and Selected stays empty whatever is
        /// visited.
        /// </summary>
        public AnnotationSelector()
        {
            // Each constructor creates the list, so Selected can be read and added to without a
            // null check.
            this.SelectedAnnotations = new List<Annotation>();
        }
        /// <summary>
        /// A null annotation acts like the parameterless constructor, and nothing is ever selected.
        /// </summary>
        public AnnotationSelector (Annotation annotation)
        {
            this.SelectedAnnotations = new List<Annotation>();
            this.FilterAnnotation = annotation;
        }
        /// <summary>
        /// This returns the live list, not a copy. Items a caller adds or removes change what later
        /// reads and visits see.
        /// </summary>
        public IList<Annotation> Selected
		{
			get
			{
                return this.SelectedAnnotations;
			}
		}
        
		/// <summary>
        /// Visit method for LinkAnnotation.
        /// </summary>
		public void Visit (LinkAnnotation link)
        {
            // The test is on the stored sample, not on the argument. The argument's type is
            // already fixed by the overload that was called.
            if (this.FilterAnnotation is LinkAnnotation)
            {
                Selected.Add(link);
            }
        }
        
		/// <summary>
        /// Visit method for FileAttachmentAnnotation.
        /// </summary>
		public void Visit (FileAttachmentAnnotation attachment)
        {
            if (this.FilterAnnotation is FileAttachmentAnnotation)
            {
                Selected.Add(attachment);
            }
        }
        
		/// <summary>
        /// Visit method for TextAnnotation.
        /// </summary>
		public void Visit (TextAnnotation text)
        {
            if (this.FilterAnnotation is TextAnnotation)
            {
                Selected.Add(text);
            }
        }
        
		/// <summary>
        /// Visit method for RedactionAnnotation.
        /// </summary>
		public void Visit (RedactionAnnotation redact)
        {
            if (this.FilterAnnotation is RedactionAnnotation)
            {
                Selected.Add(redact);
            }
        }
        
		/// <summary>
        /// Visit method for FreeTextAnnotation.
        /// </summary>
		public void Visit (FreeTextAnnotation freetext)
        {
            if (this.FilterAnnotation is FreeTextAnnotation)
            {
                Selected.Add(freetext);
            }
        }
        
		/// <summary>
        /// Visit method for HighlightAnnotation.
        /// </summary>
		public void Visit (HighlightAnnotation highlight)
        {
            if (this.FilterAnnotation is HighlightAnnotation)
            {
                Selected.Add(highlight);
            }
        }
        
		/// <summary>
        /// Visit method for UnderlineAnnotation.
        /// </summary>
		public void Visit (UnderlineAnnotation underline)
        {
            if (this.FilterAnnotation is UnderlineAnnotation)
            {
                Selected.Add(underline);
                             
            }
        }
        
		/// <summary>
        /// Visit method for StrikeOutAnnotation.
        /// </summary>
		public void Visit (StrikeOutAnnotation strikeOut)
        {
            if (this.FilterAnnotation is StrikeOutAnnotation)
            {
                Selected.Add(strikeOut);
            }
        }
        
		/// <summary>
        /// Visit method for SquigglyAnnotation.
        /// </summary>
		public void Visit (SquigglyAnnotation squiggly)
        {
            if (this.FilterAnnotation is SquigglyAnnotation)
            {
                Selected.Add(squiggly);
            }
        }
        
		/// <summary>
        /// Visit method for PopupAnnotation.
        /// </summary>
		public void Visit (PopupAnnotation popup)
		{
			if (this.FilterAnnotation is PopupAnnotation)
			{
				Selected.Add(popup);
			}
		}
		
		/// <summary>
        /// Visit method for LineAnnotation.
        /// </summary>
		public void Visit (LineAnnotation line)
        {
            if (this.FilterAnnotation is LineAnnotation)
            {
                Selected.Add(line);
            }
        }
        
		/// <summary>
        /// Visit method for CircleAnnotation.
        /// </summary>
		public void Visit (CircleAnnotation circle)
        {
            if (this.FilterAnnotation is CircleAnnotation)
            {
                Selected.Add(circle);
            }
        }
        
		/// <summary>
        /// Visit method for SquareAnnotation.
        /// </summary>
		public void Visit (SquareAnnotation square)
        {
            if (this.FilterAnnotation is SquareAnnotation)
            {
                Selected.Add(square);
            }
        }
        
		/// <summary>
        /// Visit method for InkAnnotation.
        /// </summary>
		public void Visit (InkAnnotation ink)
        {
            if (this.FilterAnnotation is InkAnnotation)
            {
                Selected.Add(ink);
            }
        }
        
		/// <summary>
        /// Visit method for PolylineAnnotation.
        /// </summary>
		public void Visit (PolylineAnnotation polyline)
        {
            if (this.FilterAnnotation is PolylineAnnotation)
            {
                Selected.Add(polyline);
            }
        }
        
		/// <summary>
        /// Visit method for PolygonAnnotation.
        /// </summary>
		public void Visit (PolygonAnnotation polygon)
        {
            if (this.FilterAnnotation is PolygonAnnotation)
            {
                Selected.Add(polygon);
            }
        }
        
		/// <summary>
        /// Visit method for CaretAnnotation.
        /// </summary>
		public void Visit (CaretAnnotation caret)
        {
            if (this.FilterAnnotation is CaretAnnotation)
            {
                Selected.Add(caret);
            }
        }
        
		/// <summary>
        /// Visit method for StampAnnotation.
        /// </summary>
		public void Visit (StampAnnotation stamp)
        {
            if (this.FilterAnnotation is StampAnnotation)
            {
                Selected.Add(stamp);
            }
        }
        
		/// <summary>
        /// Visit method for WidgetAnnotation.
        /// </summary>
		public void Visit (WidgetAnnotation widget)
        {
            if (this.FilterAnnotation is WidgetAnnotation)
            {
                Selected.Add(widget);
            }
        }
        
		/// <summary>
        /// Visit method for WatermarkAnnotation.
        /// </summary>
		public void Visit (WatermarkAnnotation watermark)
        {
            if (this.FilterAnnotation is WatermarkAnnotation)
            {
                Selected.Add(watermark);
            }
        }
        
		/// <summary>
        /// Visit method for MovieAnnotation.
        /// </summary>
		public void Visit (MovieAnnotation movie)
        {
            if (this.FilterAnnotation is MovieAnnotation)
            {
                Selected.Add(movie);
            }
        }
        
		/// <summary>
        /// Visit method for RichMediaAnnotation.
        /// </summary>
		public void Visit (RichMediaAnnotation richMedia)
        {
            // Here a null argument is skipped even when the sample matches, so no null entry is
            // added by this overload.
            if (richMedia != null && this.FilterAnnotation is RichMediaAnnotation)
            {
                Selected.Add(richMedia);
            }
        }
        
		/// <summary>
        /// Visit method for ScreenAnnotation.
        /// </summary>
		public void Visit (ScreenAnnotation screen)
        {
            if (this.FilterAnnotation is ScreenAnnotation)
            {
                Selected.Add(screen);
            }
        }
        
		/// <summary>
        /// Visit method for PDF3DAnnotation.
        /// </summary>
		public void Visit (PDF3DAnnotation pdf3D)
        {
            if (this.FilterAnnotation is PDF3DAnnotation)
            {
                Selected.Add(pdf3D);
            }
        }
        
		/// <summary>
        /// Visit method for ColorBarAnnotation.
        /// </summary>
		public void Visit (ColorBarAnnotation colorBar)
        {
            if (this.FilterAnnotation is ColorBarAnnotation)
            {
                Selected.Add(colorBar);
            }
        }
        
		/// <summary>
        /// Visit method for TrimMarkAnnotation.
        /// </summary>
		public void Visit (TrimMarkAnnotation trimMark)
        {
            if (this.FilterAnnotation is TrimMarkAnnotation)
            {
                Selected.Add(trimMark);
            }
        }
        
		/// <summary>
        /// Visit method for BleedMarkAnnotation.
        /// </summary>
		public void Visit (BleedMarkAnnotation bleedMark)
        {
            if (this.FilterAnnotation is BleedMarkAnnotation)
            {
                Selected.Add(bleedMark);
            }
        }
        
		/// <summary>
        /// Visit method for RegistrationMarkAnnotation.
        /// </summary>
		public void Visit (RegistrationMarkAnnotation registrationMark)
        {
            if (this.FilterAnnotation is RegistrationMarkAnnotation)
            {
                Selected.Add(registrationMark);
            }
        }
        
		/// <summary>
        /// Visit method for PageInformationAnnotation.
        /// </summary>
		public void Visit (PageInformationAnnotation pageInformation)
        {
            if (this.FilterAnnotation is PageInformationAnnotation)
            {
                Selected.Add(pageInformation);
            }
        }
    }
}
