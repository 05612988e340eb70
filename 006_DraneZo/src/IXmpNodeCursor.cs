/// <summary>
/// An XML node cursor with XMP properties that reports whether it has been modified.
/// </summary>
internal interface IXmpNodeCursor : IXmpProperties, IXmlNodeCursor
{
    bool IsModified();
}
