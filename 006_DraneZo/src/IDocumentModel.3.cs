/// <summary>
/// Document-level model that exposes a root record, resources, page geometry boxes (size, margins,
/// bleed, crop and media) and metadata such as title, author, subject, keywords, creator, producer
/// and dates. Viewer preferences, page labels and form fields have setters beside their getters.
/// Pages can be added at the end or at an index, and the page size can be set from two doubles or
/// from an evc, alongside Save and Close.
/// </summary>
internal interface IDocumentModel
{
	ITimedRecord GetRoot();

	IResourceGroup GetResources();

	IBox GetPageSize();

	IBox GetMargins();

	IBox GetBleed();

	IBox GetCropBox();

	IBox GetMediaBox();

	INodeCollection GetTitle();

	INode3 GetAuthor();

	INumericValue3 GetSubject();

	INodeCollection GetKeywords();

	IKeyedCollection GetCreator();

	IChildList GetOutlines();

	INumericValue3 GetLanguage();

	hjw GetViewerPreferences();

	void SetViewerPreferences(hjw preferences);

	IChildList GetPageLabels();

	void SetPageLabels(IChildList labels);

	INodeCollection GetProducer();

	IKeyedCollection GetCreationDate();

	INodeCollection GetModificationDate();

	INumericValue3 GetFileName();

	FontHandle3 GetFontHandle();

	INumericValue3 GetPassword();

	INodeCollection GetVersion();

	INamedValue GetFormFields();

	void SetFormFields(INamedValue fields);

	INamedValue GetAnnotations();

	INodeCollection GetKeywordsList();

	INumericValue3 GetStamp();

	IChildList GetAttachments();

	void AddPage(IOutlineNode page);

	void AddPage(int index, IOutlineNode page);

	void SetSize(double width, double height);

	void SetSize(evc size);

	void Save();

	void Close();
}
