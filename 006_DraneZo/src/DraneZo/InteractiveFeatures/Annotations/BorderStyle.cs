namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Specifies border style.
	/// </summary>
	public enum BorderStyle
	{
		/// <summary>
		/// Solid border style.
		/// </summary>
		Solid,
		/// <summary>
		/// Dashed border style.
		/// </summary>
		Dashed,	
		/// <summary>
		/// Beveled border style (raised 3-D effect).
		/// </summary>
		Beveled,
		/// <summary>
		/// Inset border style (embossed 3-D effect).
		/// </summary>
		Inset,
		/// <summary>
		/// Underline border style.
		/// </summary>
		Underline
	}
}
