/*
 * Broad stateful drawing contract whose properties mostly come as getter/setter pairs: line width,
 * miter limit, buffers, encodings, contexts, styles, fill, settings, modes, limits, spec and raw
 * bytes. Begin/End pairs are declared for layers, groups, patterns, shadings and masks. IsDirty,
 * Commit and Rollback sit beside this state, and Finish takes no arguments. Contexts can be
 * reached in three ways: singly, by int key, or as a stack.
 */
using System.Collections.Generic;
using System.Text;

internal interface IBrushSettings
{
    uao GetOwner();
    bool Accepts(IDataValue value);
    void SetLineWidth(float width, bool flag);
    void SetMiterLimit(float limit, bool flag);
    /// <summary>
    /// Five Begin/End pairs are declared, each taking no arguments. Any nesting must therefore be
    /// tracked inside the implementation.
    /// </summary>
    void BeginLayer();
    void EndLayer();
    void BeginGroup();
    void EndGroup();
    void BeginPattern();
    void EndPattern();
    void BeginShading();
    void EndShading();
    void BeginMask();
    void EndMask();
    void Reset();
    void SetLevel(int level);
    void SetCapacity(int capacity);
    void SetVisible(bool visible);
    IStyleWriter GetStyleWriter();
    /// <summary>
    /// Buffer and encoding accessors each take a bool beside the value, so a getter and a setter
    /// are separate calls with their own flag argument.
    /// </summary>
    IGlyphRun GetBuffer(bool flag);
    void SetBuffer(IGlyphRun buffer, bool flag);
    Encoding GetEncoding(bool flag);
    void SetEncoding(Encoding encoding, bool flag);
    IGlyphRun GetOutput();
    void SetOutput(IGlyphRun output);
    IGlyphRun GetStream();
    void SetStream(IGlyphRun stream);
    bool IsDirty();
    wgv GetContext();
    void SetContext(wgv context);
    void SetIndex(int index);
    void SetOffset(int offset);
    /// <summary>
    /// Commit and Rollback take no parameters, so they can only act on state the implementation
    /// already holds.
    /// </summary>
    void Commit();
    void Rollback();
    /// <summary>
    /// The same wgv contexts are reachable through an int-keyed dictionary, a stack and the single
    /// GetContext/SetContext pair. Pop removes a caller-given count.
    /// </summary>
    IDictionary<int, wgv> GetContexts();
    Stack<wgv> GetContextStack();
    void Pop(int count);
    int GetLevelIndex();
    void SetLevelIndex(int index);
    bool IsEmpty();
    void SetEmpty(bool empty);
    IStyleProperties GetProperties();
    void SetProperties(IStyleProperties properties);
    void ApplyFilter(dfc filter);
    int GetLimit();
    void SetLimit(int limit);
    vlp GetMode();
    void SetMode(vlp mode);
    IGraphicsState3 GetFillStyle();
    void SetFillStyle(IGraphicsState3 style);
    IDrawSettings GetSettings();
    void SetSettings(IDrawSettings settings);
    void SetAlpha(int alpha);
    void WriteBytes(byte[] data, int offset, bool flag);
    void SetInverted(bool inverted);
    IShapeState GetTransform();
    void SetCount(int count);
    void SetStrict(bool strict);
    void SetFilter(fmc filter);
    chk GetSpec();
    void SetSpec(chk spec);
    lhl GetAxis();
    IStyleOptions GetLayout();
    byte[] GetBytes();
    void SetBytes(byte[] data);
    void SetScale(int scale);
    void SetEnabled(bool enabled);
    bool IsReady();
    fle GetPath();
    void SetHidden(bool hidden);
    void SetLocked(bool locked);
    void SetPriority(int priority);
    void Finish();
}
