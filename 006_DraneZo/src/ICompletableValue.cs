/// <summary>
/// An XMP value that also handles XML nodes and reports whether it is complete.
/// </summary>
internal interface ICompletableValue : IXmpValue, IXmlNodeHandler
{
    bool IsComplete();
}
