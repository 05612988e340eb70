/// <summary>
/// Builder initialised from wcd settings that yields ouh and cgy results for each IXmlDocument,
/// along with a root and a current value.
/// </summary>
internal interface IDocumentBuilder
{
	void Initialize(wcd settings);

	ouh GetElement(IXmlDocument document);

	ouh GetBlock(IXmlDocument document);

	mrq.mru GetRoot();

	cgy GetCurrent();

	cgy GetContext(IXmlDocument document);
}
