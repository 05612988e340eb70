/*
 * A disposable contract for a node in a tree of document objects. Each node has a parent, owner,
 * root, children, and previous and next siblings, plus many style, layout, state, text and
 * transform properties. Most properties come as get and set pairs, but several are read-only here.
 * Nullable types such as the float? width and RectangleF? bounds let an implementation report an
 * absent value. Five Update overloads take zero to four arguments: up to two floats, then up to
 * two flags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal interface IDocumentObject : IDisposable
{
	/// <summary>
	/// The border type is nested in ChartItemList, and so is the layout mode below.
	/// </summary>
	ChartItemList.BorderValue GetBorder();

	void SetBorder(ChartItemList.BorderValue p0);

	/// <summary>
	/// The contract does not link AddChild to the child's GetParent result, so that linkage depends
	/// on the implementation.
	/// </summary>
	IDocumentObject GetParent();

	void AddChild(IDocumentObject p0);

	/// <summary>
	/// Children come back as a lazy IEnumerable, while GetItems2 gives an IList that SetItems swaps
	/// as a whole list.
	/// </summary>
	IEnumerable<IDocumentObject> GetChildren();

	/// <summary>
	/// Width is nullable, so callers must treat a null return as no width rather than as zero.
	/// </summary>
	float? GetWidth();

	void SetWidth(float? p0);

	ComparableValue GetFill();

	void SetFill(ComparableValue p0);

	/// <summary>
	/// Font, font style, left, top, footer and background have getters only, so this contract
	/// cannot change them.
	/// </summary>
	ComparableValue GetFont();

	ComparableValue GetFontStyle();

	ComparableValue GetTextStyle();

	void SetTextStyle(ComparableValue p0);

	ComparableValue GetMargin();

	void SetMargin(ComparableValue p0);

	ComparableValue GetPadding();

	void SetPadding(ComparableValue p0);

	ComparableValue GetLeft();

	ComparableValue GetTop();

	ComparableValue GetRight();

	void SetRight(ComparableValue p0);

	ChartItemList.LayoutMode GetLayout();

	void SetLayout(ChartItemList.LayoutMode p0);

	IList<IDocumentObject> GetItems2();

	void SetItems(IList<IDocumentObject> p0);

	ComparableValue GetHeader();

	void SetHeader(ComparableValue p0);

	ComparableValue GetFooter();

	ComparableValue GetBackground();

	/// <summary>
	/// Anchor and position are CssStyleDeclaration values, unlike most style members, which are
	/// ComparableValue.
	/// </summary>
	CssStyleDeclaration GetAnchor();

	void SetAnchor(CssStyleDeclaration p0);

	CssStyleDeclaration GetPosition();

	void SetPosition(CssStyleDeclaration p0);

	ComparableValue GetRegion();

	void SetRegion(ComparableValue p0);

	int GetZIndex();

	void SetZIndex(int p0);

	int GetOrder();

	void SetOrder(int p0);

	/// <summary>
	/// IsVisible and IsHidden are separate flags, each with its own setter, and the contract does
	/// not define how they combine.
	/// </summary>
	bool IsVisible();

	void SetVisible(bool p0);

	/// <summary>
	/// Locked, selected, enabled, focused, expanded, checked, dirty, default and selectable are
	/// read-only flags in this contract.
	/// </summary>
	bool IsLocked();

	bool IsSelected();

	bool IsHidden();

	void SetHidden(bool p0);

	bool IsEnabled();

	bool IsFocused();

	bool IsExpanded();

	bool IsCollapsed();

	void SetCollapsed(bool p0);

	bool IsReadOnly();

	void SetReadOnly(bool p0);

	bool IsRequired();

	void SetRequired(bool p0);

	bool IsChecked();

	bool IsDirty();

	bool IsModified();

	void SetModified(bool p0);

	bool IsDefault();

	bool IsSelectable();

	bool IsMultiline();

	void SetMultiline(bool p0);

	bool IsItalic();

	bool IsBold();

	void SetBold(bool p0);

	ComparableValue GetContent();

	void SetContent(ComparableValue p0);

	ComparableValue GetTitle();

	void SetTitle(ComparableValue p0);

	DataBinding GetDataSource();

	void SetDataSource(DataBinding p0);

	CursorKind GetCursor();

	void SetCursor(CursorKind p0);

	ImageSource5 GetImage();

	void SetImage(ImageSource5 p0);

	CompositeKey GetIcon();

	void SetIcon(CompositeKey p0);

	TemplateSource GetTemplate();

	void SetTemplate(TemplateSource p0);

	ComparableValue GetHint();

	ComparableValue GetCaption();

	void SetCaption(ComparableValue p0);

	ComparableValue GetDescription();

	void SetDescription(ComparableValue p0);

	ComparableValue GetNote();

	void SetNote(ComparableValue p0);

	ComparableValue GetLabel();

	ComparableValue GetTooltip();

	void SetTooltip(ComparableValue p0);

	ComparableValue GetError();

	void SetError(ComparableValue p0);

	ComparableValue GetWarning();

	void SetWarning(ComparableValue p0);

	ComparableValue GetSummary();

	void SetSummary(ComparableValue p0);

	ComparableValue GetDetails();

	void SetDetails(ComparableValue p0);

	ComparableValue GetLeftPanel();

	ComparableValue GetRightPanel();

	ComparableValue GetToolbar();

	ComparableValue GetStatusBar();

	void SetStatusBar(ComparableValue p0);

	ComparableValue GetMenu();

	void SetMenu(ComparableValue p0);

	ComparableValue GetSidebar();

	void SetSidebar(ComparableValue p0);

	ComparableValue GetFilter();

	/// <summary>
	/// Localization is a pair of strings and has no setter.
	/// </summary>
	Tuple<string, string> GetLocalization();

	ComparableValue GetSort();

	void SetSort(ComparableValue p0);

	ComparableValue GetHandler();

	void SetHandler(ComparableValue p0);

	EventBinding GetEvent();

	void SetEvent(EventBinding p0);

	ComparableValue GetValue();

	void SetValue(ComparableValue p0);

	ChartSeries GetMode();

	void SetMode(ChartSeries p0);

	string GetText();

	void SetText(string p0);

	ComparableValue GetPriority();

	void SetPriority(ComparableValue p0);

	bool IsActive();

	void SetActive(bool p0);

	OverflowMode GetScroll();

	void SetScroll(OverflowMode p0);

	OverflowMode GetViewport();

	void SetViewport(OverflowMode p0);

	ComparableValue GetFrame();

	void SetFrame(ComparableValue p0);

	ElementKind10 GetContext();

	bool IsPrinted();

	void SetPrinted(bool p0);

	/// <summary>
	/// Owner, parent and root are three separate IDocumentObject getters, so they may return
	/// different objects.
	/// </summary>
	IDocumentObject GetOwner();

	Type[] GetTypes();

	/// <summary>
	/// Each Update overload adds one argument: none, one float, two floats, two floats plus a flag,
	/// then two floats plus two flags.
	/// </summary>
	void Update();

	void Update(float p0);

	void Update(float p0, float p1);

	void Update(float p0, float p1, bool p2);

	void Update(float p0, float p1, bool p2, bool p3);

	ValuePair2 GetBrush();

	void SetBrush(ValuePair2 p0);

	ValuePair2 GetStroke();

	void SetStroke(ValuePair2 p0);

	ValuePair2 GetFontFace();

	void SetFontFace(ValuePair2 p0);

	ValuePair2 GetColor();

	void SetColor(ValuePair2 p0);

	PathData2 GetPath();

	void SetPath(PathData2 p0);

	/// <summary>
	/// Transform takes four ComparableValue arguments. Like Scale, Reset, Invert and Normalize, it
	/// returns a TransformOperation2.
	/// </summary>
	TransformOperation2 Transform(ComparableValue p0, ComparableValue p1, ComparableValue p2, ComparableValue p3);

	TransformOperation2 Scale(float p0);

	TransformOperation2 Reset();

	TransformOperation2 Invert();

	TransformOperation2 Normalize();

	IMatrix GetMatrix();

	void SetMatrix(IMatrix p0);

	ComparableValue GetStartCap();

	void SetStartCap(ComparableValue p0);

	ComparableValue GetEndCap();

	void SetEndCap(ComparableValue p0);

	ComparableValue GetJoin();

	void SetJoin(ComparableValue p0);

	ComparableValue GetDash();

	void SetDash(ComparableValue p0);

	ComparableValue GetOverline();

	void SetOverline(ComparableValue p0);

	ComparableValue GetUnderline();

	void SetUnderline(ComparableValue p0);

	ComparableValue GetStrikethrough();

	void SetStrikethrough(ComparableValue p0);

	bool IsAntialiased();

	void SetAntialiased(bool p0);

	/// <summary>
	/// Line spacing, word spacing and leading are plain floats, while character spacing is a
	/// ComparableValue.
	/// </summary>
	float GetLineSpacing();

	void SetLineSpacing(float p0);

	ComparableValue GetCharacterSpacing();

	void SetCharacterSpacing(ComparableValue p0);

	float GetWordSpacing();

	void SetWordSpacing(float p0);

	float GetLeading();

	void SetLeading(float p0);

	/// <summary>
	/// Each string key maps to a list of ints, and the setter takes a whole dictionary rather than
	/// single entries.
	/// </summary>
	Dictionary<string, List<int>> GetLookup();

	void SetLookup(Dictionary<string, List<int>> p0);

	/// <summary>
	/// Previous and next are set independently, so keeping both directions consistent is left to
	/// whoever calls the setters.
	/// </summary>
	IDocumentObject GetPrevious();

	void SetPrevious(IDocumentObject p0);

	IDocumentObject GetNext();

	void SetNext(IDocumentObject p0);

	/// <summary>
	/// Bounds is a nullable RectangleF, so check HasValue before reading Value, or an
	/// InvalidOperationException follows.
	/// </summary>
	RectangleF? GetBounds();

	void SetBounds(RectangleF? p0);

	/// <summary>
	/// The offset is a Tuple of two floats. Tuple is immutable, so changing one coordinate means
	/// passing a new pair to SetOffsetValue.
	/// </summary>
	Tuple<float, float> GetOffsetValue();

	void SetOffsetValue(Tuple<float, float> p0);

	/// <summary>
	/// Root is settable, unlike parent and owner, which have getters only.
	/// </summary>
	IDocumentObject GetRoot();

	void SetRoot(IDocumentObject p0);
}
