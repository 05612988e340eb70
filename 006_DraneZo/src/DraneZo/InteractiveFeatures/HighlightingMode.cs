namespace DraneZo.InteractiveFeatures
{
	/// <summary>
	/// Specifies the visual effect that shall be used when the mouse button is pressed or held down inside the link's active area.
	/// </summary>
	public enum HighlightingMode
	{
		/// <summary>
		/// No highlighting.
		/// </summary>
		None,
		/// <summary>
		/// Invert the colors used to display the contents of the link’s rectangle for as long as the button remains pressed. 
		/// </summary>
		Invert,
		/// <summary>
		/// Invert the link’s border.
		/// </summary>
		Outline,		
		/// <summary>
		/// Display the link’s down appearance as per AP dictionary.
		/// </summary>
		Push,
		/// <summary>
		/// Same as Push.
		/// </summary>
		Toggle
	}
}
