namespace Aspose.Cells.Loading
{
    /// <summary>
    /// The Aspose.Cells.Loading namespace provides functionality to process files in various load ways.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGenerated]
    class NamespaceDoc
    {
    }
}
