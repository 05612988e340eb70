/// <summary>
/// ResolveTarget sets gncz from the default chosen in the constructor. It switches to the name
/// itself when StringMatcher matches the name, wrapped in a delimiter on both sides, against
/// knownNames. For one specific name it instead takes a value derived from the change event's gtst,
/// and this later check wins.
/// </summary>
internal sealed class ResourceLinkResolver : NamedStepBase
{
    private string knownNames = StringTable2.GetString2(2122174087);

    public ResourceLinkResolver(string name, ChangeEvent changeEvent)
    {
        gncy = name;
        gncw = changeEvent;
        gndb = true;
        gncx = StringTable2.GetString2(2122276701);
    }

    public override void ApplyContext(ChangeEvent changeEvent)
    {
    }

    public override void ResolveTarget()
    {
        gncz = gncx;
        if (StringMatcher.clmx(knownNames, StringTable2.GetString2(2122303845) + gncy + StringTable2.GetString2(2122303845), true))
        {
            gncz = gncy;
        }

        if (gncy.Equals(StringTable2.GetString2(2122290307)))
        {
            gncz = TextHelper.dwza(gncw.gtst, StringTable2.GetString2(2122288539));
        }
    }
}
