/*
 * Two hyperlink load modes; Normal is 0 and therefore the default.
 */
namespace Aspose.Cells
{
	public enum HyperlinkLoadMode
	{
		Normal,
		AllowMultiple
	}
}
