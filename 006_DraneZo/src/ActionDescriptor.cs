/*
 * Script object that keeps an owner function, a descriptor and a scope. When its descriptors are
 * created it publishes four configurable, writable properties: the owner, an empty string, the
 * descriptor, and a native function that runs InvokeAction.
 */
using System;

internal sealed partial class ActionDescriptor : PrototypeObject
{
    private Scope scope;
    private Descriptor descriptor;
    private OwnerFunction owner;

    internal ActionDescriptor(BindingContext context, Scope scope, OwnerFunction owner, ScriptObject model, Descriptor descriptor) : base(context, SystemTypes.Object)
    {
        this.scope = scope;
        this.descriptor = descriptor;
        this.owner = owner;
        // sourceModel is inherited; this keeps the model object passed to the constructor.
        sourceModel = model;
    }

    protected override void CreateDescriptors()
    {
        DescriptorSet descriptors = new DescriptorSet(3, false);
        // Only the owner entry also gets EnumerableSet; the other three entries are added without
        // it.
        descriptors[(PropertyKey)StringTable.Lookup(-1427970319)] = new Binding((ScriptValue)owner, ValueFlags.Configurable | ValueFlags.Writable | ValueFlags.EnumerableSet);
        descriptors[(PropertyKey)StringTable.Lookup(-1427321914)] = new Binding((ScriptValue)string.Empty, ValueFlags.Configurable | ValueFlags.Writable);
        descriptors[(PropertyKey)StringTable.Lookup(-1427170825)] = new Binding((ScriptValue)descriptor, ValueFlags.Configurable | ValueFlags.Writable);
        descriptors[(PropertyKey)StringTable.Lookup(-1427968981)] = new Binding(new NativeFunction(GetContext(), StringTable.Lookup(-1427968981), new Func<ScriptValue, ScriptValue[], ScriptValue>(InvokeAction), 0, ValueFlags.Configurable), ValueFlags.Configurable | ValueFlags.Writable);
        SetDescriptors(descriptors);
    }
}
