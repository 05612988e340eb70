/// <summary>
/// Passes the fixed arguments 1, "vsd" and 16445 to TextNodeBase and adds nothing.
/// </summary>
internal sealed class AlignRecord : TextNodeBase
{
    public AlignRecord()
        : base(1, "vsd", 16445)
    {
    }
}
