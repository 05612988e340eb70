/// <summary>
/// Wraps one FlagSet fixed at construction; the parameterless constructor uses default(FlagSet),
/// and GetValue returns it unchanged.
/// </summary>
internal sealed class ExportOptions
{
    private readonly FlagSet flags;

    public ExportOptions()
        : this( default( FlagSet ) )
    {
    }

    public ExportOptions(FlagSet flags)
    {
        this.flags = flags;
    }

    public FlagSet GetValue()
    {
        return this.flags;
    }

}
