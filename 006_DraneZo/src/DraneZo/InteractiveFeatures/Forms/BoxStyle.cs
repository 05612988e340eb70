namespace DraneZo.InteractiveFeatures.Forms
{
	/// <summary>
	/// Specifies the style of the mark drawn in a check box.
	/// </summary>
	public enum BoxStyle
	{
		/// <summary>
		/// Circle mark.
		/// </summary>
		Circle,
		/// <summary>
		/// Check mark.
		/// </summary>
		Check,
		/// <summary>
		/// Cross mark.
		/// </summary>
		Cross,
		/// <summary>
		/// Diamond mark.
		/// </summary>
		Diamond,
		/// <summary>
		/// Square mark.
		/// </summary>
		Square,
		/// <summary>
		/// Star mark.
		/// </summary>
		Star
	}
}
