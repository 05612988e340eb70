namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Specifies the name of an icon that is used in displaying the annotation.
	/// </summary>
	public enum StampIcon
	{
		/// <summary>
		/// Draft icon.
		/// </summary>
		Draft,
		/// <summary>
		/// Approved icon.
		/// </summary>
		Approved,
		/// <summary>
		/// Experimental icon.
		/// </summary>
		Experimental,
		/// <summary>
		/// NotApproved icon.
		/// </summary> 
		NotApproved,
		/// <summary>
		/// AsIs icon.
		/// </summary>
		AsIs,
		/// <summary>
		/// Expired icon.
		/// </summary> 
		Expired,
		/// <summary>
		/// NotForPublicRelease icon.
		/// </summary>
		NotForPublicRelease,
		/// <summary>
		/// Confidential icon.
		/// </summary>
		Confidential,
		/// <summary>
		/// Final icon.
		/// </summary>
		Final,
		/// <summary>
		/// Sold icon.
		/// </summary>
		Sold,
		/// <summary>
		/// Departmental icon.
		/// </summary>
		Departmental,
		/// <summary>
		/// ForComment icon.
		/// </summary>
		ForComment,
		/// <summary>
		/// ForPublicRelease icon.
		/// </summary>
		ForPublicRelease,
		/// <summary>
		/// TopSecret icon.
		/// </summary>
		TopSecret
	}
}
