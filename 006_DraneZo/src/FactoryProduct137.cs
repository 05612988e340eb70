/// <summary>
/// Evaluate sets ancr to ancp. It uses the given CSS class instead when bequ matches the fixed
/// pattern against that class wrapped on both sides in one lookup string. Apply does nothing.
/// </summary>
internal sealed class FactoryProduct137 : ResourceBase
{
    private string pattern = StringTable5.Lookup(-844674950);

    public FactoryProduct137(string cssClass, ActionBase3 styleState)
    {
        ancq = cssClass;
        anco = styleState;
        anct = true;
        ancp = StringTable5.Lookup(-844740210);
        ancv = false;
    }

    public override void Evaluate()
    {
        ancr = ancp;
        if (StreamCopier.bequ(pattern, StringTable5.Lookup(-844753871) + ancq + StringTable5.Lookup(-844753871), true))
        {
            ancr = ancq;
        }
    }

    public override void Apply(ActionBase3 styleState)
    {
    }
}
