namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Specifies the name of an icon that is used in displaying the annotation.
	/// </summary>
	public enum TextIcon
	{
		/// <summary>
		/// Note icon.
		/// </summary>		
		Note,
		/// <summary>
		/// Comment icon.
		/// </summary>
		Comment,
		/// <summary>
		/// Key icon.
		/// </summary>
		Key,
		/// <summary>
		/// Help icon.
		/// </summary> 
		Help,
		/// <summary>
		/// NewParagraph icon.
		/// </summary>
		NewParagraph,		
		/// <summary>
		/// Paragraph icon.
		/// </summary>
		Paragraph,
		/// <summary>
		/// Insert icon.
		/// </summary>
		Insert,
		/// <summary>
		/// Check icon.
		/// </summary>
		Check
	}
}
