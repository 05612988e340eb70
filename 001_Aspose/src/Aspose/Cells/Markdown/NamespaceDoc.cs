/*
 * Empty placeholder type that only declares the Aspose.Cells.Markdown namespace.
 */
namespace Aspose.Cells.Markdown
{
    class NamespaceDoc
    {
    }
}
