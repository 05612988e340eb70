/// <summary>
/// Describes one item on a page through a wide get-and-set surface. It covers text and font
/// settings and drawing helpers that return LayoutElement objects, and an element collection that
/// can be appended to, searched, combined, merged and removed from. Boolean states are read with Is
/// or Has, many of them with a matching setter. Geometry is read as floats, boxes and sizes. Begin
/// and End, Commit and Rollback, Undo and Redo, Open and Close, and Show and Hide come in pairs,
/// and listeners are added and removed as ItemListener objects.
/// </summary>
interface IPageItem
{

    string GetFontName();

    void SetFontName(string fontName);

    string GetAlternateText();

    void SetAlternateText(string text);

    string GetToolTip();

    void SetToolTip(string toolTip);

    void ApplyStyle(TextAlignment5 style);

    /// <summary>
    /// Takes a position, a size, two corner radii and a color, and returns the created element.
    /// </summary>
    LayoutElement CreateRectangle(float x, float y, float width, float height, float radiusX, float radiusY, ItemColor color);

    LayoutElement CreateBorder(float width, ItemColor color, bool dashed);

    /// <summary>
    /// Unlike CreateRectangle, this takes no size, and its flag is named filled.
    /// </summary>
    LayoutElement CreateCircle(float x, float y, ItemColor color, bool filled);

    LayoutElement CreateText(float x, float y, string text, ItemColor color);

    void SetFontColor(string fontName, ItemColor color);

    /// <summary>
    /// AddImage has overloads with and without an explicit width and height, and both take a
    /// converter.
    /// </summary>
    LayoutElement AddImage(string path, float width, float height, IValueConverter2 converter);

    LayoutElement AddImage(string path, IValueConverter2 converter);

    /// <summary>
    /// CreateCurve has a single-radius form and a width-and-height form.
    /// </summary>
    LayoutElement CreateCurve(float x, float y, float radius);

    LayoutElement CreateCurve(float x, float y, float width, float height);

    void SetPageLayout(PageContainer.PageLayoutKind layout);

    void AppendElement(ElementNode node);

    void AddElements(System.Collections.Generic.List<LayoutElement> elements);

    LayoutElement InsertElement(InsertPosition position, LayoutElement element);

    /// <summary>
    /// CombineElements and MergeElements both take an IList and return a single LayoutElement.
    /// </summary>
    LayoutElement CombineElements(System.Collections.Generic.IList<LayoutElement> elements);

    LayoutElement MergeElements(System.Collections.Generic.IList<LayoutElement> elements);

    LayoutElement FindElement(string name);

    void RemoveElement(LayoutElement element);

    ItemColor GetStyle(string name);

    System.Collections.Generic.IDictionary<string, ItemColor> GetStyles();

    PageContainer GetDocumentPage();

    PageContainer.PageLayoutKind GetPageLayout();

    RectangleBox GetBounds();

    int GetIndex();

    void SetIndex(int index);

    System.Collections.Generic.List<LayoutElement> GetElements();

    TransformMatrix GetTransform();

    int GetCount();

    ItemLayout GetLayout();

    float GetOpacity();

    System.Drawing.FontStyle GetFontStyle();

    void Refresh();

    bool IsVisible();

    void SetVisible(bool visible);

    bool IsLocked();

    void SetLocked(bool locked);

    bool IsEnabled();

    void SetEnabled(bool enabled);

    bool IsSelected();

    void SetSelected(bool selected);

    bool IsReadOnly();

    void SetReadOnly(bool readOnly);

    bool IsFilled();

    void SetFilled(bool filled);

    bool HasBorder();

    bool IsEmpty();

    void SetWrap(bool wrap);

    void Invalidate();

    void SetAutoSize(bool autoSize);

    void Show();

    void Hide();

    /// <summary>
    /// SetPosition, SetRotation and SetLineSpacing each carry a relative flag next to the value.
    /// </summary>
    void SetPosition(float x, float y, bool relative);

    TextAlignment5 GetDefaultStyle();

    PageContainer GetParentPage();

    void Begin();

    void End();

    TextAlignment5 GetCurrentStyle();

    void SetCurrentStyle(TextAlignment5 style);

    void SetHighlight(bool highlight);

    ItemColor GetColor();

    void SetColor(ItemColor color);

    void SetLineSpacing(int spacing, bool relative);

    void Commit();

    void Rollback();

    bool HasChanges();

    void AddListener(ItemListener listener);

    void RemoveListener(ItemListener listener);

    System.Collections.Generic.IList<LayoutElement> GetChildren();

    void Clear();

    float GetWidth();

    void SetWidth(float width);

    /// <summary>
    /// Width has both a getter and a setter, but height has only a getter.
    /// </summary>
    float GetHeight();

    float GetX();

    void SetX(float x);

    float GetY();

    void SetY(float y);

    /// <summary>
    /// Float properties are read and written by name.
    /// </summary>
    float GetFloatProperty(string name);

    void SetFloatProperty(string name, float value);

    bool IsDeleted();

    void SetDeleted(bool deleted);

    RectangleBox GetRectangle();

    void SetRectangle(RectangleBox rectangle);

    RectangleBox GetBox();

    void SetBox(RectangleBox box);

    System.Drawing.SizeF GetSize();

    void SetSize(System.Drawing.SizeF size);

    RectangleBox GetCropBox();

    bool IsPrintable();

    void SetPrintable(bool printable);

    System.Drawing.FontStyle GetTextStyle();

    void SetTextStyle(System.Drawing.FontStyle style);

    /// <summary>
    /// Takes the label text together with a visibility flag.
    /// </summary>
    void SetLabel(string label, bool visible);

    /// <summary>
    /// SetScaled takes a keepRatio flag, while SetScale takes only the scale.
    /// </summary>
    void SetScaled(float scale, bool keepRatio);

    void SetScale(float scale);

    /// <summary>
    /// Takes a FontStyle and a flag named enabled, while SetTextStyle takes only the style.
    /// </summary>
    void ToggleTextStyle(System.Drawing.FontStyle style, bool enabled);

    void SetStyleName(string styleName);

    void Save();

    void SetEditable(bool editable);

    void AddElement(LayoutElement element);

    void Undo();

    void Redo();

    void Apply();

    ItemAppearance GetAppearance();

    bool IsDirty();

    void SetDirtyFlag(bool dirty);

    /// <summary>
    /// SetRotation takes a relative flag, while SetRotationAngle takes only the angle.
    /// </summary>
    void SetRotation(float angle, bool relative);

    void SetRotationAngle(float angle);

    void Rebuild();

    /// <summary>
    /// Margins are exposed for left, right and top only.
    /// </summary>
    float GetLeftMargin();

    float GetRightMargin();

    float GetTopMargin();

    void SetBorder(BorderInfo border);

    AnnotationInfo GetAnnotation();

    void SetAnnotation(AnnotationInfo annotation);

    bool IsAnnotated();

    bool ContainsRect(RectangleBox rectangle);

    bool IsValid();

    void SetValid(bool valid);

    /// <summary>
    /// Two filters are exposed: a main one and an alternative one.
    /// </summary>
    ItemFilter GetFilter();

    ItemFilter GetAltFilter();

    bool IsExpanded();

    void SetExpanded(bool expanded);

    bool IsOpen();

    void SetOpen(bool open);

    void Close();

    void Open();

    /// <summary>
    /// Searches by name within a given area and returns a List rather than a single element.
    /// </summary>
    System.Collections.Generic.List<LayoutElement> FindElements(string name, RectangleBox area);

    ItemSettings GetSettings();

    void SetSettings(ItemSettings settings);
}
