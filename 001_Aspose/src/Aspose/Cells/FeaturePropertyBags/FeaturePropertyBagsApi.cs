/*
 * Key, property and bag kinds for feature property bags, where the key and bag enums both use 255
 * for Unknown.
 */
namespace Aspose.Cells.FeaturePropertyBags
{
	internal enum BagFeaturePropertyKeyType
	{
		CellControl = 1,
		XFControls = 2,
		MappedFeaturePropertyBags = 3,
		Unknown = 255
	}
	internal enum BagFeaturePropertyType
	{
		ArrayProperty = 0,
		BagIdProperty = 1,
		IntProperty = 2,
		StringProperty = 3,
		BoolProperty = 4,
		DecimalProperty = 5,
		RelProperty = 6
	}
	/// <summary>
	/// XFComplements is 4, so no member takes 3, the value between XFComplement 2 and it.
	/// </summary>
	internal enum FeaturePropertyBagType
	{
		CheckBox = 0,
		XFControls = 1,
		XFComplement = 2,
		XFComplements = 4,
		Unknown = 255
	}
}
