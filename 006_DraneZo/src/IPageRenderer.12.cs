/// <summary>
/// Combines an XMP field and an XML node validator, and adds a readiness check.
/// </summary>
internal interface IPageRenderer : IXmpField, IXmlNodeValidator
{
    bool IsReady();
}
