/// <summary>
/// Node whose name and text are a single tab character; Attach makes one call on the context, and
/// IndexOf returns 0 for any text.
/// </summary>
internal sealed class TabDelimiter : DomNodeBase {
    public static readonly string Tab;
    static TabDelimiter() {
        Tab = new string(new char[1] {
            '\t'
        });
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string Name() {
        return Tab;
    }
    public override void Attach(RenderContext2 context) {
        context.__n46a70995e180247723e5d56d();
    }
    public override int IndexOf(string text) {
        return 0;
    }
    public override string ToString() {
        return Tab;
    }
}
