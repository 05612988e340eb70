/// <summary>
/// Registers script-callable functions and mouse-action bindings on the resolver, and re-runs
/// Initialize whenever the resolver changes. AddScript adds a function under the given name that
/// cannot be overwritten, enumerated or deleted. AddMouseActions builds a binding node for name a
/// and attaches an input function if the Pre flag is set and an output function if the Post flag is
/// set; each function's name is a fixed prefix plus a. Every function calls back into
/// GetDefaultValue, which returns the empty value unless a subclass overrides it.
/// </summary>
internal abstract class ActionHolderBase : ResolverBase2
{
    internal override void OnResolverChanged()
    {
        Initialize();
    }

    protected void AddScript(string type)
    {
        GetResolver().AddWithFlags(type, new ScriptFunction((IRenderContext3)GetResolver(), type, (ScriptValue)GetResolver(), new TokenCallback(GetDefaultValue), this), Descriptor.ReadOnly | Descriptor.DontEnum | Descriptor.DontDelete);
    }

    protected void AddMouseActions(string a, AccessFlags b)
    {
        ValueBindingNode bindingNode = new ValueBindingNode(GetResolver(), GetResolver(), a);
        if ((b & AccessFlags.Pre) == AccessFlags.Pre)
        {
            bindingNode.SetInput(new ScriptFunction((IRenderContext3)GetResolver(), StringDecoder2.GetString(1581203701) + a, (ScriptValue)GetResolver(), new TokenCallback(GetDefaultValue), a, this));
        }

        if ((b & AccessFlags.Post) == AccessFlags.Post)
        {
            bindingNode.SetOutput(new ScriptFunction((IRenderContext3)GetResolver(), StringDecoder2.GetString(1580891126) + a, (ScriptValue)GetResolver(), new TokenCallback(GetDefaultValue), a, this));
        }

        GetResolver().AddEntry(bindingNode);
    }

    protected virtual Operand GetDefaultValue(string name, Operand target, Operand[] arguments)
    {
        return GetEmptyValue();
    }
}
