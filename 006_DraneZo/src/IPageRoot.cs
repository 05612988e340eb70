/// <summary>
/// Page root that combines form, content, annotation and render roles, and exposes a dictionary and
/// a root element.
/// </summary>
internal interface IPageRoot : IFormElement, IContentHost, IAnnotationSource, IRenderHost
{
	PdfDictionary GetDictionary();

	IContentElement GetRootElement();
}
