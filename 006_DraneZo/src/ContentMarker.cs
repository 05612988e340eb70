/// <summary>
/// Represents a marker whose text is one fixed control character, built once in the static
/// constructor; GetSeparator and ToString both return that same string, and ApplyTo only forwards
/// to the writer.
/// </summary>
internal sealed class ContentMarker : ContentMarkerBase {
    public static readonly string Separator;
    static ContentMarker() {
        char[] chars = new char[1];
        chars[0] = '\u000F';
        Separator = new string(chars);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetSeparator() {
        return Separator;
    }
    public override void ApplyTo(ContentWriter writer) {
        writer.__nc35c5da3f40a819ce8214ffb();
    }
    public override int __nc8c13654abbd54905304b386(string text) {
        return 0;
    }
    public override string ToString() {
        return Separator;
    }
}
