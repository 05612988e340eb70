/*
 * Large rendering-state contract for text and graphics output. It pairs Begin and End calls for
 * text, marked content, groups and clips, and it pairs Save with Restore and PushState with
 * PopState by integer id. States are exposed both as an integer-keyed map and as a stack, which
 * callers receive directly. It also carries page index and count, tagging, level, style, writer,
 * drawing state, transform, resources and clip shapes. Further members cover overprint, knockout,
 * blend, antialias and compression settings, and a byte buffer with Write and Flush.
 */
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface ITextRenderer
{
    jaz GetContext();

    bool CanRender(IFileEntry2 entry);

    /// <summary>
    /// The scale setters take an apply flag alongside the value, and no matching getters appear
    /// here.
    /// </summary>
    void SetHorizontalScale(float value, bool apply);

    void SetVerticalScale(float value, bool apply);

    void BeginText();

    void EndText();

    void BeginMarkedContent();

    void EndMarkedContent();

    void BeginGroup();

    void EndGroup();

    void BeginClip();

    void EndClip();

    void Save();

    void Restore();

    void Flush();

    void SetMode(int mode);

    void SetRenderMode(int mode);

    void SetVisible(bool visible);

    IStyleSetter2 GetStyleSetter();

    ClipShape GetClip(bool create);

    void SetClip(ClipShape clip, bool replace);

    /// <summary>
    /// The getter and the setter both take a fallback flag next to the encoding.
    /// </summary>
    System.Text.Encoding GetEncoding(bool fallback);

    void SetEncoding(System.Text.Encoding encoding, bool fallback);

    ClipShape GetTextClip();

    void SetTextClip(ClipShape clip);

    ClipShape GetPageClip();

    void SetPageClip(ClipShape clip);

    bool HasClip();

    ndf GetCurrentState();

    void SetCurrentState(ndf state);

    void PushState(int id);

    void PopState(int id);

    void ResetState();

    void ClearStates();

    System.Collections.Generic.IDictionary<int, ndf> GetStateMap();

    System.Collections.Generic.Stack<ndf> GetStateStack();

    void SetPageIndex(int index);

    int GetPageIndex();

    /// <summary>
    /// Page count has only a setter, while page index can also be read.
    /// </summary>
    void SetPageCount(int count);

    bool IsTagged();

    void SetTagged(bool tagged);

    IStyleProperties GetStyle();

    void SetStyle(IStyleProperties style);

    void Apply(dbn item);

    int GetLevel();

    void SetLevel(int level);

    wzs GetWriter();

    void SetWriter(wzs writer);

    IDrawingState GetDrawingState();

    void SetDrawingState(IDrawingState state);

    dgd GetImageInfo();

    void SetImageInfo(dgd info);

    void SetFlags(int flags);

    void Write(byte[] data, int length, bool flush);

    void SetCompressed(bool compressed);

    IGraphicsContext5 GetGraphics();

    void SetFillRule(int rule);

    void SetAntialias(bool antialias);

    void ApplyFont(mej font);

    jpi GetTransform();

    void SetTransform(jpi transform);

    azd GetResources();

    IRenderState3 GetRenderState();

    byte[] GetBuffer();

    void SetBuffer(byte[] buffer);

    void SetBlendMode(int mode);

    void SetKnockout(bool knockout);

    bool IsKnockout();

    pdz GetPage();

    void SetOverprintFill(bool overprint);

    void SetOverprintStroke(bool overprint);

    void SetOverprintMode(int mode);

    void BeginFrame();
}
