using System.ComponentModel;

namespace Aspose.Doc.ML
{
	/// <summary>
	/// WxAlignType
	/// 
	/// </summary>
	internal enum WxAlignType
	{
		/// <summary>
		/// left
		/// 
		/// </summary>
		[Description("left")]
		Left,
		/// <summary>
		/// center
		/// 
		/// </summary>
		[Description("center")]
		Center,
		/// <summary>
		/// right
		/// 
		/// </summary>
		[Description("right")]
		Right,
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
		/// Left is 0 and NullValue is 5. Center is 1 here but 2 in WyAlignType.
		/// </summary>
		[Description("null value")]
		NullValue
	}
}
