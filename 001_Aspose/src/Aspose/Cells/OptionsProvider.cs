/*
 * Gives every node the same SheetFlags instance, made once per provider; the node argument is
 * ignored.
 */
namespace Aspose.Cells
{
	internal sealed class OptionsProvider : NodeFilter
	{
		public OptionsProvider()
		{
			this.flags = new SheetFlags();
		}

		public SheetFlags GetOptions(Node node)
		{
			return this.flags;
		}

		private SheetFlags flags;
	}
}
