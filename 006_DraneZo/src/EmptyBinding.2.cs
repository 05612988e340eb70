/*
 * Registers a client type name and namespace for PlaceholderType but defines no members of its
 * own.
 */
using System.Runtime.CompilerServices;
using SCG = System.Collections.Generic;

#nullable enable

internal sealed class EmptyBinding : ElementBinding<PlaceholderType> {
    public EmptyBinding(BindingContext context) : base(context) {
    }
    
    [SpecialName] 
    public override string ClientTypeName() { return StringTable.Get(-880876319); }
    
    [SpecialName] 
    public override string ClientNamespace() { return StringTable.Get(-880876343); }
    
    protected override void DefineMembers(AttributeRegistry<PlaceholderType>.Builder builder) {
    }
}
