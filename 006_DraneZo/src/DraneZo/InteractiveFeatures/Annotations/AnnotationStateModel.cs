namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Specifies annotation state model
	/// </summary>
	public enum AnnotationStateModel
	{
		/// <summary>
		/// Undefined state model
		/// </summary>
		Undefined,
		/// <summary>
		/// 'Marked' state model
		/// </summary>
		Marked,		
		/// <summary>
		/// 'Review' state model
		/// </summary>
		Review
	}
}
