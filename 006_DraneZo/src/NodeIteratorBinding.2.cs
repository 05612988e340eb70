/// <summary>
/// Exposes a DomNodeIterator to script as five read-only properties and three methods. Node-valued
/// results, whether from properties or from NextNode and PreviousNode, go through one path. Null
/// stays null, and anything else is converted by ValueConverter.FromElement with this binding's
/// context. The pointer flag and the whatToShow value are instead boxed with WrapValue. Detach is
/// registered as an Action, so it returns nothing to script.
/// </summary>
internal sealed class NodeIteratorBinding : ElementBinding<DomNodeIterator>
{
    public NodeIteratorBinding(BindingContext context)
        : base(context)
    {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string BindingName()
    {
        return StringTable.Get(-880873518);
    }
    protected override void RegisterMembers(AttributeRegistry<DomNodeIterator>.Builder builder)
    {
        builder.AddProperty(StringTable.Get(-880873561), MemberKind.ReadOnly, new System.Func<DomNodeIterator, ScriptValue2>(GetReferenceNode), (System.Action<DomNodeIterator, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880873589), MemberKind.ReadOnly, new System.Func<DomNodeIterator, ScriptValue2>(GetPointerBeforeReferenceNode), (System.Action<DomNodeIterator, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-881175821), MemberKind.ReadOnly, new System.Func<DomNodeIterator, ScriptValue2>(GetRoot), (System.Action<DomNodeIterator, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880875414), MemberKind.ReadOnly, new System.Func<DomNodeIterator, ScriptValue2>(GetWhatToShow), (System.Action<DomNodeIterator, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-881163169), MemberKind.ReadOnly, new System.Func<DomNodeIterator, ScriptValue2>(GetFilter), (System.Action<DomNodeIterator, ScriptValue2>)null);
        // The method delegates receive the script argument array, but none of the three reads it.
        builder.AddMethod(StringTable.Get(-880875395), new System.Func<DomNodeIterator, ScriptValue2[], ScriptValue2>(InvokeNextNode));
        builder.AddMethod(StringTable.Get(-880875446), new System.Func<DomNodeIterator, ScriptValue2[], ScriptValue2>(InvokePreviousNode));
        builder.AddMethod(StringTable.Get(-880875425), new System.Action<DomNodeIterator, ScriptValue2[]>(InvokeDetach));
    }
    private ScriptValue2 GetReferenceNode(DomNodeIterator iterator)
    {
        ElementReference value = iterator.ReferenceNode;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetPointerBeforeReferenceNode(DomNodeIterator iterator)
    {
        // PointerBeforeReferenceNode is wrapped directly rather than converted, since it is not
        // read as an ElementReference.
        return WrapValue((object)iterator.PointerBeforeReferenceNode);
    }
    private ScriptValue2 GetRoot(DomNodeIterator iterator)
    {
        ElementReference value = iterator.Root;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetWhatToShow(DomNodeIterator iterator)
    {
        return WrapValue((object)iterator.WhatToShow);
    }
    private ScriptValue2 GetFilter(DomNodeIterator iterator)
    {
        // Filter is cast with as, so a filter object that is not an ElementReference reaches
        // script as null, the same as no filter.
        ElementReference value = (object)iterator.Filter as ElementReference;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 InvokeNextNode(DomNodeIterator iterator, ScriptValue2[] arguments)
    {
        // The iterator's own NextNode result is converted only when it is not null; a null result
        // goes back to script unchanged.
        ElementReference result = iterator.NextNode();
        if (result == null)
        {
            return null;
        }

        return ValueConverter.FromElement(result, GetContext()).ToScriptValue();
    }
    private ScriptValue2 InvokePreviousNode(DomNodeIterator iterator, ScriptValue2[] arguments)
    {
        ElementReference result = iterator.PreviousNode();
        if (result == null)
        {
            return null;
        }

        return ValueConverter.FromElement(result, GetContext()).ToScriptValue();
    }
    private void InvokeDetach(DomNodeIterator iterator, ScriptValue2[] arguments)
    {
        // Detach is forwarded without any check here, so its behaviour on repeated calls is
        // whatever DomNodeIterator does.
        iterator.Detach();
    }
}
