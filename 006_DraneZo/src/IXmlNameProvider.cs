/// <summary>
/// Stream source that also reports an XML name as a string.
/// </summary>
internal interface IXmlNameProvider : IStreamSource2 {
    string GetXmlName();
}
