/*
 * Empty internal class with a public parameterless constructor and no state.
 */
namespace Aspose.Cells.Json
{
	internal class NamespaceDoc
	{
		public NamespaceDoc()
		{
		}
	}
}
