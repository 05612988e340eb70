using System.ComponentModel;

namespace Aspose.Doc.ML
{
	/// <summary>
	/// WyAlignType
	/// 
	/// </summary>
	internal enum WyAlignType
	{
		/// <summary>
		/// inline
		/// 
		/// </summary>
		[Description("inline")]
		Inline,
		/// <summary>
		/// top
		/// 
		/// </summary>
		[Description("top")]
		Top,
		/// <summary>
		/// center
		/// 
		/// </summary>
		[Description("center")]
		Center,
		/// <summary>
		/// bottom
		/// 
		/// </summary>
		[Description("bottom")]
		Bottom,
		/// <summary>
		/// inside
		/// 
		/// </summary>
		[Description("inside")]
		Inside,
		/// <summary>
		/// outside
		/// 
		/// </summary>
		[Description("outside")]
		Outside,
		/// <summary>
		/// Inline is 0 and NullValue is 6. Members shared with WxAlignType have other numbers here,
		/// so do not convert between the two enums by number.
		/// </summary>
		[Description("null value")]
		NullValue
	}
}
