/// <summary>
/// Abstract contract with no behaviour of its own. Subclasses supply separator, quote, escape and
/// wildcard characters, whitespace and punctuation sets, prefix, suffix and default text. They also
/// implement string operations for joining, replacing, trimming, unquoting, escaping, normalizing,
/// reversing, and blank or numeric checks.
/// </summary>
internal abstract class TextSyntax {
    public abstract char Separator();
    public abstract char Quote();
    public abstract char Escape();
    public abstract char Wildcard();
    public abstract string Join(string p0, string p1);
    public abstract string JoinAll(string[] p0);
    public abstract string Replace(string p0, string p1);
    public abstract string Trim(string p0);
    public abstract string Unquote(string p0);
    public abstract string Escape(string p0);
    public abstract string Unescape(string p0);
    public abstract string Normalize(string p0);
    public abstract char[] Whitespace();
    public abstract char[] Punctuation();
    public abstract string Reverse(string p0);
    public abstract string Prefix();
    public abstract string Suffix();
    public abstract string DefaultText();
    public abstract bool IsBlank(string p0);
    public abstract bool IsNumeric(string p0);
}
