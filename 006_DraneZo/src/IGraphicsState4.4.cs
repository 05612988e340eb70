/*
 * A styled layout box, held as a read-write set of CSS-like properties and placed in a tree of
 * such boxes. Parent, children, siblings and containing block are separate links, each with its
 * own setter, so they only stay consistent if every one is updated. Most properties come as a
 * getter and setter pair over IItemNode values. Computed, minimum and baseline values can only be
 * read here. The Layout overloads and the box accessors are the operations, and everything else is
 * state read or written around them.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface IGraphicsState4 : System.IDisposable
{
	tqn.tqq GetDisplay();

	void SetDisplay(tqn.tqq p0);

	/// <summary>
	/// SetParent and SetChildren are separate calls, so keeping a parent link and that parent's
	/// child list in agreement is left to callers or the implementation.
	/// </summary>
	IGraphicsState4 GetParent();

	void SetParent(IGraphicsState4 p0);

	IEnumerable<IGraphicsState4> GetAncestors();

	/// <summary>
	/// Opacity is a nullable float, so null is a possible result separate from every number and
	/// must be checked before doing arithmetic.
	/// </summary>
	float? GetOpacity();

	void SetOpacity(float? p0);

	IItemNode GetWidth();

	void SetWidth(IItemNode p0);

	/// <summary>
	/// Computed and minimum sizes have getters only, so they can be read but not assigned through
	/// this interface.
	/// </summary>
	IItemNode GetComputedWidth();

	IItemNode GetMinWidth();

	IItemNode GetHeight();

	void SetHeight(IItemNode p0);

	IItemNode GetMaxWidth();

	void SetMaxWidth(IItemNode p0);

	IItemNode GetMaxHeight();

	void SetMaxHeight(IItemNode p0);

	IItemNode GetComputedHeight();

	IItemNode GetMinHeight();

	IItemNode GetLineHeight();

	void SetLineHeight(IItemNode p0);

	tqn.tqp GetPosition();

	void SetPosition(tqn.tqp p0);

	IList<IGraphicsState4> GetChildren();

	void SetChildren(IList<IGraphicsState4> p0);

	IItemNode GetFontSize();

	void SetFontSize(IItemNode p0);

	IItemNode GetComputedFontSize();

	IItemNode GetParentFontSize();

	CssStyleDeclaration GetStyle();

	void SetStyle(CssStyleDeclaration p0);

	/// <summary>
	/// This declaration is kept apart from the one returned by GetStyle, and each is replaced by
	/// its own setter.
	/// </summary>
	CssStyleDeclaration GetInlineStyle();

	void SetInlineStyle(CssStyleDeclaration p0);

	IItemNode GetTextIndent();

	void SetTextIndent(IItemNode p0);

	int GetColumnSpan();

	void SetColumnSpan(int p0);

	int GetRowSpan();

	void SetRowSpan(int p0);

	bool IsVisible();

	void SetVisible(bool p0);

	bool IsBlock();

	bool IsInline();

	bool IsFloating();

	void SetFloating(bool p0);

	bool IsPositioned();

	bool IsAbsolute();

	bool IsFixed();

	bool IsTable();

	void SetTable(bool p0);

	bool IsTableRow();

	void SetTableRow(bool p0);

	bool IsTableCell();

	void SetTableCell(bool p0);

	bool IsListItem();

	bool IsReplaced();

	bool IsPageBreakBefore();

	void SetPageBreakBefore(bool p0);

	bool IsEmpty();

	bool IsText();

	bool IsPageBreakAfter();

	void SetPageBreakAfter(bool p0);

	bool IsRoot();

	bool IsClipped();

	void SetClipped(bool p0);

	IItemNode GetLetterSpacing();

	void SetLetterSpacing(IItemNode p0);

	IItemNode GetWordSpacing();

	void SetWordSpacing(IItemNode p0);

	mux GetTextAlign();

	void SetTextAlign(mux p0);

	mqm GetVerticalAlign();

	void SetVerticalAlign(mqm p0);

	eus GetWhiteSpace();

	void SetWhiteSpace(eus p0);

	fqq GetFloat();

	void SetFloat(fqq p0);

	aajx GetClear();

	void SetClear(aajx p0);

	IItemNode GetBaseline();

	IItemNode GetMarginTop();

	void SetMarginTop(IItemNode p0);

	IItemNode GetMarginRight();

	void SetMarginRight(IItemNode p0);

	IItemNode GetMarginBottom();

	void SetMarginBottom(IItemNode p0);

	IItemNode GetMarginLeft();

	IItemNode GetPaddingTop();

	void SetPaddingTop(IItemNode p0);

	IItemNode GetPaddingRight();

	void SetPaddingRight(IItemNode p0);

	IItemNode GetPaddingBottom();

	void SetPaddingBottom(IItemNode p0);

	IItemNode GetPaddingLeft();

	void SetPaddingLeft(IItemNode p0);

	IItemNode GetBorderTop();

	void SetBorderTop(IItemNode p0);

	IItemNode GetBorderRight();

	IItemNode GetBorderBottom();

	IItemNode GetBorderLeft();

	IItemNode GetTop();

	void SetTop(IItemNode p0);

	IItemNode GetRight();

	void SetRight(IItemNode p0);

	IItemNode GetBottom();

	void SetBottom(IItemNode p0);

	IItemNode GetLeft();

	/// <summary>
	/// Both quote strings come back together in one tuple, and this interface offers no setter for
	/// them.
	/// </summary>
	System.Tuple<string, string> GetQuotes();

	IItemNode GetX();

	void SetX(IItemNode p0);

	IItemNode GetY();

	void SetY(IItemNode p0);

	fbg GetBackground();

	void SetBackground(fbg p0);

	IItemNode GetOutlineWidth();

	void SetOutlineWidth(IItemNode p0);

	esg GetFontStyle();

	void SetFontStyle(esg p0);

	string GetFontFamily();

	void SetFontFamily(string p0);

	IItemNode GetFontWeight();

	void SetFontWeight(IItemNode p0);

	bool IsUnderline();

	void SetUnderline(bool p0);

	OverflowMode GetOverflowX();

	void SetOverflowX(OverflowMode p0);

	OverflowMode GetOverflowY();

	void SetOverflowY(OverflowMode p0);

	IItemNode GetZIndex();

	void SetZIndex(IItemNode p0);

	bjw GetCounters();

	bool IsLaidOut();

	void SetLaidOut(bool p0);

	IGraphicsState4 GetChild();

	global::System.Type[] GetSupportedTypes();

	/// <summary>
	/// The five Layout overloads take zero to two floats and zero to two flags; each longer form
	/// adds trailing parameters to the one before it.
	/// </summary>
	void Layout();

	void Layout(float p0);

	void Layout(float p0, float p1);

	void Layout(float p0, float p1, bool p2);

	void Layout(float p0, float p1, bool p2, bool p3);

	tzr GetBorderTopStyle();

	void SetBorderTopStyle(tzr p0);

	tzr GetBorderRightStyle();

	void SetBorderRightStyle(tzr p0);

	tzr GetBorderBottomStyle();

	void SetBorderBottomStyle(tzr p0);

	tzr GetBorderLeftStyle();

	void SetBorderLeftStyle(tzr p0);

	euu GetBoxSizing();

	void SetBoxSizing(euu p0);

	/// <summary>
	/// A box can be built from four IItemNode values or from a single float, alongside the three
	/// prebuilt boxes below.
	/// </summary>
	abiy CreateBox(IItemNode p0, IItemNode p1, IItemNode p2, IItemNode p3);

	abiy CreateBox(float p0);

	abiy GetContentBox();

	abiy GetPaddingBox();

	abiy GetBorderBox();

	ITransformMatrix GetTransform();

	void SetTransform(ITransformMatrix p0);

	IItemNode GetColumnWidth();

	void SetColumnWidth(IItemNode p0);

	IItemNode GetColumnGap();

	void SetColumnGap(IItemNode p0);

	IItemNode GetBorderSpacingX();

	void SetBorderSpacingX(IItemNode p0);

	IItemNode GetBorderSpacingY();

	void SetBorderSpacingY(IItemNode p0);

	IItemNode GetTextShadow();

	void SetTextShadow(IItemNode p0);

	IItemNode GetRadius();

	void SetRadius(IItemNode p0);

	IItemNode GetOffset();

	void SetOffset(IItemNode p0);

	bool IsSplittable();

	void SetSplittable(bool p0);

	float GetScale();

	void SetScale(float p0);

	IItemNode GetIndent();

	void SetIndent(IItemNode p0);

	float GetContentWidth();

	void SetContentWidth(float p0);

	float GetContentHeight();

	void SetContentHeight(float p0);

	/// <summary>
	/// Counter values map a name to a list of ints, so one counter name can hold several values at
	/// once.
	/// </summary>
	Dictionary<string, List<int>> GetCounterValues();

	void SetCounterValues(Dictionary<string, List<int>> p0);

	/// <summary>
	/// Sibling links are set one at a time, so inserting or removing a box means updating each
	/// neighbour's links separately.
	/// </summary>
	IGraphicsState4 GetPreviousSibling();

	void SetPreviousSibling(IGraphicsState4 p0);

	IGraphicsState4 GetNextSibling();

	void SetNextSibling(IGraphicsState4 p0);

	/// <summary>
	/// A null clip rectangle is a state distinct from every RectangleF, so callers should test
	/// HasValue before using it.
	/// </summary>
	RectangleF? GetClipRectangle();

	void SetClipRectangle(RectangleF? p0);

	System.Tuple<float, float> GetOrigin();

	void SetOrigin(System.Tuple<float, float> p0);

	/// <summary>
	/// The containing block is its own link, apart from the parent, so it may point at a box other
	/// than the direct parent.
	/// </summary>
	IGraphicsState4 GetContainingBlock();

	void SetContainingBlock(IGraphicsState4 p0);
}
