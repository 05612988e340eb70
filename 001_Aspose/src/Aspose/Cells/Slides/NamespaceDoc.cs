namespace Aspose.Cells.Slides;

#pragma warning restore CS1574 // XML comment has cref attribute that could not be resolved

/// <summary>
/// The namespace of Aspose.Cells for .NET.
/// </summary>
internal class NamespaceDoc
{
}
