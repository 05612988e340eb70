/// <summary>
/// Exposes a static string from StringDecoder2; the constructor's initialization hook does nothing.
/// </summary>
internal sealed class LabelProvider6 : DynamicMemberBase {
    public LabelProvider6() {
        Initialize(this);
    }
    protected static void Initialize(LabelProvider6 provider) {
    }
    public static string GetLabel() {
        return StringDecoder2.GetString(1579407679);
    }
}
