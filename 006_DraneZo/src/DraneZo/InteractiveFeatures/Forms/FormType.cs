namespace DraneZo.InteractiveFeatures.Forms
{
	/// <summary>
	/// Specifies the type of a form.
	/// </summary>
	public enum FormType
	{
		/// <summary>
		/// Standard form.
		/// </summary>
		Standard,
		/// <summary>
		/// Static form.
		/// </summary>
		Static,
		/// <summary>
		/// Dynamic form.
		/// </summary>
		Dynamic
	}
}
