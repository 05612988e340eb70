/// <summary>
/// Abstract text helper that groups character constants, concatenation, trimming, case changes,
/// escaping and simple string tests behind one overridable type, so each derived class decides
/// every one of these rules.
/// </summary>
internal abstract class ITextHelper
{
    public abstract char GetFirstChar();
    public abstract char GetLastChar();
    public abstract char GetQuoteChar();
    public abstract char GetPadChar();
    public abstract string Concat(string p0, string p1);
    /// <summary>
    /// ConcatAll joins a whole array in one call, while Concat takes exactly two strings.
    /// </summary>
    public abstract string ConcatAll(string[] p0);
    public abstract string Replace(string p0, string p1);
    public abstract string Trim(string p0);
    public abstract string TrimStart(string p0);
    public abstract string TrimEnd(string p0);
    public abstract string ToUpperText(string p0);
    public abstract string ToLowerText(string p0);
    /// <summary>
    /// Trim and split characters are returned as arrays supplied by the derived class.
    /// </summary>
    public abstract char[] GetTrimChars();
    public abstract char[] GetSplitChars();
    public abstract string Escape(string p0);
    public abstract string GetEmpty();
    public abstract string GetNewLine();
    public abstract string GetSeparator();
    public abstract bool IsBlank(string p0);
    public abstract bool IsNumeric(string p0);
}
