/*
 * Exposes a CollectionElement to script as a read-only length plus an item method that looks up
 * one entry by index. Items come back as converted element references, or as null.
 */
using System;

internal sealed class IndexedCollectionMap : ElementBinding<CollectionElement>
{
    public IndexedCollectionMap(BindingContext context)
        : base(context)
    {

    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string PrimaryName()
    {
        return StringTable.zlf(-881249947);
    }

    protected override void RegisterMembers(AttributeRegistry<CollectionElement>.Builder builder)
    {
        builder.cxuh(StringTable.zlf(-881156714), MemberKind.ReadOnly, new System.Func<CollectionElement, ScriptValue2>(this.GetLength), null);
        builder.cxug(StringTable.zlf(-881073031), new System.Func<CollectionElement, ScriptValue2[], ScriptValue2>(this.GetItem));
    }

    private ScriptValue2 GetLength(CollectionElement element)
    {
        return base.cxub(element.Length);
    }

    private ScriptValue2 GetItem(CollectionElement element, ScriptValue2[] arguments)
    {
        // Only the first argument is read. An empty argument array throws
        // IndexOutOfRangeException, and 2.7 becomes index 3 because Convert rounds.
        int index = (int)System.Convert.ChangeType(arguments[0].zoz(), typeof(int));
        ElementReference reference = element[index] as ElementReference;
        // An entry that is null or is not an ElementReference yields null instead of an exception.
        if (reference == null)
        {
            return null;
        }
        return ValueConverter.dygb(reference, base.ckio()).dyfz();
    }

    protected override void BindContext(ScriptValue2 scriptValue)
    {
        // The base binding runs first. Then ddqf receives the result of bwfy<CollectionElement,
        // CssRule>() on the context's MethodBinder.
        base.BindContext(scriptValue);
        scriptValue.ddqf(base.ckio().bbne<MethodBinder>().bwfy<CollectionElement, CssRule>());
    }
}
