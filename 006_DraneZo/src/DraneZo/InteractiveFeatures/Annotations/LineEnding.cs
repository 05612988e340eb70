namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Specifies the appearance of the segment endings.
	/// </summary>
	public enum LineEnding
	{
		/// <summary>
		/// Undefined ending appearance.
		/// </summary>
		None,
		/// <summary>
		/// A square filled with the annotation’s interior color, if any.
		/// </summary>
		Square,
		/// <summary>
		/// A circle filled with the annotation’s interior color, if any.
		/// </summary>
		Circle,
		/// <summary>
		/// A diamond shape filled with the annotation’s interior color, if any.
		/// </summary>
		Diamond,
		/// <summary>
		/// Two short lines meeting in as acute angle to form an open arrowhead.
		/// </summary>
		OpenArrow,
		/// <summary>
		/// Two short lines meeting in as acute angle to form a closed arrowhead. 
		/// The area inside the arrowhead should be filled with the annotation’s interior color, if any.
		/// </summary>
		ClosedArrow,
		/// <summary>
		/// A short line at the endpoint perpendicular to the line itself.
		/// </summary>
		Butt,
		/// <summary>
		/// Two short lines in the reverse direction from OpenArrow, meeting in an acute angle to form an open arrowhead.
		/// </summary>
		ROpenArrow,
		/// <summary>
		/// Two short lines in the reverse direction from ClosedArrow, meeting in an acute angle to form an open arrowhead. 
		/// </summary>
		RClosedArrow,
		/// <summary>
		/// Line perpendicular to the line itself
		/// </summary>
		Slash
	}
}
