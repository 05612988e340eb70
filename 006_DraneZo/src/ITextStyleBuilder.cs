/*
 * Stateful builder that adds curves, circles, ellipses, labels, text, links and segments to an
 * element list while keeping the current font, style flags, position, size, margins, padding,
 * transform, bounds and named content sources. Text output sits between BeginText and EndText,
 * groups between BeginGroup and EndGroup with IsInGroup reporting the bracket, and state changes
 * between SaveState and RestoreState. Several settings come both as a Change method with a bool
 * apply argument and as a plain Set method. Flush, Commit and Rollback sit beside each other for
 * pending work, and Fill and Stroke act on the path flags.
 */
using System;
using System.Collections.Generic;

internal interface ITextStyleBuilder
{
    System.String GetFontName();

    void SetFontName(System.String name);

    System.String GetFamily();

    void SetFamily(System.String family);

    System.String GetFontFile();

    void SetFontFile(System.String path);

    void SetTextState(TextAlignment alignment);

    /// <summary>
    /// Shape methods take an IContentSource3 and return the new element as irw.
    /// </summary>
    irw AddCurve(float x1, float y1, float x2, float y2, float x3, float y3, IContentSource3 source);

    irw AddCircle(float radius, IContentSource3 source, bool fill);

    irw AddEllipse(float width, float height, IContentSource3 source, bool fill);

    irw AddLabel(float x, float y, System.String text, IContentSource3 source);

    /// <summary>
    /// Unlike the Add methods around it, AddText returns nothing, so no element handle comes back.
    /// </summary>
    void AddText(System.String text, IContentSource3 source);

    /// <summary>
    /// This AddLink places the link at x, y; the next overload has no position, and both take an
    /// IScriptCallback.
    /// </summary>
    irw AddLink(System.String text, float x, float y, IScriptCallback callback);

    irw AddLink(System.String text, IScriptCallback callback);

    /// <summary>
    /// A segment from a start point and a length here, or from two end points in the overload
    /// below.
    /// </summary>
    irw AddSegment(float x, float y, float length);

    irw AddSegment(float x1, float y1, float x2, float y2);

    void SetFillMode(eys.eyt mode);

    void SetPattern(hhp pattern);

    /// <summary>
    /// AddElements takes a concrete List, while Group and Combine below take an IList.
    /// </summary>
    void AddElements(System.Collections.Generic.List<irw> elements);

    irw Wrap(twz wrapper, irw element);

    irw Group(System.Collections.Generic.IList<irw> elements);

    irw Combine(System.Collections.Generic.IList<irw> elements);

    irw FindElement(System.String name);

    void Append(irw element);

    /// <summary>
    /// GetSource looks up one content source by name; GetSources returns the whole name-keyed
    /// dictionary.
    /// </summary>
    IContentSource3 GetSource(System.String name);

    System.Collections.Generic.IDictionary<System.String, IContentSource3> GetSources();

    eys GetFillColor();

    eys.eyt GetTextAlignment();

    vsa GetLineStyle();

    System.Int32 GetCount();

    void SetCount(System.Int32 count);

    System.Collections.Generic.List<irw> GetElements();

    ssx GetPosition();

    System.Int32 GetRotation();

    FontFace GetFont();

    float GetFontSize();

    System.Drawing.FontStyle GetFontStyle();

    void ApplyFont();

    /// <summary>
    /// Bold, italic, underline and strikeout each have their own get and set pair next to
    /// GetFontStyle.
    /// </summary>
    bool GetIsBold();

    void SetIsBold(bool value);

    bool GetIsItalic();

    void SetIsItalic(bool value);

    bool GetIsUnderline();

    void SetIsUnderline(bool value);

    bool GetIsStrikeout();

    void SetIsStrikeout(bool value);

    bool GetIsVisible();

    void SetIsVisible(bool value);

    bool GetIsEnabled();

    void SetIsEnabled(bool value);

