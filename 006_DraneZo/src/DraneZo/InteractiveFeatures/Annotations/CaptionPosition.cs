namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Specifies caption position.
	/// </summary>
	public enum CaptionPosition
	{
		/// <summary>
		/// Inline caption.
		/// </summary>
		Inline ,
		/// <summary>
		/// Top caption.
		/// </summary>
		Top
	}
}
