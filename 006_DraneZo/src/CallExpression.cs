/// <summary>
/// Wraps a paired node as a callable script function: the constructor gives it the realm's function
/// prototype and resolves an ArgumentBinder, and Invoke runs the binder and then converts its raw
/// result according to flags on the node's definition.
/// </summary>
internal class CallExpression : BindingResult2 {
    private readonly IPairedNode node;
    private readonly ArgumentBinder binder;

    public CallExpression(Context6 a, IPairedNode b, ItemNode c, byte d) : base(a, a.GetRealm(), new InternedText(StringDecoder2.GetString(1580461394))) {

        node = b;
        SetPrototype(a.GetRealm().GetIntrinsics().GetFunctionType().GetPrototype());
        binder = ArgumentBinder.ResolveFunction(d, c);
    }

    public override ScriptValue2 Invoke(ScriptValue2 a, ScriptValue2[] b) {

        // An undefined receiver becomes the global object only when bit 0x80 is set in the first
        // node's flags.
        if (a == ScriptValue2.Undefined && (node.GetFirst().GetFlags() & 0x80) == 0x80) {
            a = GetContext().GetRealm().GetGlobalObject();
        }

        var c = binder.Invoke(a, node, b);
        var d = node.GetSecond().GetDefinition();

        // The binder has already run by this point, so a missing definition discards its result;
        // the call itself is not skipped.
        if (d == null) {
            return ScriptValue2.Undefined;
        }

        if ((d.GetFlags() & 2) == 2) {

            var e = c as ObservableModel;

            if (e != null) {

                return (ScriptValue2)e.GetDescriptor().ConvertTo(DateTimeFactory.Default.FromObject(GetContext()), c);
            }
        }

        // Flag 16 forces the result through an int cast before it is wrapped.
        if ((d.GetFlags() & 16) == 16) {
            return ScriptValue2.FromObject(GetContext(), (int)c);
        }

        return ScriptValue2.FromObject(GetContext(), c);
    }

    public override bool Equals(ScriptValue2 a) {

        if ((object)this == (object)a) {
            return true;
        }

        var b = a as CallExpression;

        if (b == null) {
            return false;
        }

        return node.Equals(b.node);
    }
}
