/*
 * An empty internal class with no members or behavior.
 */
namespace Aspose.Cells.Drawing.Texts
{
	internal class NamespaceDoc
	{
	}
}
