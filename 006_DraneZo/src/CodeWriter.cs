/// <summary>
/// Declares a large, stateful writer contract. It has paired begin/end and push/pop calls for
/// groups, layers, saved state, clips and masks. Getters and setters cover encoding, writer, input,
/// output, current token, nesting, level, context, graphics state and settings. Raw output goes
/// through Write, GetBytes and SetBytes, and Finish and IsCompleted mark the end of the work.
/// </summary>
internal interface CodeWriter
{
    global::ProcessorBase GetEncoder();
    bool HasFlag(global::IBufferHandle handle);
    void SetWeight(float weight, bool apply);
    void SetAlpha(float alpha, bool apply);
    /// <summary>
    /// Declared as a matched pair with EndGroup; the layer, Save/Restore, clip and mask calls below
    /// follow the same begin-and-end shape.
    /// </summary>
    void BeginGroup();
    void EndGroup();
    void BeginLayer();
    void EndLayer();
    void Save();
    void Restore();
    void PushClip();
    void PopClip();
    void PushMask();
    void PopMask();
    void Flush();
    void SetIndent(int indent);
    void SetDepth(int depth);
    void SetVisible(bool visible);
    global::aaxb GetOptions();
    /// <summary>
    /// The create flag is passed in with the request; GetOutput and GetInput below take no such
    /// flag.
    /// </summary>
    global::Label GetWriter(bool create);
    void SetWriter(global::Label writer, bool owns);
    global::System.Text.Encoding GetEncoding(bool fallback);
    void SetEncoding(global::System.Text.Encoding encoding, bool apply);
    global::Label GetOutput();
    void SetOutput(global::Label output);
    global::Label GetInput();
    void SetInput(global::Label input);
    bool IsEndOfFile();
    global::xic GetCurrentToken();
    void SetCurrentToken(global::xic token);
    void SetLine(int line);
    void SetColumn(int column);
    void Reset();
    void Discard();
    global::System.Collections.Generic.IDictionary<int, global::xic> GetTokens();
    global::System.Collections.Generic.Stack<global::xic> GetStack();
    /// <summary>
    /// State values travel as plain ints: PushState takes one, PopState returns one, and SetState
    /// takes one without a matching pop.
    /// </summary>
    void PushState(int state);
    int PopState();
    void SetState(int state);
    bool IsNested();
    void SetNested(bool nested);
    global::AffineTransform GetMode();
    void SetMode(global::AffineTransform mode);
    void SetHandler(global::ClipRegion handler);
    int GetLevel();
    void SetLevel(int level);
    global::ugk GetContext();
    void SetContext(global::ugk context);
    global::IGraphicsState2 GetGraphicsState();
    void SetGraphicsState(global::IGraphicsState2 state);
    global::IPdfFontData GetRange();
    void SetRange(global::IPdfFontData range);
    void SetCapacity(int capacity);
    /// <summary>
    /// Write takes a count but no offset, together with a separate flush flag.
    /// </summary>
    void Write(byte[] buffer, int count, bool flush);
    void SetBuffered(bool buffered);
    global::IGraphicsContext4 GetReader();
    void SetPosition(int position);
    void SetTrimming(bool trimming);
    void SetFilter(global::BorderInfo filter);
    global::nnu GetBookmark();
    void SetBookmark(global::nnu bookmark);
    global::vxw GetRenderer();
    global::IPageLayout2 GetMetrics();
    byte[] GetBytes();
    void SetBytes(byte[] bytes);
    void SetMaxDepth(int maxDepth);
    void SetCompact(bool compact);
    bool IsCompleted();
    global::kfg GetSettings();
    void SetDebug(bool debug);
    void SetFlushing(bool flushing);
    void SetLimit(int limit);
    void Finish();
}
