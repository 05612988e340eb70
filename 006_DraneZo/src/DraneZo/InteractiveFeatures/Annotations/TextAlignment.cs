using System;

namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	///  Specifies the visual appearance of the annotation.
	/// </summary>
	[Obsolete("Use DraneZo.HorizontalAlignment type")]
	public enum TextAlignment
	{
		/// <summary>
		/// Left alignment.
		/// </summary>
		Left,
		/// <summary>
		/// Center alignment.
		/// </summary>
		Center,
		/// <summary>
		/// Right alignment.
		/// </summary>
		Right
	}
}
