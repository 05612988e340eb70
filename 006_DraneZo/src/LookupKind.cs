/// <summary>
/// Wraps one of four fixed strings from the string table in a shared instance, so callers can pass
/// a typed kind instead of raw text. GetText yields the string, and FromText maps a string back to
/// its matching instance.
/// </summary>
internal sealed class LookupKind {
    private readonly string text;

    /// <summary>
    /// Private, so the four static fields are the only instances and FromText can hand back those
    /// same objects.
    /// </summary>
    private LookupKind(string text) {
        this.text = text;
    }

    public static global::LookupKind Primary = new global::LookupKind(global::StringTable.alfo(-1309938899));

    public static global::LookupKind Tertiary = new global::LookupKind(global::StringTable.alfo(-1310409384));

    public static global::LookupKind Secondary = new global::LookupKind(global::StringTable.alfo(-1310409402));

    public static global::LookupKind Quaternary = new global::LookupKind(global::StringTable.alfo(-1310409355));

    internal string GetText() {
        return this.text;
    }

    internal static global::LookupKind FromText(string text) {
        // Matches by exact, case-sensitive string equality against the same table keys the fields
        // use. Any other text throws an ArgumentException with that text in its message.
        if (text == global::StringTable.alfo(-1309938899))
            return global::LookupKind.Primary;
        else if (text == global::StringTable.alfo(-1310409402))
            return global::LookupKind.Secondary;
        else if (text == global::StringTable.alfo(-1310409384))
            return global::LookupKind.Tertiary;
        else if (text == global::StringTable.alfo(-1310409355))
            return global::LookupKind.Quaternary;
        else
            throw new System.ArgumentException(string.Format(global::StringTable.alfo(-1310409371), (object)text));
    }
}
