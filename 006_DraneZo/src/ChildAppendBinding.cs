/*
 * Gives scripts one method on an ElementContainer that appends a child element. The method unwraps
 * its first argument with ToObject and casts it to ChildElement before calling AppendChild, and it
 * returns nothing to the script.
 */
using System;
using System.Runtime.CompilerServices;
using SCG = System.Collections.Generic;

#nullable enable

internal sealed class ChildAppendBinding : ElementBinding<ElementContainer> {
    public ChildAppendBinding(BindingContext context) : base(context) {
    }
    
    [SpecialName] 
    public override string ClientTypeName() { return StringTable.Get(-880884773); }
    
    protected override void DefineMembers(AttributeRegistry<ElementContainer>.Builder builder) {
        builder.AddMethod(StringTable.Get(-880884817), (System.Action<ElementContainer, ScriptValue2[]>)this.InvokeAppendChild);
    }
    
    private void InvokeAppendChild(ElementContainer container, ScriptValue2[] args) {
        ChildElement child = (ChildElement)args[0].ToObject();
        container.AppendChild(child);
    }
}
