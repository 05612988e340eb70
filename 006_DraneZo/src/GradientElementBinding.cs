/*
 * Exposes a GradientElement to scripts as four numeric constants and four read-only properties.
 * The constants are created with CreateNumber and registered before the properties. Each property
 * reads an ElementReference from the gradient and hands it to ValueConverter with the binding's
 * context, returning null when the reference is null. No property has a setter, so scripts cannot
 * assign any of them through this binding.
 */
using System;
using System.Runtime.CompilerServices;
using SCG = System.Collections.Generic;
using System.IO;

#nullable enable

internal sealed class GradientElementBinding : ElementBinding<GradientElement> {
    public GradientElementBinding(BindingContext context) : base(context) {
    }
    
    [SpecialName] 
    public override string ClientTypeName() { return StringTable.Get(-880872061); }
    
    [SpecialName] 
    public override string ClientNamespace() { return StringTable.Get(-880875790); }
    
    protected override void DefineMembers(AttributeRegistry<GradientElement>.Builder builder) {
        // The four constants are registered with the values 0, 1, 2 and 3 in that order, each
        // under its own looked-up name.
        builder.AddConstant(StringTable.Get(-880871830), this.CreateNumber(0.0));
        builder.AddConstant(StringTable.Get(-880871861), this.CreateNumber(1.0));
        builder.AddConstant(StringTable.Get(-880871852), this.CreateNumber(2.0));
        builder.AddConstant(StringTable.Get(-880871883), this.CreateNumber(3.0));
        builder.AddProperty(StringTable.Get(-880871917), MemberKind.Read, (System.Func<GradientElement, ScriptValue2>)this.GetGradientUnits, (System.Action<GradientElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880871705), MemberKind.Read, (System.Func<GradientElement, ScriptValue2>)this.GetGradientTransform, (System.Action<GradientElement, ScriptValue2>)null);
        // The spread method getter is inline but applies the same null check and conversion as the
        // named getters below.
        builder.AddProperty(StringTable.Get(-880871729), MemberKind.Read, (System.Func<GradientElement, ScriptValue2>)((GradientElement gradient) => { ElementReference reference = gradient.SpreadMethod; return reference == null ? null : ValueConverter.Create(reference, GetContext()).ToScriptValue(); }), (System.Action<GradientElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-881073038), MemberKind.Read, (System.Func<GradientElement, ScriptValue2>)this.GetHref, (System.Action<GradientElement, ScriptValue2>)null);
    }
    
    private ScriptValue2 GetGradientUnits(GradientElement gradient) {
        ElementReference reference = gradient.GradientUnits;
        return reference == null ? null : ValueConverter.Create(reference, GetContext()).ToScriptValue();
    }
    
    private ScriptValue2 GetGradientTransform(GradientElement gradient) {
        ElementReference reference = gradient.GradientTransform;
        return reference == null ? null : ValueConverter.Create(reference, GetContext()).ToScriptValue();
    }
    
    private ScriptValue2 GetHref(GradientElement gradient) {
        ElementReference reference = gradient.Href;
        return reference == null ? null : ValueConverter.Create(reference, GetContext()).ToScriptValue();
    }
}
