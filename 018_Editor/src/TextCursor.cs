/// <summary>
/// Cursor over a non-null, non-empty string that accepts only indexes from 0 to Length minus 1, so
/// "abc" allows 0 to 2 and rejects 3. Both start and position begin at that index; start is
/// readonly and position is not. The one-argument constructor starts at 0.
/// </summary>
internal sealed class TextCursor : IDisplayable {
    private readonly string text;
    private readonly int start;
    private int position;
    internal TextCursor(string text, int index) {
        if (string.IsNullOrEmpty(text)) {
            throw new System.ArgumentException(StringTable.Lookup(2080263470), StringTable.Lookup(2080263514));
        }
        if (index < 0) {
            throw new System.ArgumentOutOfRangeException(StringTable.Lookup(2080263521), index, StringTable.Lookup(2080263532));
        }
        if (index >= text.Length) {
            throw new System.ArgumentOutOfRangeException(StringTable.Lookup(2080263589), index, StringTable.Lookup(2080263600));
        }
        this.text = text;
        start = position = index;
    }
    internal TextCursor(string text) : this(text, 0) {
    }
}
