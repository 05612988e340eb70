namespace DraneZo.InteractiveFeatures
{
	/// <summary>
	/// Specifies text justification.
	/// </summary>
	public enum Justification
	{
		/// <summary>
		/// Left-justified text.
		/// </summary>
		Left,	
		/// <summary>
		/// Centered text.
		/// </summary>
		Center,	
		/// <summary>
		/// Right-justified text.
		/// </summary>
		Right
	}
}
