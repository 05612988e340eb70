/// <summary>
/// Declares a drawing and layout context. Draw methods take sizes, a color and sometimes a font,
/// and return a ParseResult. Text, font, brush, margin, padding, size and the boolean mode flags
/// are exposed as get_ and set_ method pairs rather than properties. Sections are entered with
/// PushSection by kind and left through PopSection or CloseSection. Pending ParseResult objects can
/// be queried, flushed or cleared. Layout and column work goes through BeginLayout/EndLayout,
/// BeginColumn/EndColumn and ResetLayout/CommitLayout. Counters, clip and page state are read
/// through getters.
/// </summary>
internal interface AttributeNamespace {
    string get_FontName();
    void set_FontName(string value);
    string get_StyleName();
    void set_StyleName(string value);
    string get_Text();
    void set_Text(string value);
    void SetTextAlignment(TextAlignment4 style);
    ParseResult DrawArc(float x1, float y1, float x2, float y2, float pdfXScale, float pdfYScale, RgbaColor color);
    ParseResult DrawPath(float width, RgbaColor color, bool value);
    ParseResult DrawPolygon(float width, float height, RgbaColor color, bool value);
    ParseResult DrawFrame(float width, float height, string lazySVGSource, RgbaColor backColor);
    void SetLinkTarget(string lazySVGSource, RgbaColor backColor);
    ParseResult DrawStyledText(string content, float width, float height, IObjectFactory font);
    ParseResult DrawStyledText(string content, IObjectFactory font);
    ParseResult DrawBox(float width, float height, float depth);
    ParseResult DrawBox(float width, float height, float depth, float rx);
    void PushSection(TextMode.TextModeKind kind);
    void AddReactionHandler(ReactionHandler handler);
    void AlignObjects(System.Collections.Generic.List<ParseResult> additionalLazyEvents);
    ParseResult PlaceObject(VisualTree visualTree, ParseResult epilogueElement);
    ParseResult CloseSection(System.Collections.Generic.IList<ParseResult> pathElements);
    ParseResult CreateGroup(System.Collections.Generic.IList<ParseResult> pathElements);
    ParseResult DrawText(string textElement);
    void AddObject(ParseResult newElement);
    RgbaColor GetSettingValue(string name);
    System.Collections.Generic.IDictionary<string, RgbaColor> GetResources();
    TextMode get_CurrentSection();
    TextMode.TextModeKind get_CurrentSectionKind();
    FloatPoint2 get_CursorPosition();
    int get_ContextLevel();
    void set_ContextLevel(int value);
    System.Collections.Generic.List<ParseResult> get_PendingObjects();
    CanvasLayout get_PageState();
    int get_SectionCount();
    FontSpec get_DocumentMetrics();
    float get_FontSize();
    System.Drawing.FontStyle get_FontStyle();
    void Flush();
    bool get_IsEnabled();
    void set_IsEnabled(bool value);
    bool get_IsDrawing();
    void set_IsDrawing(bool value);
    bool get_IsAppending();
    void set_IsAppending(bool value);
    bool get_IsClipping();
    void set_IsClipping(bool value);
    bool get_IsStroking();
    void set_IsStroking(bool value);
    bool get_IsHidden();
    void set_IsHidden(bool value);
    bool get_HasFontData();
    bool get_IsVisible();
    void set_IsVisible(bool value);
    void ResetPage();
    void SetPageFlag(bool value);
    void MoveToStart();
    void MoveToEnd();
    void BeginBlock(float width, float height, bool value);
    TextAlignment4 get_LastJustification();
    TextMode PopSection();
    void BeginLayout();
    void EndLayout();
    TextAlignment4 get_Justification();
    void SetJustification(TextAlignment4 value);
    void SetFlag(bool value);
    RgbaColor get_Brush();
    void set_Brush(RgbaColor value);
    void SwitchContext(int index, bool value);
    void FlushPending();
    void ClearPending();
    bool get_HasPending();
    void AddAlignedItem(Tier tier);
    void ApplyAlignment(Tier tier);
    System.Collections.Generic.IList<ParseResult> GetItems();
    void CopyMargins();
    float get_Indent();
    void set_Indent(float value);
    float get_Width();
    float get_Height();
    void set_Height(float value);
    float get_Left();
    void set_Left(float value);
    float GetFloat(string attribute);
    void SetFloat(string attribute, float value);
    bool get_IsCollapsed();
    void set_IsCollapsed(bool value);
    FloatPoint2 get_Margin();
    void set_Margin(FloatPoint2 value);
    FloatPoint2 get_Padding();
    void set_Padding(FloatPoint2 value);
    System.Drawing.SizeF get_Size();
    void set_Size(System.Drawing.SizeF value);
    FloatPoint2 get_PageOffset();
    bool get_IsLocked();
    void set_IsLocked(bool value);
    System.Drawing.FontStyle get_FontStyleValue();
    void set_FontStyleValue(System.Drawing.FontStyle value);
    void SetBool(string attribute, bool value);
    void SetSpacing(float value, bool autoScale);
    void SetWidth(float value);
    void SetFontStyle(System.Drawing.FontStyle value, bool express);
    void SetAlignment(string attribute);
    void ApplyPen();
    void ClearBlocks(bool value);
    void AddItem(ParseResult epilogueElement);
    void ResetLayout();
    void CommitLayout();
    void WrapCurrentPage();
    LayoutGroup get_Page();
    bool get_IsBold();
    void set_IsBold(bool value);
    void SetLeading(float value, bool autoScale);
    void SetScale(float value);
    void ResetScale();
    float get_ScaleX();
    float get_ScaleY();
    float get_Rotation();
    void CopyTransform(ContentFlags value);
    NameLists get_Clip();
    void set_Clip(NameLists value);
    bool get_HasClip();
    bool IsAtLeftEdge(FloatPoint2 value);
    bool get_IsPaused();
    void set_IsPaused(bool value);
    SettingsStore2 get_Counters();
    SettingsStore2 get_LazyCounters();
    bool get_IsOpen();
    void set_IsOpen(bool value);
    bool get_IsDirty();
    void set_IsDirty(bool value);
    void BeginColumn();
    void EndColumn();
    System.Collections.Generic.List<ParseResult> RenderSubLayout(string element, FloatPoint2 location);
    ListHandler NextNumberedItem();
    void AlignRight(ListHandler value);
}
