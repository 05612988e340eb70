/*
 * Two value kinds with explicit codes 4 and 8; no member is zero, so default(FilterValueType)
 * matches none.
 */
namespace Aspose.Cells
{
	public enum FilterValueType
	{
		IsDateTime = 4,
		IsString = 8
	}
}
