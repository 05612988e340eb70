/// <summary>
/// Start and end take the same argument shapes, so the two calls can be matched up.
/// </summary>
internal interface IStyleApplier
{
    void ApplyStart(string p0, string p1, ITextStyleBuilder p2);

    void ApplyEnd(string p0, string p1, ITextStyleBuilder p2);
}
