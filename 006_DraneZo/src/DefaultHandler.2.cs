/*
 * An action whose Execute reports itself complete at once, and whose begin and end hooks do
 * nothing.
 */
using System.Linq;

internal sealed class DefaultHandler : ActionBase3
{
    public override string Description()
    {
        return StringTable5.Lookup(-844700638);
    }

    public override void Execute()
    {
        Complete(this);
    }

    public override void OnBegin(ChangeArgs args)
    {
    }

    public override void OnEnd(ChangeArgs args)
    {
    }
}
