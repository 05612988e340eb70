/*
 * Exposes ListNode objects to script through read-only properties whose getters return Identifier,
 * ListStyle and Separator wrapped by the inherited cxub. None has a setter, so the builder
 * receives null for each write delegate. MappedName gives the script type name from StringTable,
 * and no Prefix override is made.
 */
using System;

internal sealed class ListMapper : ElementBinding<ListNode>
{
    // Constructors
    public ListMapper(BindingContext context)
        : base(context)
    {
    }

    // Methods
    public override string MappedName()
    {
        return StringTable.zlf(-880883419);
    }

    protected override void RegisterProperties(AttributeRegistry<ListNode>.Builder builder)
    {
        builder.cxuh(StringTable.zlf(-881072915), MemberKind.ReadOnly, new Func<ListNode, ScriptValue2>(this.GetIdentifier), null);
        builder.cxuh(StringTable.zlf(-881072915), MemberKind.ReadOnly, new Func<ListNode, ScriptValue2>(this.GetListStyle), null);
        builder.cxuh(StringTable.zlf(-881150324), MemberKind.ReadOnly, new Func<ListNode, ScriptValue2>(this.GetSeparator), null);
    }


    private ScriptValue2 GetIdentifier(ListNode node)
    {
        return this.cxub(node.Identifier);
    }

    private ScriptValue2 GetListStyle(ListNode node)
    {
        return this.cxub(node.ListStyle);
    }

    private ScriptValue2 GetSeparator(ListNode node)
    {
        return this.cxub(node.Separator);
    }
}
