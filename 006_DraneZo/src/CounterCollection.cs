/*
 * Caches counter definitions by lower-cased name. A missing name is created through the
 * EntryLookup on first access, and Register adds definitions from descriptors or overwrites
 * existing ones. Every definition stored gets this collection as its resolver, and enumeration
 * yields the cached definitions.
 */
using System.Collections;
using System.Collections.Generic;
internal sealed class CounterCollection : IEnumerable<ILinkInfo> {
    private EntryLookup lookup;
    private Dictionary<string, ILinkInfo> entries = new Dictionary<string, ILinkInfo>();
    internal CounterCollection(EntryLookup a) {
        this.lookup = a;
    }
    /// <summary>
    /// Gets the <see cref="ILinkInfo"/> having the specified <paramref name="name"/>.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    internal ILinkInfo this[string name] {
        get {
            // A null or empty name falls back to a fixed default name, and names are lowered so
            // matching ignores case.
            if (string.IsNullOrEmpty(name)) {
                name = StringDecoder2.GetString(1580449328);
            }
            name = name.ToLower();
            if (this.entries.ContainsKey(name)) {
                return this.entries[name];
            } else {
                ParameterDefinition definition = this.lookup.Lookup(name);
                // Looked-up definitions are cached under their target key, not under the requested
                // name, so two names that resolve to the same target share one instance.
                if (this.entries.ContainsKey(definition.GetTarget())) {
                    return this.entries[definition.GetTarget()];
                } else {
                    definition.SetResolver(this);
                    this.entries.Add(definition.GetTarget(), (ILinkInfo)definition);
                    return definition;
                }
            }
        }
    }
    internal void Register(CounterDescriptor descriptor) {
        string key = descriptor.Name.ToLower();
        // An existing entry is updated in place rather than replaced, so holders of the instance
        // see the new kind, prefix, suffix, fallback and parts; its part list is cleared before
        // the new parts are added.
        if (this.entries.ContainsKey(key)) {
            ParameterDefinition existing = (ParameterDefinition)this.entries[key];
            EntryKind2 type;
            // A counter type that does not parse into a kind, ignoring case, throws
            // ArgumentException with the type appended to the message.
            if (!KindConverter4.TryParseKindIgnoreCase(descriptor.CounterType, out type))
                throw new System.ArgumentException(StringDecoder2.GetString(1580411033) + descriptor.CounterType);
            existing.SetFormatter(type);
            existing.SetUnit(descriptor.Prefix);
            existing.SetLabel(descriptor.Suffix);
            existing.SetDefaultValue(descriptor.Fallback);
            existing.GetEntries().Clear();
            existing.GetEntries().AddRange(descriptor.GetParts());
            return;
        }
        ParameterDefinition created = new ParameterDefinition(descriptor.Name);
        EntryKind2 kind;
        if (!KindConverter4.TryParseKindIgnoreCase(descriptor.CounterType, out kind))
            throw new System.ArgumentException(StringDecoder2.GetString(1580411033) + descriptor.CounterType);
        created.SetFormatter(kind);
        created.SetUnit(descriptor.Prefix);
        created.SetLabel(descriptor.Suffix);
        created.SetDefaultValue(descriptor.Fallback);
        created.GetEntries().AddRange(descriptor.GetParts());
        created.SetResolver(this);
        this.entries.Add(key, (ILinkInfo)created);
    }
    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    public IEnumerator<ILinkInfo> GetEnumerator() {
        return this.entries.Values.GetEnumerator();
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        return this.GetEnumerator();
    }
}
