/*
 * Exposes the red, green and blue components of an RgbColor as three read-only script properties.
 * Each component is an ElementReference rather than a plain number, so it is passed through
 * ValueConverter with this binding's context, and a null component comes back to the script as
 * null. None of the properties has a setter.
 */
using System;
using System.Runtime.CompilerServices;
using SCG = System.Collections.Generic;
using System.IO;

#nullable enable

internal sealed class RgbColorBinding : ElementBinding<RgbColor> {
    public RgbColorBinding(BindingContext context) : base(context) {
    }
    
    [SpecialName] 
    public override string ClientTypeName() { return StringTable.Get(-880874660); }
    
    protected override void DefineMembers(AttributeRegistry<RgbColor>.Builder builder) {
        builder.AddProperty(StringTable.Get(-881148650), MemberKind.Read, (System.Func<RgbColor, ScriptValue2>)this.GetRed, (System.Action<RgbColor, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-881091610), MemberKind.Read, (System.Func<RgbColor, ScriptValue2>)this.GetGreen, (System.Action<RgbColor, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-881148637), MemberKind.Read, (System.Func<RgbColor, ScriptValue2>)this.GetBlue, (System.Action<RgbColor, ScriptValue2>)null);
    }
    
    /// <summary>
    /// Green and blue below repeat this exact pattern; only the component read from the color
    /// differs.
    /// </summary>
    private ScriptValue2 GetRed(RgbColor color) {
        ElementReference reference = color.Red;
        return reference == null ? null : ValueConverter.Create(reference, GetContext()).ToScriptValue();
    }
    
    private ScriptValue2 GetGreen(RgbColor color) {
        ElementReference reference = color.Green;
        return reference == null ? null : ValueConverter.Create(reference, GetContext()).ToScriptValue();
    }
    
    private ScriptValue2 GetBlue(RgbColor color) {
        ElementReference reference = color.Blue;
        return reference == null ? null : ValueConverter.Create(reference, GetContext()).ToScriptValue();
    }
}
