namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Represents annotation visitor extended with specific visits
	/// </summary>
    public interface IAnnotationVisitor
    {
		#region Distinct annotation visits

		/// <summary>
		/// A specific annotation visit
		/// </summary>
		/// <param name="link">Link annotation being visited.</param>
		void Visit(LinkAnnotation link);
		/// <summary>
		/// A specific annotation visit
		/// </summary>
		/// <param name="attachment">File attachment annotation being visited</param>
		void Visit(FileAttachmentAnnotation attachment);
		/// <summary>
		/// A specific annotation visit
		/// </summary>
		/// <param name="text">Text annotation being visited.</param>
		void Visit(TextAnnotation text);
		/// <summary>
		/// A specific annotation visit
		/// </summary>
		/// <param name="freetext">Free text annotation being visited</param>
		void Visit(FreeTextAnnotation freetext);
		/// <summary>
		/// A specific annotation visit
		/// </summary>
		/// <param name="highlight">Highlight annotation being visited</param>
		void Visit(HighlightAnnotation highlight);
		/// <summary>
		/// A specific annotation visit
		/// </summary>
		/// <param name="underline">Underline annotation being visited</param>
		void Visit(UnderlineAnnotation underline);
		/// <summary>
		/// A specific annotation visit
		/// </summary>
		/// <param name="strikeOut">StrikeOut annotation being visited</param>
		void Visit(StrikeOutAnnotation strikeOut);
		/// <summary>
		/// A specific annotation visit
		/// </summary>
		/// <param name="squiggly">Squiggly annotation being visited</param>
		void Visit(SquigglyAnnotation squiggly);
		/// <summary>
		/// A specific annotation visit
		/// </summary>
		/// <param name="popup">Popup annotation being visited.</param>
		void Visit(PopupAnnotation popup);
		/// <summary>
		/// A specific annotation visit
		/// </summary>
		/// <param name="line">Line annotation being visited.</param>
		void Visit(LineAnnotation line);
		/// <summary>
		/// A specific annotation visit
		/// </summary>
		/// <param name="circle">Circle annotation being visited.</param>
		void Visit(CircleAnnotation circle);
		/// <summary>
		/// A specific annotation visit
		/// </summary>
		/// <param name="square">Square annotation being visited</param>
		void Visit(SquareAnnotation square);
		/// <summary>
		/// A specific annotation visit
		/// </summary>
		/// <param name="ink">Ink annotation being visited</param>
		void Visit(InkAnnotation ink);
		/// <summary>
		/// A specific annotation visit
		/// </summary>
		/// <param name="polyline">Polyline annotation being visited.</param>
		void Visit(PolylineAnnotation polyline);
		/// <summary>
		/// A specific annotation visit
		/// </summary>
		/// <param name="polygon">Polygon annotation being visited.</param>
		void Visit(PolygonAnnotation polygon);
		/// <summary>
		/// A specific annotation visit
		/// </summary>
		/// <param name="caret">Caret annotation being visited</param>
		void Visit(CaretAnnotation caret);
		/// <summary>
		/// A specific annotation visit
		/// </summary>
		/// <param name="stamp">Stamp annotation being visited</param>
		void Visit(StampAnnotation stamp);
		/// <summary>
		/// A specific annotation visit
		/// </summary>
		/// <param name="widget">Widget annotation being visited.</param>
		void Visit(WidgetAnnotation widget);
		/// <summary>
		/// A specific annotation visit
		/// </summary>
		/// <param name="movie">Movie annotation being visited.</param>
		void Visit(MovieAnnotation movie);
		/// <summary>
		/// A specific annotation visit
		/// </summary>
		/// <param name="screen">Screen annotation being visited.</param>
		void Visit(ScreenAnnotation screen);

		#endregion				

	}
}
