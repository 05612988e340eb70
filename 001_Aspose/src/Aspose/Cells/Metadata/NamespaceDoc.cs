namespace Aspose.Cells.Metadata
{
    /// <summary>
    /// Provides classes that allow to change and read metadata properties in organization document such as docx, xlsx and pptx.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGenerated]
    class NamespaceDoc
    {
    }
}
