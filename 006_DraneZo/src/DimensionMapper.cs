/*
 * Exposes the Width, Height and Data of DimensionElement objects as three read-only script
 * properties. Data is cached per element in the dictionary from etvj, so later reads return the
 * same script object.
 */
using System;
using System.Collections.Generic;

internal sealed class DimensionMapper : ElementBinding<DimensionElement>
{
    // Constructors
    public DimensionMapper(BindingContext context)
        : base(context)
    {
    }

    // Methods
    public override string MappedName()
    {
        return StringTable.zlf(-880873762);
    }

    protected override void RegisterProperties(AttributeRegistry<DimensionElement>.Builder builder)
    {
        builder.cxuh(StringTable.zlf(-881162750), MemberKind.ReadOnly, new Func<DimensionElement, ScriptValue2>(this.GetWidth), null);
        builder.cxuh(StringTable.zlf(-881163022), MemberKind.ReadOnly, new Func<DimensionElement, ScriptValue2>(this.GetHeight), null);
        builder.cxuh(StringTable.zlf(-881161619), MemberKind.ReadOnly, new Func<DimensionElement, ScriptValue2>(this.GetData), null);
    }


    private ScriptValue2 GetWidth(DimensionElement element)
    {
        return this.cxub(element.Width);
    }

    private ScriptValue2 GetHeight(DimensionElement element)
    {
        return this.cxub(element.Height);
    }

    private ScriptValue2 GetData(DimensionElement element)
    {
        // The cache dictionary is created on the first Data read. Its key is the same table string
        // the property is registered under.
        if (element.etvj() == null)
            element.etvk(new Dictionary<string, ScriptValue2>());
        if (element.etvj().ContainsKey(StringTable.zlf(-881161619)))
            return element.etvj()[StringTable.zlf(-881161619)];
        // The cxub result is cast to NumberList and filled from element.Data through bcop before
        // it is cached. Only the first read builds it.
        ScriptValue2 data = this.cxub(element.Data);
        ((NumberList)(object)data).bcop(element.Data);
        element.etvj().Add(StringTable.zlf(-881161619), data);
        return data;

    }
}
