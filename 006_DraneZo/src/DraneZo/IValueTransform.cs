/*
 * Transforms an IDataSource2 into a FontFile3.
 */
namespace DraneZo
{
	internal interface IValueTransform
	{
		FontFile3 Transform(IDataSource2 p0);
	}
}
