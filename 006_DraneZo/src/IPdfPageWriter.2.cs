/*
 * Broad contract for writing one PDF page, gathering drawing, element management, text styling,
 * layout and state flags in a single interface. The shape, text and image Add methods return a
 * DrawElement, which Insert, FindItem, RemoveItem and GetItems then work with. Fonts travel as
 * FontSpec2 values, which can also be looked up by name through GetResource and GetResources,
 * while geometry uses float coordinates. Many boolean states come as Is or Get and Set pairs.
 * Calls such as Commit, Rollback, Save, Flush and Close take no arguments.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface IPdfPageWriter
{
    /// <summary>
    /// Font name, family and style are plain strings here, separate from the FontStyle values
    /// returned by GetFontStyleFlags and GetTextStyle.
    /// </summary>
    string GetFontName();
    void SetFontName(string value);
    string GetFontFamily();
    void SetFontFamily(string value);
    string GetFontStyle();
    void SetFontStyle(string value);
    void SetBorder(Border border);
    DrawElement AddCurve(float x1, float y1, float x2, float y2, float x3, float y3, FontSpec2 font);
    /// <summary>
    /// Takes a single length and an orientation flag instead of two end points.
    /// </summary>
    DrawElement AddLine(float length, FontSpec2 font, bool horizontal);
    DrawElement AddRectangle(float width, float height, FontSpec2 font, bool filled);
    DrawElement AddText(float x, float y, string text, FontSpec2 font);
    void AddLabel(string text, FontSpec2 font);
    /// <summary>
    /// Sized overload; the overload below takes only the name and image source.
    /// </summary>
    DrawElement AddImage(string name, float width, float height, ImageSource source);
    DrawElement AddImage(string name, ImageSource source);
    /// <summary>
    /// Circle form with one radius; the next overload takes separate horizontal and vertical radii
    /// for an ellipse.
    /// </summary>
    DrawElement AddEllipse(float x, float y, float radius);
    DrawElement AddEllipse(float x, float y, float radiusX, float radiusY);
    void ApplyFormat(PageRef.PageFormat format);
    void ApplyLayout(LayoutSpec2 layout);
    void AddRange(List<DrawElement> elements);
    DrawElement Insert(Position position, DrawElement element);
    /// <summary>
    /// Append and Prepend both take a list of elements yet return one DrawElement.
    /// </summary>
    DrawElement Append(IList<DrawElement> elements);
    DrawElement Prepend(IList<DrawElement> elements);
    DrawElement FindItem(string name);
    void RemoveItem(DrawElement element);
    FontSpec2 GetResource(string name);
    IDictionary<string, FontSpec2> GetResources();
    PageRef GetPage();
    PageRef.PageFormat GetFormat();
    PaintStyle GetGraphicState();
    int GetCount();
    void SetCount(int value);
    List<DrawElement> GetItems();
    TextState2 GetTextState();
    int GetIndex();
    ColorValue GetColor();
    float GetScale();
    /// <summary>
    /// System.Drawing.FontStyle is a flags enum, so the result can combine Bold, Italic, Underline
    /// and Strikeout bits.
    /// </summary>
    FontStyle GetFontStyleFlags();
    void Flush();
    bool IsVisible();
    void SetVisible(bool value);
    bool IsEnabled();
    void SetEnabled(bool value);
    bool IsActive();
    void SetActive(bool value);
    bool IsSelected();
    void SetSelected(bool value);
    bool IsDirty();
    void SetDirty(bool value);
    bool IsHidden();
    void SetHidden(bool value);
    bool IsPrinted();
    bool IsRotated();
    void SetRotated(bool value);
    void Reset();
    void SetEditable(bool value);
    void Rebuild();
    void Refresh();
    void MoveTo(float x, float y, bool relative);
    Border GetBorder();
    PageRef GetParentPage();
    void Commit();
    void Rollback();
    Border GetBackground();
    void SetBackground(Border background);
    void SetTransparent(bool value);
    FontSpec2 GetFont();
    void SetFont(FontSpec2 font);
    /// <summary>
    /// SetPadding, SetOpacity and SetSpacing each pair a value with a bool apply argument.
    /// </summary>
    void SetPadding(int value, bool apply);
    void Clear();
    void Close();
    bool IsOpen();
    void AddAnnotation(AnnotationInfo annotation);
    void RemoveAnnotation(AnnotationInfo annotation);
    IList<DrawElement> GetChildren();
    void Invalidate();
    float GetX();
    void SetX(float value);
    float GetY();
    float GetWidth();
    void SetWidth(float value);
    float GetHeight();
    void SetHeight(float value);
    float GetMeasure(string name);
    void SetMeasure(string name, float value);
    bool IsBold();
    void SetBold(bool value);
    PaintStyle GetPen();
    void SetPen(PaintStyle pen);
    PaintStyle GetBrush();
    void SetBrush(PaintStyle brush);
    /// <summary>
    /// SizeF pairs float width and height, matching the separate GetWidth and GetHeight accessors.
    /// </summary>
    SizeF GetSize();
    void SetSize(SizeF size);
    PaintStyle GetStroke();
    bool IsItalic();
    void SetItalic(bool value);
    FontStyle GetTextStyle();
    void SetTextStyle(FontStyle style);
    void SetText(string text, bool append);
    void SetOpacity(float value, bool apply);
    void SetRotation(float angle);
    /// <summary>
    /// Sets or clears one FontStyle flag at a time, unlike SetTextStyle, which takes a whole
    /// FontStyle value.
    /// </summary>
    void SetStyleFlag(FontStyle style, bool enabled);
    void SetTitle(string title);
    void Save();
    void SetVerified(bool value);
    void AddItem(DrawElement element);
    void Compact();
    void Sort();
    void Normalize();
    FormFieldSet GetFormFields();
    bool IsSigned();
    void SetSigned(bool value);
    void SetSpacing(float value, bool apply);
    void SetLeading(float value);
    void Flatten();
    float GetAscent();
    float GetDescent();
    float GetLineHeight();
    void SetEncoding(EncodingInfo encoding);
    FilterSet GetFilter();
    void SetFilter(FilterSet filter);
    bool IsCompressed();
    bool CanRender(PaintStyle style);
    bool IsPrintable();
    void SetPrintable(bool value);
    LinkCollection GetLinks();
    LinkCollection GetActions();
    bool IsEncrypted();
    void SetEncrypted(bool value);
    bool IsCollapsed();
    void SetCollapsed(bool value);
    void Expand();
    void Collapse();
    /// <summary>
    /// Filters by both name and PaintStyle and returns a list, while FindItem returns a single
    /// match by name.
    /// </summary>
    List<DrawElement> FindItems(string name, PaintStyle style);
    MetadataBag GetMetadata();
    void SetMetadata(MetadataBag metadata);
}
