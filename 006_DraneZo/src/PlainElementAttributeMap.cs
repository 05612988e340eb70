/*
 * Binds plain Element instances under a StringTable name and description while registering no
 * attributes at all.
 */
using System.Text;

internal sealed class PlainElementAttributeMap : BindingBase<Element>
{
    public override string MapName()
    {
        return StringTable.GetString(-74620528);
    }

    public override string MapDescription()
    {
        return StringTable.GetString(-74615118);
    }

    protected override void RegisterAttributes(BindingContext<Element>.PropertyBuilder builder)
    {
    }
}
