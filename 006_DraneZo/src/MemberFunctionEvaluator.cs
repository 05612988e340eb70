/*
 * Answers script calls and property reads on a LayoutResult target. Create maps several names,
 * including alias pairs, onto a few LayoutResult queries. Two measurements take an
 * IDrawableSurface operand and are computed only when bjdf is true, one value needs no operand,
 * and bjdf itself is returned as a bool. A group of names, including the single letters h, w, x
 * and y, always yields the empty value, and anything else throws ScriptException.
 * RegisterFunctions removes thirteen names from the inherited table and sets one with flag value
 * 1.
 */
using System;
using System.Collections.Generic;
using System.Text;

#pragma warning disable CS1591

internal sealed class MemberFunctionEvaluator : RegistryComponent
{
    private static readonly Type componentType;

    [System.Runtime.CompilerServices.SpecialName]
    public override Type ComponentType()
    {
        return componentType;
    }

    static MemberFunctionEvaluator()
    {
        componentType = typeof(LayoutResult);
    }

    public override void RegisterFunctions()
    {
        this.Remove(StringDecoder2.GetString(1579561667));
        this.Remove(StringDecoder2.GetString(1579561681));
        this.Remove(StringDecoder2.GetString(1579561698));
        this.Remove(StringDecoder2.GetString(1580719636));
        this.Remove(StringDecoder2.GetString(1580719449));
        this.Remove(StringDecoder2.GetString(1579561612));
        this.Remove(StringDecoder2.GetString(1579561630));
        this.Remove(StringDecoder2.GetString(1579561646));
        this.Remove(StringDecoder2.GetString(1579561663));
        this.Remove(StringDecoder2.GetString(1579564364));
        this.Remove(StringDecoder2.GetString(1580719115));
        this.Remove(StringDecoder2.GetString(1580719855));
        this.Remove(StringDecoder2.GetString(1580719866));
        this.Set(StringDecoder2.GetString(1580920197), (AccessFlags)1);
    }

    protected override Operand Create(string name, Operand target, Operand[] operands)
    {
        LayoutResult layout = (LayoutResult)target.GetValue();
        if (name != null)
        {
            if (name == StringDecoder2.GetString(1579561667) || name == StringDecoder2.GetString(1580719449))
            {
                // When bjdf is false, operands[0] is never read, so the call returns empty even if
                // no operand was passed.
                if (!layout.bjdf()) return this.GetEmptyValue();
                return this.ResolveDouble(layout.bjdk((IDrawableSurface)operands[0].GetValueObject()));
            }
            if (name == StringDecoder2.GetString(1579561630) || name == StringDecoder2.GetString(1579561681))
            {
                // This pair takes no operand and does not check bjdf.
                return this.ResolveDouble(layout.bjcz());
            }
            if (name == StringDecoder2.GetString(1579561698) || name == StringDecoder2.GetString(1579561646))
            {
                if (!layout.bjdf()) return this.GetEmptyValue();
                return this.ResolveDouble(layout.bjdl((IDrawableSurface)operands[0].GetValueObject()));
            }
            if (name == StringDecoder2.GetString(1579564373))
            {
                return this.ResolveBool(layout.bjdf());
            }
            if (name == StringDecoder2.GetString(1579561612)
                || name == StringDecoder2.GetString(1579561663)
                || name == StringDecoder2.GetString(1579564364)
                || name == "h"
                || name == "w"
                || name == "x"
                || name == "y")
            {
                // These names are accepted but never produce a value.
                return this.GetEmptyValue();
            }
        }
        // Reached for a null name as well as for any unmatched one.
        throw new ScriptException(StringDecoder2.GetString(1579561816));
    }

}
