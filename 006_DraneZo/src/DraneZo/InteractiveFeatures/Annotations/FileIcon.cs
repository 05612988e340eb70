namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Specifies name of an icon that is used in displaying the annotation
	/// </summary>
	public enum FileIcon
	{
		/// <summary>
		/// PushPin icon
		/// </summary>
		PushPin,
		/// <summary>
		/// Graph icon
		/// </summary> 		
		Graph,
		/// <summary>
		/// Paperclip icon
		/// </summary> 		
		Paperclip,
		/// <summary>
		/// Tag icon
		/// </summary> 		
		Tag
	}
}
