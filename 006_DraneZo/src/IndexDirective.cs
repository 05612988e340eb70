/// <summary>
/// Holds one integer index parsed from directive text, starting at -1, and passes it to the render
/// context only when it is in range.
/// </summary>
internal sealed class IndexDirective : ValueBase3 {
    private int index = -1;
    public IndexDirective() {
    }
    public override string GetKeyword() {
        return StringTable5.Lookup(-844201827);
    }
    public int GetIndex() {
        return index;
    }
    public void SetIndex(int value) {
        index = value;
    }
    public override int ParseValue(string text) {
        // The same trimming as FloatDirective: two leading characters and one trailing character
        // are dropped before int.Parse.
        index = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return 0;
    }
    public override void Write(RenderContext2 context) {
        // The unset value -1 and anything above 32767 are skipped, so Write does nothing until a
        // valid index is parsed or set.
        if (index >= 0 && index <= 32767) {
            context.__nb0810a83f722ec5d0abba2b4(index);
        }
    }
    public override string ToString() {
        return ValueBase3.bmms + StringTable5.Lookup(-844201821).Replace(StringTable5.Lookup(-844751025), index.ToString());
    }
}
