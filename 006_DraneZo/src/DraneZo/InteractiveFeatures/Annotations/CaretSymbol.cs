namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Specifies caret symbol.
	/// </summary>
	public enum CaretSymbol
	{
		/// <summary>
		/// None.
		/// </summary>
		None,
		/// <summary>
		/// Paragraph symbol.
		/// </summary>
		Paragraph	
	}
}
