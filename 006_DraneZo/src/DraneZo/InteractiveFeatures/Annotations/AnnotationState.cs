namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Specifies annotation state.
	/// </summary>
	public enum AnnotationState
    {
		/// <summary>
		/// Undefined state.
		/// </summary>
		Undefined,
		/// <summary>
		/// 'Marked' state of annotation. The text associated with this state is “Marked”.
		/// </summary>
		Marked,
		/// <summary>
		/// 'Unmarked' state of annotation. The text associated with this state is “Unmarked”.
		/// </summary>
		Unmarked,
		/// <summary>
		/// 'Accepted' state of annotation. The text associated with this state is “Accepted”.
		/// </summary>
		Accepted,
		/// <summary>
		/// 'Rejested' state of annotation. The text associated with this state is “Rejected”.
		/// </summary>
		Rejected,
		/// <summary>
		/// 'Cancelled' state of annotation. The text associated with this state is “Cancelled”.
		/// </summary>
		Cancelled,
		/// <summary>
		/// 'Compleated' state of annotation. The text associated with this state is “Completed”.
		/// </summary>
		Completed,
		/// <summary>
		/// 'None' state of annotation. The text associated with this state is “None”.
		/// </summary>
		None
	}
}
