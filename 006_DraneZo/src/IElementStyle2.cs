/// <summary>
/// Style contract layered on the graphics, document and base node interfaces. It exposes layout
/// getters for display, float, clear, border, margin, padding, offset and inset, with boolean
/// layout tests among which SetBlock is the only setter. The Evaluate overloads take a string or an
/// ITextNode, optionally sliced by start and length, against a reference number. Some also return
/// hyo parts, and one yields two values with a relative flag under a strict switch. The style also
/// holds a settable MatrixFactory, alongside Reset, Refresh, Commit and ready, dirty, empty and
/// busy tests.
/// </summary>
internal interface IElementStyle2 : IGraphicsNode, IDocumentNode, INodeBase {
    INamedItem GetDisplay();
    INamedItem GetFloat();
    INamedItem GetClear();
    sdc GetBorder();
    IFontFace2 GetMargin();
    FontInfo GetPadding();
    IFontFace2 GetOffset();
    FontInfo GetInset();
    bool IsHidden2();
    bool IsFixed();
    bool IsFloating();
    bool IsBlock();
    void SetBlock(bool block);
    bool IsInline();
    bool IsAbsolute();
    string GetColor();
    string GetBackground();
    string GetFontName();
    double Evaluate(string value, double reference);
    double Evaluate(string value, double reference, out hyo[] parts);
    double Evaluate(ITextNode value, double reference);
    double Evaluate(ITextNode value, double reference, out hyo[] parts);
    void Evaluate(ITextNode value, double reference, out double first, out double second, out hyo[] parts, out bool isRelative, bool strict);
    double Evaluate(ITextNode value, int start, int length, double reference);
    double Evaluate(ITextNode value, int start, int length, double reference, out hyo[] parts);
    double Evaluate(ITextNode value, int start, int length, double reference, out hyo[] parts, bool strict);
    double Multiply(char unit, double value);
    double GetFontSize();
    string Format(ITextNode value, bool compact);
    string Format(ITextNode value);
    double ToRadians(double value);
    double ToDegrees(double value);
    double Round(double value);
    double Truncate(double value);
    bool TryResolve(ern key, out ITextNode value, IReadyState state);
    bool TryResolve(string key, out ITextNode value, IReadyState state);
    IPageWriter GetRules();
    void Reset();
    void Refresh();
    void Commit();
    bool IsReady();
    bool IsDirty();
    bool IsEmpty();
    bool IsBusy();
    MatrixFactory GetMatrix();
    void SetMatrix(MatrixFactory matrix);
}