    /// <summary>
    /// GetIsLocked has no matching setter in this interface.
    /// </summary>
    bool GetIsLocked();

    bool GetIsHidden();

    void SetIsHidden(bool value);

    void BeginText();

    /// <summary>
    /// EndText takes a bool named flush, apart from the separate Flush method.
    /// </summary>
    void EndText(bool flush);

    void SaveState();

    void RestoreState();

    void MoveTo(float x, float y, bool relative);

    TextAlignment GetTextState();

    eys GetStrokeColor();

    void ResetFont();

    void ResetState();

    TextAlignment GetBrush();

    void SetBrush(TextAlignment brush);

    void SetWordWrap(bool value);

    IContentSource3 GetContentSource();

    void SetContentSource(IContentSource3 source);

    /// <summary>
    /// SetLevel, like the Change methods below, takes a bool apply argument.
    /// </summary>
    void SetLevel(int level, bool apply);

    void BeginGroup();

    void EndGroup();

    bool IsInGroup();

    void AddHandler(Category category);

    void RemoveHandler(Category category);

    System.Collections.Generic.IList<irw> GetChildren();

    void ClearChildren();

    float GetWidth();

    void SetWidth(float width);

    /// <summary>
    /// Height has a getter but no setter here, unlike width, x and y; SetSize sets both dimensions.
    /// </summary>
    float GetHeight();

    float GetX();

    void SetX(float x);

    float GetY();

    void SetY(float y);

    /// <summary>
    /// Spacing values are read and stored per string name.
    /// </summary>
    float GetSpacing(System.String name);

    void SetSpacing(System.String name, float value);

    bool IsDirty();

    void SetIsDirty(bool value);

    vsa GetMargin();

    void SetMargin(vsa margin);

    vsa GetPadding();

    void SetPadding(vsa padding);

    System.Drawing.SizeF GetSize();

    void SetSize(System.Drawing.SizeF size);

    vsa GetOffset();

    bool GetAutoSize();

    void SetAutoSize(bool value);

    System.Drawing.FontStyle GetDefaultFontStyle();

    void SetDefaultFontStyle(System.Drawing.FontStyle style);

    /// <summary>
    /// ChangeFontName, ChangeFontSize and ChangeFontStyle take an apply flag; SetFontSize and
    /// SetDefaultFontStyle take none.
    /// </summary>
    void ChangeFontName(System.String name, bool apply);

    void ChangeFontSize(float size, bool apply);

    void SetFontSize(float size);

    void ChangeFontStyle(System.Drawing.FontStyle style, bool apply);

    void AppendText(System.String text);

    void NewLine();

    void SetKeepTogether(bool value);

    void RemoveElement(irw element);

    void Flush();

    void Commit();

    void Rollback();

    zmr GetTransform();

    bool GetUseTransform();

    void SetUseTransform(bool value);

    /// <summary>
    /// Rotation is set as a float here and in SetRotation but read back as an int by GetRotation.
    /// </summary>
    void ChangeRotation(float angle, bool apply);

    void SetRotation(float angle);

    void ResetTransform();

    float GetAscent();

    float GetDescent();

    float GetLineHeight();

    void ApplyLayout(jpw layout);

    yct GetBounds();

    void SetBounds(yct bounds);

    bool HasBounds();

    bool Contains(vsa point);

    bool GetIsClipped();

    void SetIsClipped(bool value);

    pxw GetStartPoint();

    pxw GetEndPoint();

    bool GetIsClosed();

    void SetIsClosed(bool value);

    bool GetIsFilled();

    void SetIsFilled(bool value);

    void Fill();

    void Stroke();

    /// <summary>
    /// FindElements matches a name and a point, while FindElement above uses the name alone.
    /// </summary>
    System.Collections.Generic.List<irw> FindElements(System.String name, vsa point);

    rcn GetStyle();

    void SetStyle(rcn style);
}
