/*
 * Exposes one read-write property of an AlignedElement to scripts, registered in DefineMembers,
 * with Wrap for reads and a string conversion for writes.
 */
using System;
using System.Runtime.CompilerServices;
using SCG = System.Collections.Generic;

#nullable enable

internal sealed class AlignmentBinding : ElementBinding<AlignedElement> {
    public AlignmentBinding(BindingContext context) : base(context) {
    }
    
    [SpecialName] 
    public override string ClientTypeName() { return StringTable.Get(-880881537); }
    
    [SpecialName] 
    public override string ClientNamespace() { return StringTable.Get(-880878109); }
    
    protected override void DefineMembers(AttributeRegistry<AlignedElement>.Builder builder) {
        builder.AddProperty(StringTable.Get(-880877989), MemberKind.ReadWrite, (System.Func<AlignedElement, ScriptValue2>)this.GetAlign, (System.Action<AlignedElement, ScriptValue2>)this.SetAlign);
    }
    
    private ScriptValue2 GetAlign(AlignedElement element) { return this.Wrap(element.Align); }
    
    /// <summary>
    /// Converts the script value to a primitive first, then through Convert.ChangeType to string; a
    /// primitive that is not IConvertible makes ChangeType throw InvalidCastException.
    /// </summary>
    private void SetAlign(AlignedElement element, ScriptValue2 value) { element.Align = (string)System.Convert.ChangeType(value.ToPrimitive(), typeof(string)); }
}
