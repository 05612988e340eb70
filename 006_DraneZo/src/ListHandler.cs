/// <summary>
/// A BaseOffset filled from the given parse results; its Context4 override does nothing.
/// </summary>
internal sealed class ListHandler : BaseOffset {
    internal ListHandler(System.Collections.Generic.List<ParseResult> a) {
        AddRange(a);
    }

    public override void __n8434553e4cedd6c23429b2a2(Context4 a) { }
}
