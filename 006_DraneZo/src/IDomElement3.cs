/// <summary>
/// Element node contract that is also a content element, a style context and a document node. It
/// exposes the tag name, attributes, owner, parent and first child, class list and child nodes. It
/// also offers INumericValue style getters for parts such as header, row and cell and for the
/// hover, selected, focus and active states. Mode, direction and alignment come as annotation
/// collections, alongside resources, a settable selection and scope, and a visibility check.
/// </summary>
internal interface IDomElement3 : IContentElement, IStyleContext2, IDocumentNode
{
	IStringSource GetOwner();

	IStringSource GetParentNode();

	void SetParentNode(IStringSource parent);

	string GetTagName();

	IStringBuffer GetAttributes();

	IStringSource GetFirstChild();

	INumericValue GetStyle3();

	jnj GetClassList();

	IBoundsValues GetChildNodes();

	INumericValue GetHeaderStyle();

	INumericValue GetFooterStyle();

	INumericValue GetRowStyle();

	INumericValue GetCellStyle();

	INumericValue GetLabelStyle();

	INumericValue GetTitleStyle();

	INumericValue GetBodyStyle();

	INumericValue GetHoverStyle();

	INumericValue GetSelectedStyle();

	INumericValue GetFocusStyle();

	INumericValue GetActiveStyle();

	IAnnotationCollection GetMode();

	IAnnotationCollection GetDirection();

	IAnnotationCollection GetAlignment();

	gmh GetSelection3();

	void SetSelection(gmh selection);

	PdfDictionary GetResources();

	IStringSource GetParentElement();

	PdfDictionary GetOwnerDocument();

	lnn GetScope3();

	void SetScope(lnn scope);

	bool IsVisible3();
}
