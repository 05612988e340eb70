/*
 * Builder contract for laying out a document. It covers title, author and subject metadata, and
 * methods that add text, images, rules and spacing and return the new ListItem. It also manages
 * the element list, toggles font and alignment flags, and handles pages, columns, header, footer
 * and body sections and table setup. Most state is exposed as getter and setter pairs over
 * booleans, floats and sections. BeginBlock and EndBlock, BeginPage and EndPage, and BeginColumn
 * and EndColumn pair up by name, as do Commit and Rollback; the interface itself enforces no call
 * order.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface IDocumentBuilder
{
	string GetTitle();

	void SetTitle(string title);

	string GetAuthor();

	void SetAuthor(string author);

	string GetSubject();

	void SetSubject(string subject);

	void SetPageSize(TextAlignment size);

	/// <summary>
	/// Takes position, size, padding and spacing as floats plus a format, and returns the ListItem
	/// it adds.
	/// </summary>
	ListItem AddTextBox(float x, float y, float width, float height, float padding, float spacing, TextFormat format);

	/// <summary>
	/// Only a vertical coordinate is given here, unlike AddTextAt, which also takes x.
	/// </summary>
	ListItem AddTextLine(float y, TextFormat format, bool newLine);

	ListItem AddTextAt(float x, float y, TextFormat format, bool newLine);

	ListItem AddTextString(float x, float y, string text, TextFormat format);

	void SetDefaultFont(string name, TextFormat format);

	ListItem AddImage(string path, float x, float y, IQueryHandler handler);

	/// <summary>
	/// Takes no coordinates, unlike AddImage, which receives x and y.
	/// </summary>
	ListItem AddImageAtOrigin(string path, IQueryHandler handler);

	ListItem AddRule(float x, float y, float width);

	/// <summary>
	/// AddRule takes only a width; this variant also takes a height.
	/// </summary>
	ListItem AddRuleBox(float x, float y, float width, float height);

	void SetStyle(BlockStyle.Settings settings);

	void SetMargin(Margins margins);

	void SetElements(List<ListItem> elements);

	/// <summary>
	/// Places an element relative to an InsertPosition and returns a ListItem.
	/// </summary>
	ListItem InsertElement(InsertPosition position, ListItem element);

	/// <summary>
	/// Both this and FindLastElement take the list to search as a parameter.
	/// </summary>
	ListItem FindFirstElement(IList<ListItem> elements);

	ListItem FindLastElement(IList<ListItem> elements);

	ListItem FindByName(string name);

	void RemoveElement(ListItem element);

	TextFormat GetFont(string name);

	IDictionary<string, TextFormat> GetFonts();

	BlockStyle GetStyle();

	BlockStyle.Settings GetStyleInfo();

	Section GetCurrentSection();

	int GetElementCount();

	void SetElementCount(int count);

	List<ListItem> GetElementList();

	LayoutInfo GetLayout();

	int GetPageCount();

	PageInfo GetPageInfo();

	float GetFontSize();

	FontStyle GetFontStyle();

	void ResetFont();

	bool IsBold();

	void SetBold(bool bold);

	bool IsItalic();

	void SetItalic(bool italic);

	bool IsUnderline();

	void SetUnderline(bool underline);

	bool IsStrikeout();

	void SetStrikeout(bool strikeout);

	bool IsCentered();

	void SetCentered(bool centered);

	bool IsRightAligned();

	void SetRightAligned(bool rightAligned);

	bool IsJustified();

	/// <summary>
	/// IsJustified has no matching setter, unlike the centered and right-aligned flags.
	/// </summary>
	bool IsWrapped();

	void SetWrapped(bool wrapped);

	void BeginBlock();

	void SetBlock(bool block);

	void EndBlock();

	void Flush();

	void AddSpace(float width, float height, bool newLine);

	TextAlignment GetPageSize();

	BlockStyle GetPageStyle();

	void BeginPage();

	void EndPage();

	TextAlignment GetCurrentPageSize();

	void SetCurrentPageSize(TextAlignment size);

	void SetLandscape(bool landscape);

	TextFormat GetCurrentFont();

	void SetCurrentFont(TextFormat format);

	void SetColumns(int count, bool balanced);

	void BeginColumn();

	void EndColumn();

	bool IsInColumn();

	void AddBorder(BorderInfo border);

	void RemoveBorder(BorderInfo border);

	IList<ListItem> GetChildren();

	void ClearElements();

	float GetLineSpacing();

	void SetLineSpacing(float spacing);

	float GetParagraphSpacing();

	/// <summary>
	/// GetParagraphSpacing has no setter in this contract.
	/// </summary>
	float GetIndent();

	void SetIndent(float indent);

	float GetPadding();

	void SetPadding(float padding);

	float GetNamedFloat(string name);

	void SetNamedFloat(string name, float value);

	bool IsEnabled();

	void SetEnabled(bool enabled);

	Section GetHeader();

	void SetHeader(Section header);

	Section GetFooter();

	void SetFooter(Section footer);

	SizeF GetImageSize();

	void SetImageSize(SizeF size);

	Section GetBody();

	bool IsHidden();

	void SetHidden(bool hidden);

	FontStyle GetFontStyleValue();

	void SetFontStyleValue(FontStyle style);

	/// <summary>
	/// The WithFlag setters add a bool to the plain setters; the interface does not define what the
	/// bool does.
	/// </summary>
	void SetTextWithFlag(string text, bool flag);

	void SetFontSizeWithFlag(float size, bool flag);

	void SetFontSize(float size);

	void SetFontStyleWithFlag(FontStyle style, bool flag);

	void SetFontName(string name);

	void ResetAll();

	void SetFlag(bool flag);

	void AddElement(ListItem element);

	void ClearStyle();

	void Commit();

	void Rollback();

	TableInfo GetTable();

	bool IsTableOpen();

	void SetTableOpen(bool open);

	/// <summary>
	/// The relative flag applies only to width; SetTableHeight takes no such flag.
	/// </summary>
	void SetTableWidth(float width, bool relative);

	void SetTableHeight(float height);

	void ResetTable();

	float GetTableWidth();

	float GetTableHeight();

	float GetTableSpacing();

	/// <summary>
	/// The border is set from a TableBorder but read back as a BorderStyle, the type SetTableStyle
	/// also takes.
	/// </summary>
	void SetTableBorder(TableBorder border);

	BorderStyle GetTableBorder();

	void SetTableStyle(BorderStyle style);

	bool IsTableBordered();

	bool HasHeader(Section section);

	bool IsTableEmpty();

	void SetTableEmpty(bool empty);

	CellCollection GetRowCollection();

	CellCollection GetColumnCollection();

	bool IsRowSpanned();

	void SetRowSpanned(bool spanned);

	bool IsColumnSpanned();

	void SetColumnSpanned(bool spanned);

	void EndTable();

	void ResetRow();

	/// <summary>
	/// Filters by name within a given Section and returns a List.
	/// </summary>
	List<ListItem> GetElementsByName(string name, Section section);

	TableCell GetCell();

	void SetCell(TableCell cell);
}
