/// <summary>
/// Casts the result to Size3, which throws for other types, and passes its width and height to
/// ayxg.cvyw before the base handling.
/// </summary>
internal sealed class CoordinateApplier : sfn
{
    public override void __n5b830ae4569c5727e238a5c3(
            CommandResult result)
    {
        __n403e4acc69f8940dddeccc9c(result);
        base.__n5b830ae4569c5727e238a5c3(result);
    }

    public override void __n403e4acc69f8940dddeccc9c(
            CommandResult result)
    {
        Size3 size = (Size3)result;
        ayxg.cvyw(size.GetWidth(), size.GetHeight());
    }
}
