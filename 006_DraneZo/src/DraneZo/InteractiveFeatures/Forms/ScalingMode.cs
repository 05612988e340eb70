namespace DraneZo.InteractiveFeatures.Forms
{
	/// <summary>
	/// Specifies how an icon is scaled.
	/// </summary>
	public enum ScalingMode
	{
		/// <summary>
		/// Scale keeping the aspect ratio.
		/// </summary>
		Proportional,
		/// <summary>
		/// Scale without keeping the aspect ratio.
		/// </summary>
		Anamorphic
	}
}
