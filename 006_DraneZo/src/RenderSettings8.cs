/// <summary>
/// Bundles a CommandKind with two int-keyed float maps; the two-argument constructor adopts the
/// caller's values dictionary by reference, while extraValues starts empty in both constructors.
/// </summary>
internal sealed class RenderSettings8 {
    internal CommandKind kind = CommandKind.Default;
    internal System.Collections.Generic.Dictionary<int, float> values = new System.Collections.Generic.Dictionary<int, float>();
    internal System.Collections.Generic.Dictionary<int, float> extraValues = new System.Collections.Generic.Dictionary<int, float>();
    public RenderSettings8(CommandKind kind, System.Collections.Generic.Dictionary<int, float> values) {
        this.kind = kind;
        this.values = values;
    }
    public RenderSettings8() {
    }
}
