using System.ComponentModel;

namespace Aspose.Doc.ML
{
	/// <summary>
	/// WhintType
	/// 
	/// </summary>
	internal enum WhintType
	{
		/// <summary>
		/// default
		/// 
		/// </summary>
		[Description("default")]
		Default,
		/// <summary>
		/// eastAsia
		/// 
		/// </summary>
		[Description("eastAsia")]
		Fareast,
		/// <summary>
		/// cs
		/// 
		/// </summary>
		[Description("cs")]
		Cs,
		/// <summary>
		/// Fareast carries "eastAsia", so the member name cannot be derived from the description.
		/// NullValue is 3.
		/// </summary>
		[Description("null value")]
		NullValue
	}
}
