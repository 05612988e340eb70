/// <summary>
/// Stores a name and an action and sets fixed defaults. ApplyIfMatched copies ancq into ancr when
/// StreamCopier.bequ accepts knownNames against ancq wrapped on both sides in the same delimiter
/// lookup.
/// </summary>
internal sealed class FactoryProduct254 : ResourceBase
{
    private string knownNames = StringTable5.Lookup(-844684835);

    public FactoryProduct254(string a, ActionBase3 b)
    {
        ancq = a;
        anco = b;
        ancp = StringTable5.Lookup(-844729282);
        anct = false;
        ancv = false;
    }

    public override void OnContextChanged(ActionBase3 a)
    {
    }

    public override void ApplyIfMatched()
    {
        if (StreamCopier.bequ(knownNames, StringTable5.Lookup(-844753871) + ancq + StringTable5.Lookup(-844753871), true))
        {
            ancr = ancq;
        }
    }
}
