/// <summary>
/// Holds a name and an action. On Prepare, the resolved value becomes the name if it is numeric,
/// otherwise a looked-up default string.
/// </summary>
internal sealed class DefaultNameBinder : ResourceBase
{
    public DefaultNameBinder(string name, ActionBase3 action)
    {
        ancq = name;
        anco = action;
        ancp = StringTable5.Lookup(-844736497);
    }

    public override void Apply(ActionBase3 action)
    {
    }

    public override void Prepare()
    {
        ancr = ancp;
        if (DocumentLoader2.IsNumericValue(ancq))
        {
            ancr = ancq;
        }
    }
}
