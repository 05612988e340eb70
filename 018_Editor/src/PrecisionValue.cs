/*
 * A record kind that passes 10 to its base and carries text.
 */
using GalnoRas.Editor;

internal sealed class PrecisionValue : BaseRecordKind
{
    private string text;

    public PrecisionValue()
        : base(10)
    {
    }
}
