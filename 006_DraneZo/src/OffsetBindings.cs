/*
 * Binds an offset element and exposes a single read-only property that returns its offset node,
 * wrapped through ValueConverter with this binding's context.
 */
using System;

internal sealed class OffsetBindings : BindingBase<OffsetElement> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return StringTable.Get(-74642545);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementNamespace() {
        return StringTable.Get(-74615675);
    }
    protected override void RegisterMappings(BindingContext<OffsetElement>.PropertyBuilder builder) {
        builder.AddProperty(StringTable.Get(-74618620), ValueKind.ReadOnly, new Func<OffsetElement, BindingValue>(this.GetOffset), null);
    }

    private BindingValue GetOffset(OffsetElement element)
    {
        DomNode2 offset = element.Offset;
        // An element without an offset yields null rather than a wrapped value.
        if (offset == null)
        {
            return null;
        }
        return ValueConverter.Create(offset, this.GetContext()).ToValue();
    }
}
