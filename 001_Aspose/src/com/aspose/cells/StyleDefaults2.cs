/*
 * Abstract base that only derived types can construct, exposing a static Instance field.
 */
namespace com.aspose.cells
{
	internal abstract class StyleDefaults2
	{
		public static readonly StyleDefaults2 Instance;

		protected StyleDefaults2()
		{
		}
	}
}
