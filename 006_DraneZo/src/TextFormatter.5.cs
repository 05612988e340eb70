/// <summary>
/// An abstract formatter for a single text with zdt options, or for a pair of targets with a
/// combine flag.
/// </summary>
internal abstract class TextFormatter
{
    public abstract string FormatText(string text, zdt options);

    public abstract string FormatPair(IMatchTarget first, IMatchTarget second, bool combine);
}
