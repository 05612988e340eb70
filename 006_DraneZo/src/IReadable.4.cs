/// <summary>
/// Configuration node holding XML that reports whether it can be read.
/// </summary>
internal interface IReadable : IConfigNode, IXmlNodeHolder
{
    bool CanRead();
}
