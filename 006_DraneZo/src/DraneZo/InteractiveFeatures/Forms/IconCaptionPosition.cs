namespace DraneZo.InteractiveFeatures.Forms
{
	/// <summary>
	/// Specifies how the caption is placed relative to the icon.
	/// </summary>
	public enum IconCaptionPosition
	{
		/// <summary>
		/// Caption only, no icon.
		/// </summary>
		NoIcon,
		/// <summary>
		/// Icon only, no caption.
		/// </summary>
		NoCaption,
		/// <summary>
		/// Caption below the icon.
		/// </summary>
		CaptionBelowIcon,
		/// <summary>
		/// Caption above the icon.
		/// </summary>
		CaptionAboveIcon,
		/// <summary>
		/// Caption to the right of the icon.
		/// </summary>
		CaptionToTheRight,
		/// <summary>
		/// Caption to the left of the icon.
		/// </summary>
		CaptionToTheLeft,
		/// <summary>
		/// Caption overlaid directly on the icon.
		/// </summary>
		CaptionOverlaid
	}
}
