/// <summary>
/// Resource whose ResolveName sets ancr to its own name when that name, wrapped on both sides in a
/// looked-up string, is found in supportedNames, and to the default ancp otherwise; Attach does
/// nothing.
/// </summary>
internal sealed class ResolvedNameItem : ResourceBase
{
    private string supportedNames = StringTable5.Lookup(-844885500);

    public ResolvedNameItem(string name, ActionBase3 action)
    {
        ancq = name;
        anco = action;
        anct = false;
        ancp = StringTable5.Lookup(-844740210);
        ancv = false;
    }

    public override void Attach(ActionBase3 action)
    {
    }

    public override void ResolveName()
    {
        ancr = ancp;
        if (StreamCopier.bequ(supportedNames, StringTable5.Lookup(-844753871) + ancq + StringTable5.Lookup(-844753871), true))
        {
            ancr = ancq;
        }
    }
}
