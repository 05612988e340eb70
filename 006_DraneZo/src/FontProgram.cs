/// <summary>
/// Describes a font program that can be measured, decoded and encoded, and it also carries
/// scope-style queries through its shared IStyleContext2 and IDocumentNode bases. The MeasureString
/// overloads accept either a string or an IStringBuffer, which can be restricted to a start and
/// length, and can hand back GlyphInfo arrays through out parameters. The widest overload returns
/// width, height and a complete flag through out parameters instead of a double. SetStrict with
/// IsStrict and SetValueRef with GetValueRef are setter and getter pairs, so implementations keep
/// state between calls. TryEncode reports success as a bool and hands out the encoded buffer.
/// </summary>
internal interface FontProgram : IContentElement, IStyleContext2, IDocumentNode
{
    IStringSource GetOwner();
    IStringSource GetParent();
    IStringSource GetRoot();
    IDomElement3 GetScope2();
    IElementContext GetKeys();
    ITextPair GetPair();
    IElementContext GetContext();
    ITextPair GetArgs();
    bool IsStrict();
    bool IsAsync();
    bool IsGenerator();
    bool IsArrow();
    void SetStrict(bool strict);
    bool IsDone();
    bool IsEmbedded();
    string GetFontName();
    string GetFamilyName();
    string GetPath();
    double MeasureString(string text, double size);
    double MeasureString(string text, double size, out GlyphInfo[] glyphs);
    double MeasureString(IStringBuffer text, double size);
    double MeasureString(IStringBuffer text, double size, out GlyphInfo[] glyphs);
    void MeasureString(IStringBuffer text, double size, out double width, out double height, out GlyphInfo[] glyphs, out bool complete, bool strict);
    double MeasureString(IStringBuffer text, int start, int length, double size);
    double MeasureString(IStringBuffer text, int start, int length, double size, out GlyphInfo[] glyphs);
    double MeasureString(IStringBuffer text, int start, int length, double size, out GlyphInfo[] glyphs, bool strict);
    double EvaluateChar(char character, double size);
    double GetResult();
    string Decode(IStringBuffer text, bool strict);
    string Decode(IStringBuffer text);
    double Sin(double value);
    double Cos(double value);
    double Tan(double value);
    double Atan(double value);
    bool TryEncode(GlyphRun run, out IStringBuffer result, IFlagCheck check);
    bool TryEncode(string text, out IStringBuffer result, IFlagCheck check);
    ITextSource GetScopeChain();
    void Enter();
    void Leave();
    void Reset();
    bool IsEmpty2();
    bool IsSymbolic();
    bool IsCallable();
    bool IsVertical();
    RenderInfo GetValueRef();
    void SetValueRef(RenderInfo info);
}
