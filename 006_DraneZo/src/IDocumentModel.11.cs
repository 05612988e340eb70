/// <summary>
/// Exposes the parts of a document model through getters, each returning a typed object such as
/// IRotation, IRealProperty, ISymbolMap or INumericValue2. Among these parts, only permissions,
/// signature and page labels have matching setters. It also adds IContentElement items or inserts
/// them at an int index. It sets the page size either from width and height doubles or from a qpl
/// value, and declares parameterless Optimize and Validate calls.
/// </summary>
internal interface IDocumentModel
{
	IRotation GetPages();

	INamedResourceMap GetResources();

	IRealProperty GetFonts();

	IRealProperty GetImages();

	IRealProperty GetForms();

	IRealProperty GetAnnotations();

	IRealProperty GetBookmarks();

	ISymbolMap GetInfo();

	IPdfObject GetCatalog();

	INumericValue2 GetStyles();

	ISymbolMap GetMetadata();

	INamedValues GetOutline();

	ArrayOperand GetRootNode();

	INumericValue2 GetArticles();

	IDocumentNode GetPermissions();

	void SetPermissions(IDocumentNode permissions);

	ArrayOperand GetSignature();

	void SetSignature(ArrayOperand signature);

	ISymbolMap GetSecurity();

	INamedValues GetEncryption();

	ISymbolMap GetLinks();

	INumericValue2 GetDestinations();

	ITextNode GetActions();

	INumericValue2 GetLayers();

	ISymbolMap GetTemplates();

	INamedValue2 GetPageLabels();

	void SetPageLabels(INamedValue2 labels);

	INamedValue2 GetNamedDestinations();

	ISymbolMap GetAttachments();

	INumericValue2 GetEmbeddedFiles();

	ArrayOperand GetJavaScript();

	void AddItem(IContentElement item);

	void InsertItem(int index, IContentElement item);

	void SetPageSize(double width, double height);

	void SetPageSize(qpl size);

	void Optimize();

	void Validate();
}
