namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	///  Filters annotations by type.
	/// </summary>
	public sealed class AnnotationSelector :Selector, IAnnotationVisitor
	{
		/// <summary>
		/// The annotation whose runtime type acts as the filter. Only its type is compared, and the
		/// `is` tests accept it as null, in which case nothing is ever selected.
		/// </summary>
		internal Annotation targetAnnotation;

		/// <summary>
		/// Creates a selector that collects annotations of the same type as the given one.
		/// </summary>
		/// <param name="annotation">The annotation whose type is selected.</param>
		public AnnotationSelector(Annotation annotation)
		{
			// The reference is stored as given, so later changes to the annotation's type cannot
			// occur, but a null here makes every Visit a no-op.
			this.targetAnnotation = annotation;
		}


        /// <summary>
        /// Visits the specified link.
        /// </summary>
        /// <param name="link">The link.</param>
        public void Visit(LinkAnnotation link)
		{
            // Each Visit adds the visited item only when the target has the same type as the
            // overload, so one selector collects a single annotation kind.
            if (targetAnnotation is LinkAnnotation)
            {
                // Selected keeps visit order, and an annotation visited twice is added twice.
                this.Selected.Add(link);
            }
		}

        /// <summary>
        /// Visits the specified attachment.
        /// </summary>
        /// <param name="attachment">The attachment.</param>
        public void Visit(FileAttachmentAnnotation attachment)
		{
            if (targetAnnotation is FileAttachmentAnnotation)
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
            if (targetAnnotation is TextAnnotation)
            {
                this.Selected.Add(text);
            }
		}

        /// <summary>
        /// Visits the specified freetext.
        /// </summary>
        /// <param name="freetext">The freetext.</param>
        public void Visit(FreeTextAnnotation freetext)
		{
            if (targetAnnotation is FreeTextAnnotation)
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
            if (targetAnnotation is HighlightAnnotation)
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
            if (targetAnnotation is UnderlineAnnotation)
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
            if (targetAnnotation is StrikeOutAnnotation)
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
            if (targetAnnotation is SquigglyAnnotation)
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
            if (targetAnnotation is PopupAnnotation)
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
            if (targetAnnotation is LineAnnotation)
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
            if (targetAnnotation is CircleAnnotation)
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
            if (targetAnnotation is SquareAnnotation)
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
            if (targetAnnotation is InkAnnotation)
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
            if (targetAnnotation is PolylineAnnotation)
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
            if (targetAnnotation is PolygonAnnotation)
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
            if (targetAnnotation is CaretAnnotation)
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
            if (targetAnnotation is StampAnnotation)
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
            if (targetAnnotation is WidgetAnnotation)
            {
                this.Selected.Add(widget);
            }
		}

        /// <summary>
        /// Visits the specified movie.
        /// </summary>
        /// <param name="movie">The movie.</param>
        public void Visit(MovieAnnotation movie)
		{
			// The test uses `is`, so a target that derives from the checked type would also match
			// it.
			if(targetAnnotation is MovieAnnotation)
			{
				this.Selected.Add(movie);
			}
		}

		/// <summary>
		/// Visits the specified screen.
		/// </summary>
		/// <param name="screen">The screen.</param>
		public void Visit(ScreenAnnotation screen)
		{
			if(targetAnnotation is ScreenAnnotation)
			{
				this.Selected.Add(screen);
			}
		}
    }
}
