/// <summary>
/// Stores a name (ancq) and an action (anco); ChooseTarget sets ancr to the looked-up default ancp
/// and swaps in ancq when StreamCopier.bequ accepts targetList against ancq wrapped on both sides
/// in one looked-up string.
/// </summary>
internal sealed class ConditionalOpenAction : ResourceBase
{
    private string targetList = StringTable5.Lookup(-844684835);
    public ConditionalOpenAction(string name, ActionBase3 action)
    {
        ancq = name;
        anco = action;
        anct = false;
        ancp = StringTable5.Lookup(-844729282);
        ancv = false;
    }

    public override void OnActionTriggered(ActionBase3 action)
    {
    }

    public override void ChooseTarget()
    {
        // ancp is assigned first so ancr holds a value even when the check fails.
        ancr = ancp;
        if (StreamCopier.bequ(targetList, StringTable5.Lookup(-844753871) + ancq + StringTable5.Lookup(-844753871), true))
        {
            ancr = ancq;
        }
    }
}
