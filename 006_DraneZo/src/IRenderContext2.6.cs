/*
 * Combines the visual element and PDF context interfaces with what a text-bearing element offers
 * for rendering. That covers label, caption and tooltip text, an annotation target, main and
 * alternate properties and notes, state flags, title, subject and description strings, text
 * measurement, coordinate conversion, a brush, and update bracketing with BeginUpdate and
 * EndUpdate. MeasureText takes a string or an ITextBuffer, an optional start and length slice, and
 * an optional out array of its glyphs.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IRenderContext2 : IVisualElement, PdfObject, PdfContext
{
    ITextValue GetLabel();

    ITextValue GetCaption();

    ITextValue GetTooltip();

    IAnnotationTarget GetAnnotationTarget();

    IDocumentProperties2 GetProperties();

    zhc GetNotes();

    IDocumentProperties2 GetAlternateProperties();

    zhc GetAlternateNotes();

    bool IsVisible2();

    bool IsEnabled();

    bool IsHidden();

    bool IsLocked();

    void SetEnabled2(bool enabled);

    bool IsReadOnly();

    bool IsRequired();

    string GetTitle();

    string GetSubject();

    string GetDescription();

    double MeasureText(string text, double fontSize);

    double MeasureText(string text, double fontSize, out its[] glyphs);

    double MeasureText(ITextBuffer buffer, double fontSize);

    double MeasureText(ITextBuffer buffer, double fontSize, out its[] glyphs);

    /// <summary>
    /// This void overload returns width and height as separate out values rather than a single
    /// double, and also reports a truncated flag; wrap is an input.
    /// </summary>
    void MeasureText(ITextBuffer buffer, double fontSize, out double width, out double height, out its[] glyphs, out bool truncated, bool wrap);

    double MeasureText(ITextBuffer buffer, int start, int length, double fontSize);

    double MeasureText(ITextBuffer buffer, int start, int length, double fontSize, out its[] glyphs);

    double MeasureText(ITextBuffer buffer, int start, int length, double fontSize, out its[] glyphs, bool wrap);

    double MeasureChar(char character, double fontSize);

    double GetMeasure();

    string GetText(ITextBuffer buffer, bool normalize);

    string GetText(ITextBuffer buffer);

    double ConvertX(double value);

    double ConvertY(double value);

    double ConvertWidth(double value);

    double ConvertHeight(double value);

    /// <summary>
    /// Follows the Try pattern: the bool result reports whether a buffer was produced, and the
    /// buffer comes back through the out argument. The source can be an mva or a plain string.
    /// </summary>
    bool TryGetText(mva source, out ITextBuffer buffer, IFlagSource flags);

    bool TryGetText(string source, out ITextBuffer buffer, IFlagSource flags);

    IPageContext GetPageContext();

    void BeginUpdate();

    void EndUpdate();

    void Invalidate();

    bool HasText();

    bool HasFont();

    bool IsMultiline();

    bool IsRightToLeft();

    RenderMetrics GetBrush();

    void SetBrush(RenderMetrics metrics);
}
