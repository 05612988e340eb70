/*
 * Declares an empty sealed class with only a parameterless constructor.
 */
namespace Aspose.Cells
{
	internal sealed class PlaceholderFactory2
	{
		public PlaceholderFactory2()
		{
		}
	}
}
