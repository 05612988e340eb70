/// <summary>
/// Supplies a binding name and description from the string table but registers no constants,
/// properties or methods, so bound objects expose no members.
/// </summary>
internal sealed class NullPropertyBinder : BindingBase<UnboundEventData>
{
    public sealed override string BindingName()
    {
        return StringTable.GetString(-74637637);
    }

    public override string BindingDescription()
    {
        return StringTable.GetString(-74637474);
    }

    protected sealed override void BuildBindings(BindingContext<UnboundEventData>.PropertyBuilder builder)
    {
    }
}
