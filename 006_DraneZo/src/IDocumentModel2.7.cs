/// <summary>
/// Contract for an editable document covering style and settings, culture, file actions (load,
/// save, save as, close), adding pages, undo and redo, and selection and clipboard actions.
/// </summary>
internal interface IDocumentModel2
{
	void SetStyle(DocumentStyle style);
	DocumentStyle GetStyle();
	void SetSettings(IStyleApplier3 settings);
	IStyleApplier3 GetSettings();
	void SetOptions(IStyleApplier3 options);
	IEventBinder2 GetCulture();
	ICultureFormatter2 GetLayout();
	IElementVisitor2 GetPalette();
	bool IsModified();
	string GetName();
	/// <summary>
	/// BeginUpdate and EndUpdate are declared as a pair, but the interface itself enforces no order
	/// or nesting.
	/// </summary>
	void BeginUpdate();
	void EndUpdate();
	void SetCulture(System.Globalization.CultureInfo culture);
	void Refresh();
	void Validate();
	void Save();
	void Load();
	void SaveAs(string path);
	void Close();
	void AddPage(int index, string name, string title, System.Drawing.SizeF size);
	void Undo();
	void Redo();
	void Clear();
	IGraphicsContext2 GetSelection();
	void Select();
	void Copy();
	void Paste();
	void Insert(object item);
}
