/*
 * Binds ValueNode objects into script with one read-only property returning PrimitiveType and
 * seven methods. The methods set or read float and string values, or fetch the references from
 * axar, axas and acns. Getters that yield an ElementReference wrap it through ValueConverter.dygb
 * with the ckio context and return null when there is none. Scalar results go through the
 * inherited cxub.
 */
using System;

internal sealed class ComputedStyleMapper : ElementBinding<ValueNode>
{
    // Constructors
    public ComputedStyleMapper(BindingContext context)
        : base(context)
    {
    }

    // Methods
    public override string MappedName()
    {
        return StringTable.zlf(-881250218);
    }

    public override string Prefix()
    {
        return StringTable.zlf(-881250242);
    }

    protected override void RegisterProperties(AttributeRegistry<ValueNode>.Builder builder)
    {
        builder.cxuh(StringTable.zlf(-881250289), MemberKind.ReadOnly, new Func<ValueNode, ScriptValue2>(this.GetPrimitiveType), null);
        builder.cxug(StringTable.zlf(-881250285), new Action<ValueNode, ScriptValue2[]>(this.SetFloatValue));
        builder.cxug(StringTable.zlf(-881250073), new Func<ValueNode, ScriptValue2[], ScriptValue2>(this.GetFloatValue));
        builder.cxug(StringTable.zlf(-881250101), new Action<ValueNode, ScriptValue2[]>(this.SetStringValue));
        builder.cxug(StringTable.zlf(-881250082), new Func<ValueNode, ScriptValue2[], ScriptValue2>(this.GetStringValue));
        builder.cxug(StringTable.zlf(-881250139), new Func<ValueNode, ScriptValue2[], ScriptValue2>(this.GetRectValue));
        // This entry is an inline lambda with the same body as GetCounterValue. It returns null
        // when axas gives null.
        builder.cxug(StringTable.zlf(-881250165), new Func<ValueNode, ScriptValue2[], ScriptValue2>((ValueNode node, ScriptValue2[] args) => {
            ElementReference counterValue = node.axas();
            if (counterValue == null)
                return null;
            return ValueConverter.dygb(counterValue, this.ckio()).dyfz();
        }));
        builder.cxug(StringTable.zlf(-881250148), new Func<ValueNode, ScriptValue2[], ScriptValue2>((ValueNode node, ScriptValue2[] args) => {
            ElementReference attrValue = node.acns();
            if (attrValue == null)
                return null;
            return ValueConverter.dygb(attrValue, this.ckio()).dyfz();
        }));
    }

    private ScriptValue2 GetPrimitiveType(ValueNode node)
    {
        return this.cxub(node.PrimitiveType);
    }

    private void SetFloatValue(ValueNode node, ScriptValue2[] args)
    {
        // args[0] is the unit code converted to ushort and args[1] the value converted to float.
        // Fewer than two arguments throws IndexOutOfRangeException. A unit number outside 0..65535
        // makes ChangeType throw OverflowException.
        ushort unitType = (ushort)Convert.ChangeType(args[0].zoz(), typeof(ushort));
        float value = (float)Convert.ChangeType(args[1].zoz(), typeof(float));
        node.axal(unitType, value);
    }

    private ScriptValue2 GetFloatValue(ValueNode node, ScriptValue2[] args)
    {
        ushort unitType = (ushort)Convert.ChangeType(args[0].zoz(), typeof(ushort));
        float value = node.axam(unitType);
        return this.cxub(value);
    }

    private void SetStringValue(ValueNode node, ScriptValue2[] args)
    {
        ushort stringType = (ushort)Convert.ChangeType(args[0].zoz(), typeof(ushort));
        // Unlike the type code, the string argument is cast directly. A non-string script value
        // therefore throws InvalidCastException instead of being converted.
        string value = (string)args[1].zoz();
        node.axap(stringType, value);
    }

    private ScriptValue2 GetStringValue(ValueNode node, ScriptValue2[] args)
    {
        // Returns axaq's string whatever arguments the script passes.
        string value = node.axaq();
        return this.cxub(value);
    }

    private ScriptValue2 GetRectValue(ValueNode node, ScriptValue2[] args)
    {
        // Null from axar maps to a script null. Otherwise ValueConverter wraps the reference for
        // the ckio context, and dyfz yields the script value.
        ElementReference rectValue = node.axar();
        if (rectValue == null)
            return null;
        return ValueConverter.dygb(rectValue, this.ckio()).dyfz();
    }

    private ScriptValue2 GetCounterValue(ValueNode node, ScriptValue2[] args)
    {
        ElementReference counterValue = node.axas();
        if (counterValue == null)
            return null;
        return ValueConverter.dygb(counterValue, this.ckio()).dyfz();
    }

    private ScriptValue2 GetAttrValue(ValueNode node, ScriptValue2[] args)
    {
        ElementReference attrValue = node.acns();
        if (attrValue == null)
            return null;
        return ValueConverter.dygb(attrValue, this.ckio()).dyfz();
    }
}
