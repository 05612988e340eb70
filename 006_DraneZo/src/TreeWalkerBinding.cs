/// <summary>
/// Exposes a DomTreeWalker to script as a read-write current node, three read-only properties and
/// seven navigation methods. Every node-valued read, whether a property or a navigation result,
/// follows one rule. Null goes back as script null, and anything else is converted by
/// ValueConverter.FromElement with this binding's context. The current node is the only value
/// script can assign; its setter unwraps the script value and casts it to DomNode.
/// </summary>
internal sealed class TreeWalkerBinding : ElementBinding<DomTreeWalker>
{
    public TreeWalkerBinding(BindingContext context)
        : base(context)
    {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string BindingName()
    {
        return StringTable.Get(-880895708);
    }
    protected override void RegisterMembers(AttributeRegistry<DomTreeWalker>.Builder builder)
    {
        builder.AddProperty(StringTable.Get(-880895689), MemberKind.ReadWrite, new System.Func<DomTreeWalker, ScriptValue2>(GetCurrentNode), new System.Action<DomTreeWalker, ScriptValue2>(SetCurrentNode));
        // The keys used here for GetRoot, GetWhatToShow, GetFilter, InvokePreviousNode and
        // InvokeNextNode match the ones NodeIteratorBinding uses for its members of the same
        // names. Both bindings therefore present those members under identical names.
        builder.AddProperty(StringTable.Get(-881175821), MemberKind.ReadOnly, new System.Func<DomTreeWalker, ScriptValue2>(GetRoot), (System.Action<DomTreeWalker, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880875414), MemberKind.ReadOnly, new System.Func<DomTreeWalker, ScriptValue2>(GetWhatToShow), (System.Action<DomTreeWalker, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-881163169), MemberKind.ReadOnly, new System.Func<DomTreeWalker, ScriptValue2>(GetFilter), (System.Action<DomTreeWalker, ScriptValue2>)null);
        // The seven navigation methods are registered as Func delegates, so each returns a value
        // to script. None of them reads the argument array it receives.
        builder.AddMethod(StringTable.Get(-880875251), new System.Func<DomTreeWalker, ScriptValue2[], ScriptValue2>(InvokeParentNode));
        builder.AddMethod(StringTable.Get(-880875021), new System.Func<DomTreeWalker, ScriptValue2[], ScriptValue2>(InvokeFirstChild));
        builder.AddMethod(StringTable.Get(-880875070), new System.Func<DomTreeWalker, ScriptValue2[], ScriptValue2>(InvokeLastChild));
        builder.AddMethod(StringTable.Get(-880875054), new System.Func<DomTreeWalker, ScriptValue2[], ScriptValue2>(InvokePreviousSibling));
        builder.AddMethod(StringTable.Get(-880875080), new System.Func<DomTreeWalker, ScriptValue2[], ScriptValue2>(InvokeNextSibling));
        builder.AddMethod(StringTable.Get(-880875446), new System.Func<DomTreeWalker, ScriptValue2[], ScriptValue2>(InvokePreviousNode));
        builder.AddMethod(StringTable.Get(-880875395), new System.Func<DomTreeWalker, ScriptValue2[], ScriptValue2>(InvokeNextNode));
    }
    private ScriptValue2 GetCurrentNode(DomTreeWalker walker)
    {
        // CurrentNode is read as an ElementReference on the way out but written as a DomNode on
        // the way in.
        ElementReference value = walker.CurrentNode;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private void SetCurrentNode(DomTreeWalker walker, ScriptValue2 value)
    {
        // The cast throws InvalidCastException when the unwrapped value is not a DomNode. A null
        // unwrap passes through and is assigned as null.
        walker.CurrentNode = (DomNode)value.Unwrap();
    }
    private ScriptValue2 GetRoot(DomTreeWalker walker)
    {
        ElementReference value = walker.Root;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetWhatToShow(DomTreeWalker walker)
    {
        // WhatToShow is boxed with WrapValue as it stands, not converted.
        return WrapValue((object)walker.WhatToShow);
    }
    private ScriptValue2 GetFilter(DomTreeWalker walker)
    {
        // A filter that is not an ElementReference comes back as null, exactly as a missing filter
        // would.
        ElementReference value = (object)walker.Filter as ElementReference;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 InvokeParentNode(DomTreeWalker walker, ScriptValue2[] arguments)
    {
        // ParentNode, like the other navigation calls, is invoked on the walker itself, and its
        // result is converted only when it is non-null.
        ElementReference result = walker.ParentNode();
        if (result == null)
        {
            return null;
        }

        return ValueConverter.FromElement(result, GetContext()).ToScriptValue();
    }
    private ScriptValue2 InvokeFirstChild(DomTreeWalker walker, ScriptValue2[] arguments)
    {
        ElementReference result = walker.FirstChild();
        if (result == null)
        {
            return null;
        }

        return ValueConverter.FromElement(result, GetContext()).ToScriptValue();
    }
    private ScriptValue2 InvokeLastChild(DomTreeWalker walker, ScriptValue2[] arguments)
    {
        ElementReference result = walker.LastChild();
        if (result == null)
        {
            return null;
        }

        return ValueConverter.FromElement(result, GetContext()).ToScriptValue();
    }
    private ScriptValue2 InvokePreviousSibling(DomTreeWalker walker, ScriptValue2[] arguments)
    {
        ElementReference result = walker.PreviousSibling();
        if (result == null)
        {
            return null;
        }

        return ValueConverter.FromElement(result, GetContext()).ToScriptValue();
    }
    private ScriptValue2 InvokeNextSibling(DomTreeWalker walker, ScriptValue2[] arguments)
    {
        ElementReference result = walker.NextSibling();
        if (result == null)
        {
            return null;
        }

        return ValueConverter.FromElement(result, GetContext()).ToScriptValue();
    }
    private ScriptValue2 InvokePreviousNode(DomTreeWalker walker, ScriptValue2[] arguments)
    {
        ElementReference result = walker.PreviousNode();
        if (result == null)
        {
            return null;
        }

        return ValueConverter.FromElement(result, GetContext()).ToScriptValue();
    }
    private ScriptValue2 InvokeNextNode(DomTreeWalker walker, ScriptValue2[] arguments)
    {
        ElementReference result = walker.NextNode();
        if (result == null)
        {
            return null;
        }

        // The seven navigation wrappers are identical apart from the walker method they call. A
        // change to the conversion rule belongs in all of them.
        return ValueConverter.FromElement(result, GetContext()).ToScriptValue();
    }
}
