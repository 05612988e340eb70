/// <summary>
/// DefaultRule is a BindingResult2 whose constructor sets esxn, esxo and esxp from fixed
/// descriptors and the state's session, then calls the base setup. Evaluate only passes esxu to
/// ThrowHelper2.ThrowNotAllowed.
/// </summary>
internal sealed class DefaultRule : BindingResult2
{
    public DefaultRule(Context6 data, ContextState firstresource)
        : base(data, firstresource, null)
    {
        esxn = ValueDescriptor.IndexedDescriptor.Index0;
        esxo = new ValueDescriptor(InternedText.Empty, BindingFlags2.NonPublic | BindingFlags2.Static | BindingFlags2.DeclaredOnly);
        esxp = firstresource.GetSession();
        __nbb9a69933f7f9c4748517689();
    }

    public override ScriptValue2 Evaluate(ScriptValue2 value, ScriptValue2[] arguments)
    {
        ThrowHelper2.ThrowNotAllowed(esxu, null);
        return null;
    }
}
