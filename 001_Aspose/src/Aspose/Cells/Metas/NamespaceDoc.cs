/*
 * Declares an empty internal class inside the Aspose.Cells.Metas namespace; it has no members.
 */
namespace Aspose.Cells.Metas
{
    [System.Runtime.CompilerServices.CompilerGenerated]
    class NamespaceDoc
    {
    }
}
