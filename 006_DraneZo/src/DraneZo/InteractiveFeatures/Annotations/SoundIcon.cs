namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Specifies the name of an icon that is used in displaying the annotation.
	/// </summary>
	public enum SoundIcon
	{
		/// <summary>
		/// Speaker icon.
		/// </summary>
		Speaker,
		/// <summary>
		/// Mic icon.
		/// </summary>
		Mic
	}
}
