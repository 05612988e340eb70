/*
 * An action whose name is read from the string table. Accepting it registers the action itself,
 * and entering or leaving a change does nothing.
 */
using Aspose.Rendering.Pdf;

internal sealed class DefaultItem : ActionBase3
{
    public override string GetName()
    {
        return
        StringTable5.Lookup(-844725402)
            ;
    }

    public override void Accept()
    {
        Register(this);
    }

    public override void Enter(ChangeArgs args)
    {
    }

    public override void Leave(ChangeArgs args)
    {
    }
}
