namespace Aspose.Cells.LowCode
{
    /// <summary>
    /// The Aspose.Cells.LowCode namespace provides functionality to handle low code scenarios.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGenerated]
    class NamespaceDoc
    {
    }
}
