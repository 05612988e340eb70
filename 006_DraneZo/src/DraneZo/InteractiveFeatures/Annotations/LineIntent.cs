namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Specifies line intent.
	/// </summary>
	public enum LineIntent
	{
		/// <summary>
		/// Undefined intent.
		/// </summary>
		Undefined,
		/// <summary>
		/// LineArrow (a line used for arrow drawing).
		/// </summary>
		LineArrow,
		/// <summary>
		/// LineDimension (a line used for dimension measuring).
		/// </summary>
		LineDimension
	}
}
