/// <summary>
/// Draw calls against an untyped target object, each taking a style argument. They cover positioned
/// values, text, labels, option and formatted entries, name/value pairs, flags, names and tags,
/// while Flush takes only the target.
/// </summary>
internal interface IGraphicsWriter : wmc {
    void DrawAt(object target, int x, int y, int value, jab style);
    void Draw(object target, jab style);
    void DrawText(object target, string text, int x, int y, jab style);
    void DrawLabel(object target, string text, int value, jab style);
    void DrawOptions(object target, string text, int value, bool first, bool second, jab style);
    void DrawFormatted(object target, string text, string format, int value, bool first, bool second, jab style);
    void DrawPair(object target, string name, string value, jab style);
    void DrawFlag(object target, string name, bool value, jab style);
    void DrawNamed(object target, string name, jab style);
    void DrawTagged(object target, string tag, string value, jab style);
    void Flush(object target);
}
