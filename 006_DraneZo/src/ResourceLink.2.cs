/*
 * Resource reference that starts internal, with a fixed media type. It resolves to a style value
 * for one special source name. Otherwise it resolves to its own source when that name is in a
 * known-name list.
 */
using System;

internal sealed class ResourceLink : ResourceBase {
    public ResourceLink(string source, ActionBase3 owner) {
        Source = source;
        Owner = owner;
        IsExternal = false;
        MediaType = StringTable5.Lookup(-844703226);
    }
    private static string knownNames = StringTable5.Lookup(-844703223);
    /// <summary>
    /// Leaves ResolvedValue untouched when neither case matches.
    /// </summary>
    public override void Resolve() {
        if (Source.Equals(StringTable5.Lookup(-844740205))) {
            ResolvedValue = DocumentLoader2.GetStyleValue(Owner.Parent, StringTable5.Lookup(-844703389));
            return;
        }
        // The name is wrapped in the same string on both sides before searching the list, with the
        // ignore-case flag set. IsInBasePath applies the same test.
        if (StreamCopier.ContainsText(knownNames, StringTable5.Lookup(-844753871) + Source + StringTable5.Lookup(-844753871), true)) {
            ResolvedValue = Source;
        }
    }
    /// <summary>
    /// Does nothing with the action.
    /// </summary>
    public override void Process(ActionBase3 action) {
    }
    public static bool IsInBasePath(string name) {
        return StreamCopier.ContainsText(knownNames, StringTable5.Lookup(-844753871) + name + StringTable5.Lookup(-844753871), true);
    }
}
