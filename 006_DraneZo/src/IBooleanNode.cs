/// <summary>
/// XMP node, which also holds an XML node, that reports a boolean truth value.
/// </summary>
internal interface IBooleanNode : IXmpNode, IXmlNodeHolder
{
    bool IsTrue();
}
