/*
 * Describes ObjectDescriptor values to the script engine. Three fixed attributes are registered up
 * front. When a node holding a descriptor is loaded, each key in its dehp dictionary is added as a
 * read-write attribute. Property reads check one special name first, then two name prefixes: one
 * returns the matching entry and the other writes the first argument's text into it. Anything else
 * falls back to the base lookup.
 */
using System;
using System.Collections.Generic;

internal sealed class ObjectDescriptorMapping : ElementDescriptorBase {
    private static readonly Type hostType;

    static ObjectDescriptorMapping() {
        hostType = typeof(ObjectDescriptor);
    }
    public override void RegisterDefaults() {
        elrs(ResourceStrings.yfi(990771192), AttributeFlags.ReadWrite);
        elrs(ResourceStrings.yfi(990109054), AttributeFlags.ReadWrite);
        elrs(ResourceStrings.yfi(990252032), AttributeFlags.ReadOnly);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public  override Type ValueType() {
        return hostType;
    }
    protected override void LoadState(AttributeNode node) {
        base.LoadState(node);
        ObjectDescriptor descriptor = node.aalw() as ObjectDescriptor;
        // Loading stops here when the node holds no descriptor, the descriptor has no dictionary,
        // or dehr() is true. Only when all three checks pass are the keys registered and
        // dehs(true) called.
        if (descriptor == null || (descriptor.dehp() == null || descriptor.dehr())) {
            return;
        }
        foreach (KeyValuePair<string, PropertyEntry> entry in descriptor.dehp()) {
            elrs(entry.Key, AttributeFlags.ReadWrite);
        }
        descriptor.dehs(true);
    }
    protected override AttributeNode ReadProperty(string name, AttributeNode target, AttributeNode[] arguments) {
        ObjectDescriptor descriptor = (ObjectDescriptor)target.aalw();
        if (name == ResourceStrings.yfi(990252149)) {
            ceg result = descriptor.ezub().atnc();
            return cqms(result, result.GetType());
        }
        if (descriptor.dehp() != null) {
            if (name.StartsWith(ResourceStrings.yfi(990854983))) {
                // Substring(4) drops exactly four characters. A name made of a four-character
                // prefix followed by "Width" gives the key "Width". An unknown key is skipped and
                // the read falls through to the base.
                string key = name.Substring(4);
                PropertyEntry entry;
                if (descriptor.dehp().TryGetValue(key, out entry)) {
                    return cqms(entry, entry.GetType());
                }
            } else if (name.StartsWith(ResourceStrings.yfi(990854986))) {
                string key = name.Substring(4);
                PropertyEntry entry;
                if (descriptor.dehp().TryGetValue(key, out entry)) {
                    // ToString is used instead of a typed conversion, so any argument becomes
                    // text. The branch returns nothing itself and ends in base.ReadProperty for
                    // the full name.
                    entry.dppo = arguments[0].ToString();
                }
            }
        }
        return base.ReadProperty(name, target, arguments);
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override Type ExtensionType() {
        return ElementSupport.dlbi;
    }
}
