/*
 * Declares the contract for a text frame that combines document metadata (title, author, subject),
 * content creation, styling and geometry. The Add… methods take positions and sizes as floats,
 * often with an sst style, and return a ConversionSource. ConversionSource is the same type that
 * the insertion, grouping, lookup and removal methods accept and return. Most state is exposed as
 * Get/Set or Is/Set pairs, with extra shortcuts such as Show, Hide, Lock and Unlock alongside the
 * matching setters.
 */
using System.Collections.Generic;

internal interface ITextFrame
{
	string GetTitle();

	void SetTitle(string title);

	string GetAuthor();

	void SetAuthor(string author);

	string GetSubject();

	void SetSubject(string subject);

	void SetStyle(TextAlignment3 style);

	/// <summary>
	/// Takes position, size, rotation and padding together with a style in one call; the shapes
	/// below take only the values their geometry needs.
	/// </summary>
	ConversionSource AddTextBox(float x, float y, float width, float height, float rotation, float padding, sst style);

	ConversionSource AddCircle(float radius, sst style, bool filled);

	ConversionSource AddRectangle(float width, float height, sst style, bool filled);

	ConversionSource AddText(float x, float y, string text, sst style);

	void AddParagraph(string text, sst style);

	/// <summary>
	/// This overload places the image at x and y; the overload below takes only the path and the
	/// transformer.
	/// </summary>
	ConversionSource AddImage(string path, float x, float y, IEventTransformer transformer);

	ConversionSource AddImage(string path, IEventTransformer transformer);

	/// <summary>
	/// Describes a line by a start point and a length, whereas the next overload takes both end
	/// points.
	/// </summary>
	ConversionSource AddLine(float x, float y, float length);

	ConversionSource AddLine(float x1, float y1, float x2, float y2);

	void AddSection(zsi.zsj section);

	void AddLayer(kzs layer);

	void AddRange(List<ConversionSource> items);

	ConversionSource InsertAfter(bva position, ConversionSource item);

	/// <summary>
	/// Group and Ungroup each take a list of ConversionSource items and return one
	/// ConversionSource; the Ungroup further down takes no list at all.
	/// </summary>
	ConversionSource Group(IList<ConversionSource> items);

	ConversionSource Ungroup(IList<ConversionSource> items);

	ConversionSource FindByName(string name);

	void Remove(ConversionSource item);

	sst GetNamedStyle(string name);

	IDictionary<string, sst> GetNamedStyles();

	zsi GetSections();

	zsi.zsj GetCurrentSection();

	hyf GetFrame();

	int GetIndex();

	void SetIndex(int index);

	List<ConversionSource> GetItems();

	mek GetLayout();

	int GetCount();

	lat GetFill();

	float GetRotation();

	System.Drawing.FontStyle GetFontStyle();

	void Refresh();

	bool IsBold();

	void SetBold(bool bold);

	bool IsItalic();

	void SetItalic(bool italic);

	bool IsUnderline();

	void SetUnderline(bool underline);

	bool IsStrikethrough();

	void SetStrikethrough(bool strikethrough);

	bool IsShadowed();

	void SetShadowed(bool shadowed);

	bool IsOutlined();

	void SetOutlined(bool outlined);

	bool IsVisible();

	bool IsLocked();

	void SetLocked(bool locked);

	void Show();

	void SetVisible(bool visible);

	void Hide();

	void Select();

	void Move(float dx, float dy, bool relative);

	TextAlignment3 GetStyleSheet();

	zsi GetAllSections();

	/// <summary>
	/// Lock and Unlock sit beside SetLocked and IsLocked, so lock state can be changed through
	/// either form.
	/// </summary>
	void Lock();

	void Unlock();

	TextAlignment3 GetDefaultStyle();

	void SetDefaultStyle(TextAlignment3 style);

	void SetAutoFit(bool autoFit);

	sst GetBorder();

	void SetBorder(sst border);

	void SetLineWidth(int width, bool apply);

	void Flip();

	void Rotate();

	bool IsEmpty();

	void Append(dyq item);

	void Prepend(dyq item);

	IList<ConversionSource> GetSelection();

	void Sort();

	float GetOpacity();

	void SetOpacity(float opacity);

	float GetSpacing();

	float GetLeading();

	void SetLeading(float leading);

	float GetIndent();

	void SetIndent(float indent);

	float GetProperty(string name);

	void SetProperty(string name, float value);

	bool IsPrinted();

	void SetPrinted(bool printed);

	hyf GetPosition();

	void SetPosition(hyf position);

	hyf GetOrigin();

	void SetOrigin(hyf origin);

	System.Drawing.SizeF GetSize();

	void SetSize(System.Drawing.SizeF size);

	hyf GetCenter();

	bool IsRotated();

	void SetRotated(bool rotated);

	System.Drawing.FontStyle GetFontStyleValue();

	void SetFontStyleValue(System.Drawing.FontStyle style);

	void SetFlag(string name, bool value);

	void SetScale(float scale, bool proportional);

	void SetRadius(float radius);

	/// <summary>
	/// System.Drawing.FontStyle is a flags enum. This form takes a style plus an enabled flag,
	/// while SetFontStyleValue takes a whole combined value.
	/// </summary>
	void SetFontStyle(System.Drawing.FontStyle style, bool enabled);

	void SetFontName(string fontName);

	void Reset();

	void SetAnimated(bool animated);

	void Add(ConversionSource item);

	void Clear();

	void Save();

	void Close();

	zmy GetTable();

	bool IsHidden();

	void SetHidden(bool hidden);

	void SetZoom(float zoom, bool apply);

	void SetWeight(float weight);

	void Reverse();

	float GetMinimum();

	float GetMaximum();

	float GetAverage();

	void SetAlignment(zmx alignment);

	jpu GetTransform();

	void SetTransform(jpu transform);

	bool IsClipped();

	bool Contains(hyf point);

	bool IsSelected();

	void SetSelected(bool selected);

	xzp GetStartPoint();

	xzp GetEndPoint();

	bool IsConnected();

	void SetConnected(bool connected);

	bool IsGrouped();

	void SetGrouped(bool grouped);

	void Ungroup();

	void Duplicate();

	/// <summary>
	/// Takes a name and a point together and returns a list, unlike FindByName, which returns a
	/// single item.
	/// </summary>
	List<ConversionSource> FindAt(string name, hyf point);

	dcu GetTextRange();

	void SetTextRange(dcu range);
}
