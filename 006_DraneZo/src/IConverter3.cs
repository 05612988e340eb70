/// <summary>
/// Converts the content read through an XmlReaderWrapper into a ConfigNode.
/// </summary>
internal interface IConverter3 {
    ConfigNode Convert(XmlReaderWrapper reader);
}
