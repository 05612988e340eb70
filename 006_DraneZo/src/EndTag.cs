/// <summary>
/// Tag with no value: Parse ignores its text. Write makes two calls on the render context and then
/// closes the path of the object returned by __n9531c9536985e3676d8cee53.
/// </summary>
internal sealed class EndTag : ValueBase3 {
    [System.Runtime.CompilerServices.SpecialName]
    public override string TagName() {
        return StringTable5.Lookup(-844882043);
    }

    public override int Parse(string text) {
        return 0;
    }

    public override void Write(RenderContext2 context) {
        RenderContext2 target = context;
        target.__n2f3b0be5e10a01034a1d6757(1);
        context.__n98ef92d199c970cc3aef15b3();
        context.__n9531c9536985e3676d8cee53().ClosePath();
    }

    public override string ToString() {
        string text = ValueBase3.bmms + StringTable5.Lookup(-844882043);
        return text;
    }
}
