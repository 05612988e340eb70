/// <summary>
/// Holds a source, a name and a rendering intent as plain stored values with no checks, and reports
/// its own class as the rule type.
/// </summary>
[Scriptable]
[Tag("SVGColorProfileRule")]
internal sealed class ColorProfileRule : ColorProfileCssRule, IColorProfile {
    private string source;
    private string name;
    /// <summary>
    /// Stored as a ushort, so any value from 0 to 65535 is kept unchanged.
    /// </summary>
    private ushort renderingIntent;
    [Tag("src")]
    internal string Source {
        get {
            return source;
        }
        set {
            source = value;
        }
    }
    [Tag("name")]
    internal string Name {
        get {
            return name;
        }
        set {
            name = value;
        }
    }
    [Tag("renderingIntent")]
    internal ushort RenderingIntent {
        get {
            return renderingIntent;
        }
        set {
            renderingIntent = value;
        }
    }
    public override System.Type GetRuleType() {
        return typeof(ColorProfileRule);
    }
}
