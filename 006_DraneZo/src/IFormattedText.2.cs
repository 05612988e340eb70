/*
 * Declares a broad contract for a formatted text object. It covers font, text and link properties,
 * and builder calls that add shapes or text lines and return the added part as a faz. Lists of
 * parts can be inserted, joined, united, searched and removed. It also gives access to brushes,
 * matrix, clip, mask and shading, and to many boolean style and state flags exposed as getter and
 * setter pairs.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface IFormattedText
{
	string GetFontName();

	void SetFontName(string value);

	string GetText();

	void SetText(string value);

	string GetHref();

	void SetHref(string value);

	void SetTextJustification(TextJustification value);

	/// <summary>
	/// Each shape or text builder returns the added part as a faz; this one takes position, size,
	/// rotation and font size together with a text state.
	/// </summary>
	faz AddBezier(float x, float y, float width, float height, float rotation, float fontSize, cyl textState);

	faz AddArc(float fontSize, cyl textState, bool hypenationCharWidth);

	faz AddEllipse(float scalePercent, float fontSize, cyl textState, bool hypenationCharWidth);

	/// <summary>
	/// Takes horizontal scale and character spacing before the line text, whereas AppendLine below
	/// takes only the line and a text state and returns nothing.
	/// </summary>
	faz AddTextLine(float hscale, float charSpacing, string line, cyl textState);

	void AppendLine(string internalLine, cyl textState);

	/// <summary>
	/// Both text-placing calls take a pattern compiler for positioning; AddTextStyled omits the
	/// rotation and font size that AddTextAt takes.
	/// </summary>
	faz AddTextAt(string textToBewWritten, float rotation, float fontSize, IPatternCompiler positionWrapper);

	faz AddTextStyled(string textToBewWritten, IPatternCompiler positionWrapper);

	faz AddLine(float x, float y, float height);

	faz AddRectangle(float x, float y, float width, float height);

	/// <summary>
	/// SetMatrix takes the nested bdm.bdn type; GetMatrix returns bdm itself, and only
	/// GetMatrixData returns the nested type.
	/// </summary>
	void SetMatrix(bdm.bdn value);

	void SetClip(sha value);

	void AddRange(System.Collections.Generic.List<faz> value);

	/// <summary>
	/// Insert takes a style and the current part and returns a faz; Join and Union each take a list
	/// of parts and return a single faz.
	/// </summary>
	faz Insert(lqk style, faz currentPart);

	faz Join(System.Collections.Generic.IList<faz> parts);

	faz Union(System.Collections.Generic.IList<faz> parts);

	faz Find(string text);

	void Remove(faz value);

	/// <summary>
	/// Brushes are looked up by name; GetBrushes exposes the whole name-to-brush dictionary.
	/// </summary>
	cyl GetBrush(string name);

	System.Collections.Generic.IDictionary<string, cyl> GetBrushes();

	bdm GetMatrix();

	bdm.bdn GetMatrixData();

	ubm GetColor();

	int GetCount();

	void SetCount(int value);

	System.Collections.Generic.List<faz> GetItems();

	fgo GetLayout();

	int GetIndex();

	pyh GetTextInfo();

	float GetWidth();

	FontStyle GetFontStyle();

	void Reset();

	bool IsVisible();

	void SetVisible(bool value);

	bool IsItalic();

	void SetItalic(bool value);

	bool IsUnderline();

	void SetUnderline(bool value);

	bool IsStrikeout();

	void SetStrikeout(bool value);

	bool IsOutline();

	void SetOutline(bool value);

	bool IsShadow();

	void SetShadow(bool value);

	bool IsEmbossed();

	bool IsEnabled();

	void SetEnabled(bool value);

	void Show();

	void SetSelected(bool value);

	void Select();

	void Deselect();

	void Move(float xmm, float ymm, bool flag);

	/// <summary>
	/// GetBackground and GetFill return TextJustification, the same type that SetTextJustification
	/// and SetFill accept.
	/// </summary>
	TextJustification GetBackground();

	bdm GetTransform();

	void Commit();

	void Rollback();

	TextJustification GetFill();

	void SetFill(TextJustification value);

	void SetBold(bool value);

	cyl GetCurrentBrush();

	void SetCurrentBrush(cyl value);

	void SetLineStyle(int leftIndent, bool start);

	/// <summary>
	/// BeginGroup and EndGroup form a pair, and IsGrouped reports the grouping flag.
	/// </summary>
	void BeginGroup();

	void EndGroup();

	bool IsGrouped();

	void AddEffect(eom sp);

	void RemoveEffect(eom sp);

	System.Collections.Generic.IList<faz> GetContents();

	void Clear();

	float GetSpacing();

	void SetSpacing(float value);

	float GetLeading();

	float GetKerning();

	void SetKerning(float value);

	float GetSize();

	void SetSize(float value);

	/// <summary>
	/// Metrics keyed by string sit alongside the dedicated spacing, leading, kerning and size
	/// accessors.
	/// </summary>
	float GetMetric(string key);

	void SetMetric(string key, float value);

	bool IsLocked();

	void SetLocked(bool value);

	ubm GetAlignment();

	void SetAlignment(ubm value);

	ubm GetJustify();

	void SetJustify(ubm value);

	System.Drawing.SizeF GetBounds();

	void SetBounds(System.Drawing.SizeF value);

	ubm GetDefaultColor();

	bool IsRotated();

	void SetRotated(bool value);

	FontStyle GetStyle();

	void SetStyle(FontStyle value);

	/// <summary>
	/// SetFontFace, SetLeading and SetStyleFlag each pair a value with an isActive flag, while
	/// SetScale takes only the value.
	/// </summary>
	void SetFontFace(string fontName, bool isActive);

	void SetLeading(float fontSize, bool isActive);

	void SetScale(float value);

	void SetStyleFlag(FontStyle fontStyle, bool isActive);

	void SetLanguage(string fontName);

	void Invalidate();

	void SetAntialias(bool value);

	void Append(faz value);

	void Refresh();

	void Optimize();

	void Normalize();

	gur GetFrame();

	bool IsHidden();

	void SetHidden(bool value);

	void SetOpacity(float xmm, bool isUp);

	void SetOffset(float xmm);

	void Scale();

	float GetX();

	float GetY();

	float GetZ();

	void SetPaint(qk settings);

	sku GetShading();

	void SetShading(sku value);

	bool HasShading();

	bool Contains(ubm p);

	bool IsEmpty();

	void SetEmpty(bool value);

	ipx GetClipPath();

	ipx GetMask();

	bool IsMasked();

	void SetMasked(bool value);

	bool IsClipped();

	void SetClipped(bool value);

	void Close();

	void Release();

	/// <summary>
	/// FindAll takes text and a ubm and returns a list, whereas Find takes text alone and returns
	/// one faz.
	/// </summary>
	System.Collections.Generic.List<faz> FindAll(string text, ubm color);

	/// <summary>
	/// GetState and SetState read and replace the object's zjo state value.
	/// </summary>
	zjo GetState();

	void SetState(zjo value);
}
