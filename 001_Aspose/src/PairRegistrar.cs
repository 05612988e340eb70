/// <summary>
/// On Finish, registers this record's Version and axch in builder.aisk.
/// </summary>
internal sealed class PairRegistrar : Record
{
    public PairRegistrar()
    {
    }

    internal override void Finish(ParseContext context, SheetTableBuilder builder)
    {
        builder.aisk.Add(Version, axch);
    }
}
