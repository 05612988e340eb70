/*
 * An empty internal class with no members or behavior.
 */
namespace Aspose.Cells.Drawing.Equations
{
	internal class NamespaceDoc
	{
	}
}
