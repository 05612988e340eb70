namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Specifies annotation reply type.
	/// </summary>
	public enum ReplyType
	{
		/// <summary> 
		/// Undefined reply type.
		/// </summary>
		Undefined,		
		/// <summary>
		/// This annotation is a reply to the one specified by the previous annotation in the annotation array of the page.
		/// </summary>
		Reply,
		/// <summary>
		/// This annotation belongs to a group of annotations specified by the current annotation.
		/// </summary>
		Group
	}
}
