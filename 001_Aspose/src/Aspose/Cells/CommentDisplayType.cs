namespace Aspose.Cells {
	/// <summary>
	/// Represents the display type.
	/// </summary>
	internal enum CommentDisplayType 
	{
		/// <summary>
		/// Only comment indicator is displayed. But comments are displayed when user hovers on the indicator.
		/// </summary>
		CommentAndIndicator,

		/// <summary>
		/// Only comment indicator is displayed. And comments are not displayed when user hovers on the indicator.
		/// </summary>
		Indicator,

		/// <summary>
		/// No comment indicator and comments are displayed.
		/// </summary>
		None
	}
}
