/// <summary>
/// Exposes a CssRuleItemList to script as a read-only length property and an item method. It also
/// gives the script wrapper a method table bound to CssRuleList.
/// </summary>
internal sealed class ItemListBinding : ElementBinding<CssRuleItemList>
{
    public ItemListBinding(BindingContext context)
        : base(context)
    {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string BindingName()
    {
        return StringTable.Get(-880895802);
    }
    protected override void RegisterMembers(AttributeRegistry<CssRuleItemList>.Builder builder)
    {
        builder.AddProperty(StringTable.Get(-881156714), MemberKind.ReadOnly, new System.Func<CssRuleItemList, ScriptValue2>(GetLength), (System.Action<CssRuleItemList, ScriptValue2>)null);
        builder.AddMethod(StringTable.Get(-881073031), new System.Func<CssRuleItemList, ScriptValue2[], ScriptValue2>(InvokeItem));
    }
    private ScriptValue2 GetLength(CssRuleItemList list)
    {
        return WrapValue((object)list.Length);
    }
    private ScriptValue2 InvokeItem(CssRuleItemList list, ScriptValue2[] arguments)
    {
        // Only the first argument is read. Convert.ChangeType rounds a fractional index such as
        // 1.5 to 2.
        int index = (int)System.Convert.ChangeType(arguments[0].Unwrap(), typeof(int));
        // The item is cast with as, so an entry that is not an ElementReference returns script
        // null, just as a null entry does.
        ElementReference item = (object)list[index] as ElementReference;
        if (item == null)
        {
            return null;
        }

        return ValueConverter.FromElement(item, GetContext()).ToScriptValue();
    }
    protected override void RegisterItemType(ScriptValue2 value)
    {
        // The base registration runs before the method table is set on the value.
        base.RegisterItemType(value);
        value.SetMethodTable(GetContext().GetService<MethodBinder>().CreateBinding<CssRuleItemList, CssRuleList>());
    }
}
