namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Specifies border effect.
	/// </summary>
	public enum BorderEffect
	{
		/// <summary>
		/// Rectangle border without any effect.
		/// </summary>
		None,
		/// <summary>
		/// Cloudy border effect.
		/// </summary>
		Cloudy
	}
}
