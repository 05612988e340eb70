using System.ComponentModel;

namespace Aspose.Doc.ML
{
	/// <summary>
	/// WheightRuleType
	/// 
	/// </summary>
	internal enum WheightRuleType
	{
		/// <summary>
		/// auto
		/// 
		/// </summary>
		[Description("auto")]
		Auto,
		/// <summary>
		/// exact
		/// 
		/// </summary>
		[Description("exact")]
		Exact,
		/// <summary>
		/// atLeast
		/// 
		/// </summary>
		[Description("atLeast")]
		At_least,
		/// <summary>
		/// NullValue is 3. At_least carries "atLeast", so member name and description differ.
		/// </summary>
		[Description("null value")]
		NullValue
	}
}
