/*
 * Holds one PageSettings created with the container and returns that same instance every time.
 */
using Aspose.Cells.Utility;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;

internal sealed class HolderContainer
{
	private PageSettings pageSettings = new PageSettings();

	internal PageSettings GetHolder()
	{
		return pageSettings;
	}
}
