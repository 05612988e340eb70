/// <summary>
/// Resolves the resource value to the resource's own name when that name, wrapped on both sides by
/// the same looked-up delimiter, appears in the looked-up name list; otherwise the default applies.
/// Instances start disabled and clean, and ApplyContext does nothing.
/// </summary>
internal sealed class NameFilterRule : ResourceBase
{
    private string filterNames = StringTable5.Lookup(-844699936);

    public NameFilterRule(string name, ActionBase3 action)
    {
        resourceName = name;
        context = action;
        isEnabled = false;
        defaultValue = StringTable5.Lookup(-844747028);
        isDirty = false;
    }

    public override void ResolveValue()
    {
        value = defaultValue;
        // Use the name itself when it is listed
        if (StreamCopier.ContainsText(this.filterNames, StringTable5.Lookup(-844753871) + resourceName + StringTable5.Lookup(-844753871), true))
            value = resourceName;
    }

    public override void ApplyContext(ActionBase3 action)
    {
    }
}
