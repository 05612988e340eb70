namespace DraneZo.InteractiveFeatures
{
	/// <summary>
	/// Specifies the type of an explicit destination.
	/// </summary>
    public enum ExplicitDestinationType 
	{
		/// <summary>
		/// Display the page at the viewer’s default magnification factor, 
		/// positioned so that the point (left, top) is at the upper-left
		/// corner of the window.
		/// </summary>
		XYZ,
		/// <summary>
		/// Display the page with its contents magnified just enough to fit the entire page within the window both horizontally and vertically.
		/// </summary>
		Fit, 
		/// <summary>
		/// Display the page with the vertical coordinate top positioned at the top edge of the window and the contents of the page magnified just enough to fit the entire width of the page within the window.
		/// </summary>
		FitH,
		/// <summary>
		/// Display the page with the horizontal coordinate left positioned at the left edge of the window and the contents of the page magnified just enough to fit the entire height of the page within the window.
		/// </summary>
		FitV,
		/// <summary>
		/// Display the page with its contents magnified just enough to fit the rectangle specified by the coordinates left, bottom, right, and top entirely within the window both horizontally and vertically.
		/// </summary>
		FitR,
		/// <summary>
		/// Display the page with its contents magnified just enough to fit its bounding box entirely within the window both horizontally and vertically.
		/// </summary>
		FitB,		
		/// <summary>
		/// Display the page with the vertical coordinate top positioned at the top edge of the window and the contents of the page magnified just enough to fit the entire width of its bounding box within the window.
		/// </summary>
		FitBH,
		/// <summary>
		/// Display the page with the horizontal coordinate left positioned at the left edge of the window and the contents of the page magnified just enough to fit the entire height of its bounding box within the window.
		/// </summary>
		FitBV
	}
}
