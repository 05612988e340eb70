/// <summary>
/// Represents a form field in a PDF document. It exposes its own dictionary, its parent's
/// dictionary, default resources, text-field and additional-action dictionaries, and its kids,
/// parent, child fields and widget. It also holds its value, appearance, attributes and text run.
/// UpdateValue takes either a field value or raw bytes, plus a regenerate flag, while Regenerate
/// and SetEntry act directly on the field.
/// </summary>
internal interface IFormField : IDataCursor, IDocumentObject, IDomNode
{
	PdfDictionary GetDictionary();

	ITextRun GetTextRun();

	void SetTextRun(ITextRun value);

	ICollectionAccessor GetListBox();

	AppearanceData GetAppearance();

	void SetAppearance(AppearanceData value);

	PdfDictionary GetParentDictionary();

	IOwnedList GetKids();

	IDocumentObject GetParent();

	void SetParent(IDocumentObject value);

	PdfDictionary GetDefaultResources();

	IFormFieldCollection GetFields();

	IDictionaryBase GetEntries();

	PdfDictionary GetTextField();

	IDataCursor GetCursor();

	IAttributeMap GetAttributes();

	void SetAttributes(IAttributeMap value);

	FieldValue GetValue();

	void SetValue(FieldValue value);

	WidgetAnnotation GetWidget();

	PdfDictionary GetAdditionalActions();

	void UpdateValue(FieldValue value, bool regenerate);

	void UpdateValue(byte[] value, bool regenerate);

	object GetTag();

	void Regenerate();

	void SetEntry(string key, IDocumentObject value);

	IFormFieldCollection GetFields(bool create);
}
