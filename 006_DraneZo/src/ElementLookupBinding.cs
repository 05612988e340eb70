/*
 * Registers three lookup methods on a vzz target, each taking positional arguments from a
 * BindingValue array. The arguments are unwrapped with abcg(), cast, and passed to cdlx, aavu or
 * bauq. A null result becomes null; anything else is wrapped through ValueConverter.cill with
 * bybm() and cilj().
 */
using System;
using System.Runtime.CompilerServices;
using DraneZo;

internal sealed class ElementLookupBinding : BindingBase<vzz>
{
    public override string AttributeName() => StringTable.xmn(-74624226);

    protected override void BindProperties(BindingContext<vzz>.PropertyBuilder builder)
    {
        builder.fazg(StringTable.xmn(-74624250), new Func<vzz, BindingValue[], BindingValue>(LookupByQualifiedName));
        builder.fazg(StringTable.xmn(-74624209), new Func<vzz, BindingValue[], BindingValue>(LookupByKind));
        builder.fazg(StringTable.xmn(-74624176), new Func<vzz, BindingValue[], BindingValue>(LookupByName));
    }

    private BindingValue LookupByQualifiedName(vzz target, BindingValue[] args)
    {
        // The array must hold at least three values, each a string or null. A shorter array throws
        // IndexOutOfRangeException, and any other type throws InvalidCastException.
        var namespaceURI = (string)args[0].abcg();
        var element = (string)args[1].abcg();
        var attributeName = (string)args[2].abcg();
        var value = target.cdlx(namespaceURI, element, attributeName);
        if (value == null)
        {
            return null;
        }
        return ValueConverter.cill(value, bybm()).cilj();
    }

    private BindingValue LookupByKind(vzz target, BindingValue[] args)
    {
        var namespaceURI = (string)args[0].abcg();
        var element = (string)args[1].abcg();
        // Only the third argument differs from the method above: it is cast to knl instead of
        // string.
        var value = (knl)args[2].abcg();
        var result = target.aavu(namespaceURI, element, value);
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue LookupByName(vzz target, BindingValue[] args)
    {
        var name = (string)args[0].abcg();
        var result = target.bauq(name);
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }
}
