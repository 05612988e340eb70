namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Specifies binary encoding.
	/// </summary>
	public enum SoundEncoding
	{
		/// <summary>
		/// Raw data.
		/// </summary>
		Raw,
		/// <summary>
		/// Signed data.
		/// </summary>
		Signed,
		/// <summary>
		/// MuLaw binary encoding.
		/// </summary>
		MuLaw,
		/// <summary>
		/// ALaw binary encoding.
		/// </summary>
		ALaw
	}
}
