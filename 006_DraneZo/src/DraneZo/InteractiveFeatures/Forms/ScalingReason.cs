namespace DraneZo.InteractiveFeatures.Forms
{
	/// <summary>
	/// Specifies when an icon is scaled.
	/// </summary>
	public enum ScalingReason
	{
		/// <summary>
		/// Always scale.
		/// </summary>
		Always,
		/// <summary>
		/// Scale only when the icon is bigger than the area.
		/// </summary>
		IconIsBigger,
		/// <summary>
		/// Scale only when the icon is smaller than the area.
		/// </summary>
		IconIsSmaller,
		/// <summary>
		/// Never scale.
		/// </summary>
		Never
	}
}
