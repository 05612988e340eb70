/// <summary>
/// A wide contract for a styled text or drawing element. AddRectangle, AddLine, AddSegment,
/// AddText, AddSymbol and AddSpacer create Tokens from float geometry, mostly with an fen style.
/// Tokens can then be inserted, combined, joined, found, searched, removed, or set as a list
/// through SetItems. Named fen styles come back as a dictionary alongside a default style. Paired
/// getters and setters cover flags such as visible, locked, enabled, hidden, read-only, embedded
/// and rotated, as well as position, size, alignment, paints and theme. Calls such as Open, Close,
/// Begin, End, Reflow, Measure and Commit complete the contract.
/// </summary>
internal interface ITextStyle
{
    string GetName();
    void SetName(string name);
    string GetLabel();
    void SetLabel(string label);
    string GetTitle();
    void SetTitle(string title);
    void SetBorder(TextAlignment border);
    Token AddRectangle(float x, float y, float width, float height, float radiusX, float radiusY, fen style);
    Token AddLine(float length, fen style, bool vertical);
    Token AddSegment(float start, float end, fen style, bool vertical);
    Token AddText(float x, float y, string text, fen style);
    void AddImage(string path, fen style);
    Token AddSymbol(string name, float x, float y, tsy symbol);
    Token AddSymbol(string name, tsy symbol);
    Token AddSpacer(float width, float height, float depth);
    Token AddSpacer(float x, float y, float width, float height);
    void SetColorMode(aaud.aaue mode);
    void SetStroke(ait stroke);
    void SetItems(System.Collections.Generic.List<Token> items);
    Token Insert(fue position, Token token);
    Token Combine(System.Collections.Generic.IList<Token> tokens);
    Token Join(System.Collections.Generic.IList<Token> tokens);
    Token Find(string name);
    void Remove(Token token);
    fen GetStyle(string name);
    System.Collections.Generic.IDictionary<string, fen> GetStyles();
    aaud GetColor();
    aaud.aaue GetColorMode();
    hyf GetPaint();
    int GetIndex();
    void SetIndex(int index);
    System.Collections.Generic.List<Token> GetItems();
    vsu GetLayout();
    int GetCount();
    cjr GetEncoding();
    float GetFontSize();
    System.Drawing.FontStyle GetFontStyle();
    void Reset();
    bool IsVisible();
    void SetVisible(bool visible);
    bool IsLocked();
    void SetLocked(bool locked);
    bool IsEnabled();
    void SetEnabled(bool enabled);
    bool IsSelected();
    void SetSelected(bool selected);
    bool IsHidden();
    void SetHidden(bool hidden);
    bool IsReadOnly();
    void SetReadOnly(bool readOnly);
    bool IsPrinted();
    bool IsEmbedded();
    void SetEmbedded(bool embedded);
    void Clear();
    void SetAutoSize(bool autoSize);
    void Update();
    void Refresh();
    void SetPosition(float x, float y, bool relative);
    TextAlignment GetBorder();
    aaud GetBackColor();
    void Open();
    void Close();
    TextAlignment GetOutline();
    void SetOutline(TextAlignment outline);
    void SetWrap(bool wrap);
    fen GetDefaultStyle();
    void SetDefaultStyle(fen style);
    void SetItemState(int index, bool state);
    void Begin();
    void End();
    bool IsOpen();
    void AddHandler(cag handler);
    void RemoveHandler(cag handler);
    System.Collections.Generic.IList<Token> GetChildren();
    void Rewind();
    float GetX();
    void SetX(float x);
    float GetY();
    float GetWidth();
    void SetWidth(float width);
    float GetHeight();
    void SetHeight(float height);
    float GetMetric(string name);
    void SetMetric(string name, float value);
    bool IsRotated();
    void SetRotated(bool rotated);
    hyf GetForeground();
    void SetForeground(hyf paint);
    hyf GetBackground();
    void SetBackground(hyf paint);
    System.Drawing.SizeF GetBounds();
    void SetBounds(System.Drawing.SizeF size);
    hyf GetShadowColor();
    bool HasShadow();
    void SetHasShadow(bool hasShadow);
    System.Drawing.FontStyle GetTextStyle();
    void SetTextStyle(System.Drawing.FontStyle style);
    void SetFlag(string name, bool value);
    void SetScale(float scale, bool uniform);
    void SetSpacing(float spacing);
    void SetTextStyleFlag(System.Drawing.FontStyle style, bool enabled);
    void SetFontName(string fontName);
    void Apply();
    void SetUnderline(bool underline);
    void AddItem(Token token);
    void Normalize();
    void Validate();
    void Commit();
    eny GetLayer();
    bool IsLocal();
    void SetLocal(bool local);
    void SetOffset(float offset, bool relative);
    void SetAngle(float angle);
    void Reflow();
    float GetMinimum();
    float GetMaximum();
    float GetDefault();
    void SetAnchor(kef anchor);
    dwn GetAlignment();
    void SetAlignment(dwn alignment);
    bool IsWrapped();
    bool Contains(hyf paint);
    bool IsEmpty();
    void SetEmpty(bool empty);
    wjb GetLeftMargin();
    wjb GetRightMargin();
    bool IsHorizontal();
    void SetHorizontal(bool horizontal);
    bool IsVertical();
    void SetVertical(bool vertical);
    void Invalidate();
    void Measure();
    System.Collections.Generic.List<Token> Search(string text, hyf paint);
    thc GetTheme();
    void SetTheme(thc theme);
}
