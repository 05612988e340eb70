using System.ComponentModel;

namespace Aspose.Doc.ML
{
	/// <summary>
	/// WAnchorValue
	/// 
	/// </summary>
	internal enum WAnchorValue
	{
		/// <summary>
		/// text
		/// 
		/// </summary>
		[Description("text")]
		Text,
		/// <summary>
		/// margin
		/// 
		/// </summary>
		[Description("margin")]
		Margin,
		/// <summary>
		/// page
		/// 
		/// </summary>
		[Description("page")]
		Page,
		/// <summary>
		/// NullValue is last, so its value is 3. Its description "null value" is the only one with
		/// a space.
		/// </summary>
		[Description("null value")]
		NullValue
	}
}
