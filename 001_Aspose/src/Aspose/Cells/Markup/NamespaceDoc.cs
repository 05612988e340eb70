namespace Aspose.Cells.Markup
{
    /// <summary>
    /// The Aspose.Cells.Markup namespace provides functionality to customize smart tag in excel.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGenerated]
    class NamespaceDoc
    {
    }
}
