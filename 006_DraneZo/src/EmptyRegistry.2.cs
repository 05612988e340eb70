/// <summary>
/// Binds EmptyItem objects to the script layer but registers no members of its own. It supplies
/// only the item type and the shared parent type.
/// </summary>
internal sealed class EmptyRegistry : BindingBase
{
    private static readonly System.Type itemType;

    static EmptyRegistry()
    {
        itemType = typeof(EmptyItem);
    }

    public override void RegisterMembers()
    {
    }

    public override System.Type ItemType
    {
        get
        {
            return itemType;
        }
    }

    protected override System.Type ParentType
    {
        get
        {
            return ScriptObjectBinder.SharedType;
        }
    }
}
