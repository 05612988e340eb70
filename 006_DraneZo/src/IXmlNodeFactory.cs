/// <summary>
/// Builds an EvaluatorBase node from an XmlCursor.
/// </summary>
internal interface IXmlNodeFactory
{
    EvaluatorBase CreateNode(XmlCursor cursor);
}
