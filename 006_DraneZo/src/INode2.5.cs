/// <summary>
/// Describes a node in a tree that carries layout, styling, state and content values, and it
/// extends IDisposable, so whoever holds a node releases it with Dispose. Links run upward through
/// GetParent and GetOwner, sideways through GetPrevious and GetNext, and downward through
/// GetChildren and GetItems. Many values use the wsk type, while sizes, rotation and scale factors
/// are plain numbers. Several members have only a getter, such as GetPen, GetFont, GetEnabled and
/// GetText, so those values cannot be changed through this interface.
/// </summary>
internal interface INode2 : System.IDisposable
{
    /// <summary>
    /// Bounds use the nested ebe.ebg type, and the layout members further down use ebe.ebh from the
    /// same outer type.
    /// </summary>
    ebe.ebg GetBounds();
    void SetBounds(ebe.ebg value);
    INode2 GetParent();
    void SetParent(INode2 value);
    /// <summary>
    /// Children come back only as an enumeration with no setter, while GetItems below returns an
    /// IList that SetItems can replace as a whole.
    /// </summary>
    System.Collections.Generic.IEnumerable<INode2> GetChildren();
    /// <summary>
    /// Opacity is nullable, so a node can hold no opacity value at all, as distinct from any float.
    /// </summary>
    System.Nullable<float> GetOpacity();
    void SetOpacity(System.Nullable<float> value);
    wsk GetBrush();
    void SetBrush(wsk value);
    wsk GetPen();
    wsk GetFont();
    wsk GetShadow();
    void SetShadow(wsk value);
    wsk GetBorder();
    void SetBorder(wsk value);
    wsk GetMargin();
    void SetMargin(wsk value);
    wsk GetPadding();
    wsk GetCaption();
    wsk GetHeader();
    void SetHeader(wsk value);
    ebe.ebh GetLayout();
    void SetLayout(ebe.ebh value);
    System.Collections.Generic.IList<INode2> GetItems();
    void SetItems(System.Collections.Generic.IList<INode2> value);
    wsk GetFooter();
    void SetFooter(wsk value);
    wsk GetTooltip();
    wsk GetLabel();
    CssStyleDeclaration GetStyle();
    void SetStyle(CssStyleDeclaration value);
    CssStyleDeclaration GetTheme();
    void SetTheme(CssStyleDeclaration value);
    wsk GetCursor();
    void SetCursor(wsk value);
    int GetWidth();
    void SetWidth(int value);
    int GetHeight();
    void SetHeight(int value);
    bool GetVisible();
    void SetVisible(bool value);
    bool GetEnabled();
    bool GetFocusable();
    bool GetSelected();
    void SetSelected(bool value);
    bool GetExpanded();
    bool GetChecked();
    bool GetReadOnly();
    bool GetRequired();
    void SetRequired(bool value);
    bool GetVisited();
    void SetVisited(bool value);
    bool GetDirty();
    bool GetHidden();
    bool GetLocked();
    void SetLocked(bool value);
    bool GetActive();
    bool GetCollapsed();
    bool GetMultiline();
    void SetMultiline(bool value);
    bool GetWrapping();
    bool GetAutoSize();
    void SetAutoSize(bool value);
    wsk GetBackground();
    void SetBackground(wsk value);
    wsk GetForeground();
    void SetForeground(wsk value);
    oma GetAlignment();
    void SetAlignment(oma value);
    cxk GetAnchor();
    void SetAnchor(cxk value);
    vbe GetDock();
    void SetDock(vbe value);
    ql GetTransform();
    void SetTransform(ql value);
    wsk GetText();
    wsk GetTitle();
    void SetTitle(wsk value);
    wsk GetDescription();
    void SetDescription(wsk value);
    wsk GetValue();
    void SetValue(wsk value);
    wsk GetDefaultValue();
    wsk GetMinimum();
    void SetMinimum(wsk value);
    wsk GetMaximum();
    void SetMaximum(wsk value);
    wsk GetSpacing();
    void SetSpacing(wsk value);
    wsk GetIndent();
    void SetIndent(wsk value);
    wsk GetLineHeight();
    void SetLineHeight(wsk value);
    wsk GetTop();
    wsk GetLeft();
    wsk GetRight();
    wsk GetBottom();
    void SetBottom(wsk value);
    wsk GetOutline();
    void SetOutline(wsk value);
    wsk GetFill();
    void SetFill(wsk value);
    wsk GetStroke();
    /// <summary>
    /// Returns a pair of strings as a Tuple, and this interface offers no setter for it.
    /// </summary>
    System.Tuple<string, string> GetNamePair();
    wsk GetLink();
    void SetLink(wsk value);
    wsk GetAction();
    void SetAction(wsk value);
    xig GetAnnotation();
    void SetAnnotation(xig value);
    wsk GetIcon();
    void SetIcon(wsk value);
    mab GetData();
    void SetData(mab value);
    string GetName();
    void SetName(string value);
    wsk GetSource();
    void SetSource(wsk value);
    bool GetClipped();
    void SetClipped(bool value);
    /// <summary>
    /// Horizontal and vertical overflow each take their own OverflowMode value.
    /// </summary>
    OverflowMode GetHorizontalOverflow();
    void SetHorizontalOverflow(OverflowMode value);
    OverflowMode GetVerticalOverflow();
    void SetVerticalOverflow(OverflowMode value);
    wsk GetColumns();
    void SetColumns(wsk value);
    zhl GetContext();
    bool GetFrozen();
    void SetFrozen(bool value);
    /// <summary>
    /// Returns the copy typed as the INode2 interface, not as a concrete type.
    /// </summary>
    INode2 GetClone();
    System.Type[] GetSupportedTypes();
    /// <summary>
    /// Five Scale overloads range from no arguments to per-axis factors with keepRatio and
    /// recursive flags, and GetScaleX and GetScaleY hold the per-axis factors as separate floats.
    /// </summary>
    void Scale();
    void Scale(float factor);
    void Scale(float scaleX, float scaleY);
    void Scale(float scaleX, float scaleY, bool keepRatio);
    void Scale(float scaleX, float scaleY, bool keepRatio, bool recursive);
    /// <summary>
    /// Each side's border has its own wzj getter and setter, apart from GetBorder and SetBorder,
    /// which use wsk.
    /// </summary>
    wzj GetTopBorder();
    void SetTopBorder(wzj value);
    wzj GetLeftBorder();
    void SetLeftBorder(wzj value);
    wzj GetRightBorder();
    void SetRightBorder(wzj value);
    wzj GetBottomBorder();
    void SetBottomBorder(wzj value);
    nns GetNumbering();
    void SetNumbering(nns value);
    /// <summary>
    /// CreateInsets takes its sides in left, top, right, bottom order, and CreateUniformInsets uses
    /// one float for all four sides.
    /// </summary>
    iru CreateInsets(wsk left, wsk top, wsk right, wsk bottom);
    iru CreateUniformInsets(float value);
    iru GetContentInsets();
    iru GetBorderInsets();
    iru GetMarginInsets();
    IGraphicsContext GetGraphics();
    void SetGraphics(IGraphicsContext value);
    wsk GetMinWidth();
    void SetMinWidth(wsk value);
    wsk GetMinHeight();
    void SetMinHeight(wsk value);
    wsk GetMaxWidth();
    void SetMaxWidth(wsk value);
    wsk GetMaxHeight();
    void SetMaxHeight(wsk value);
    wsk GetBaseline();
    void SetBaseline(wsk value);
    bool GetRotated();
    void SetRotated(bool value);
    float GetRotation();
    void SetRotation(float value);
    wsk GetOrigin();
    void SetOrigin(wsk value);
    float GetScaleX();
    void SetScaleX(float value);
    float GetScaleY();
    void SetScaleY(float value);
    /// <summary>
    /// Maps each string key to a list of ints, and SetIndexMap can replace the whole map.
    /// </summary>
    System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> GetIndexMap();
    void SetIndexMap(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> value);
    INode2 GetPrevious();
    void SetPrevious(INode2 value);
    INode2 GetNext();
    void SetNext(INode2 value);
    /// <summary>
    /// The clip rectangle is nullable, so it can be absent, and GetClipped keeps a separate bool.
    /// </summary>
    System.Nullable<System.Drawing.RectangleF> GetClipRect();
    void SetClipRect(System.Nullable<System.Drawing.RectangleF> value);
    /// <summary>
    /// The offset pairs two floats in a Tuple, which is immutable, so changing the offset means
    /// passing a new Tuple to SetOffset.
    /// </summary>
    System.Tuple<float, float> GetOffset();
    void SetOffset(System.Tuple<float, float> value);
    INode2 GetOwner();
    void SetOwner(INode2 value);
}
