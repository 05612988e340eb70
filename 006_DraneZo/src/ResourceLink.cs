/// <summary>
/// Link model that starts active with a fixed key. ResolveName defaults the resolved name to that
/// key. For one special name it replaces the name with an attribute read from the target's context.
/// Otherwise it adopts the name only when the name, wrapped in delimiters, appears in the
/// known-names string.
/// </summary>
internal sealed class ResourceLink : ModelBase
{
    private string knownNames = StringDecoder2.GetString(1580609366);

    public ResourceLink(string linkName, ReportElement element)
    {
        name = linkName;
        target = element;
        isActive = true;
        key = StringDecoder2.GetString(1580694442);
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void ResolveName()
    {
        resolvedName = key;

        if (name.Equals(StringDecoder2.GetString(1580722336)))
        {
            name = MarkupLoader.GetAttributeValue(target.context, StringDecoder2.GetString(1580694496));
            return;
        }

        if (UtilityHelpers.Contains(knownNames, StringDecoder2.GetString(1580709144) + name + StringDecoder2.GetString(1580709144), true))
        {
            resolvedName = name;
        }
    }
}
