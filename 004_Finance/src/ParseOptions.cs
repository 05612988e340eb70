/// <summary>
/// Plain holder of a flag and three strings, disabled by default.
/// </summary>
internal sealed class ParseOptions
{
    internal bool isEnabled = false;
    internal string label;
    internal string format;
    internal string pattern;
}
