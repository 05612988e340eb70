/*
 * Immutable pair of a resource type's full PDF name and its short name.
 */
namespace Aspose.Cells.Internal.Rendering
{
	internal class PdfResourceTypeInfo
	{
		internal readonly string Name;
		internal readonly string BriefName;

		internal PdfResourceTypeInfo(string name, string briefName)
		{
			this.Name = name;
			this.BriefName = briefName;
		}
	}
}
