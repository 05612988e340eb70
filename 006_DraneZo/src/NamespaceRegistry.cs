/// <summary>
/// Holds one shared instance, created on the first call to Instance, whose kind selects which
/// namespace URI string is returned; kind starts as Markup, the enum's zero value.
/// </summary>
internal sealed class NamespaceRegistry {
    private static NamespaceRegistry instance;
    private NamespaceRegistry.NamespacesType kind;


        internal enum NamespacesType {
            Markup,
            OpenXml
        }

        public string GetNamespaceUri() {
            // Only OpenXml selects the first lookup, while Markup and any other value fall through
            // to the second.
            if (this.kind != NamespacesType.Markup && this.kind == NamespacesType.OpenXml) {
                return StringTable5.Lookup(-844735647);
            }
            return StringTable5.Lookup(-844735828);
        }

        public NamespaceRegistry.NamespacesType GetKind() {
            return this.kind;
        }

        public void SetKind(NamespaceRegistry.NamespacesType value) {
            this.kind = value;
        }

        public static NamespaceRegistry Instance() {
            if (instance == null) {
                instance = new NamespaceRegistry();
            }
            return instance;
        }
}
