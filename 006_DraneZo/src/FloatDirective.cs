/// <summary>
/// Holds one float read from a directive's text and applies it to the render context's graphics
/// state.
/// </summary>
internal sealed class FloatDirective : ValueBase3 {
    private float value;
    public override string GetKeyword() {
        return StringTable5.Lookup(-844198662);
    }
    public float GetValue() {
        return value;
    }
    public void SetValue(float newValue) {
        value = newValue;
    }
    public override int ParseValue(string text) {
        // Drops two leading characters and one trailing character: text of length 8 yields the
        // five characters at indices 2 to 6.
        string number = text.Substring(2, text.Length - 1 - 2);
        value = float.Parse(number, ValueBase3.bmmv);
        return 0;
    }
    public override void Write(RenderContext2 context) {
        IGraphicsState2 state = context.__n9531c9536985e3676d8cee53();
        state.__n3460b8abcde42df9faaf323e(value);
    }
    public override string ToString() {
        string formatted = __n7504658cfab83d4f65d4ef0a(value, ValueBase3.bmmu);
        // Substitutes the formatted value into a looked-up template and prefixes the shared
        // marker.
        return ValueBase3.bmms + StringTable5.Lookup(-844198784).Replace(StringTable5.Lookup(-844751025), formatted);
    }
}
