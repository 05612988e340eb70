internal sealed partial class NamespaceDeclarationCollection : OwnedItemList<NamespaceDeclaration>, INamespaceDeclarationCollection, IItemFinder, System.Collections.Generic.IEnumerable<INamedItem>, System.Collections.IEnumerable {
    /// <summary>
    /// The owner passed to the base must be an OwnableItem, and the base list is given an ordinal,
    /// case-insensitive comparison. owner is null when the owning item is not an IPrefixedElement,
    /// and a null owner turns off the binding updates in OnItemAdded and OnItemRemoved.
    /// </summary>
    public NamespaceDeclarationCollection(INamespaceScope scope) : base((OwnableItem)scope, System.StringComparison.OrdinalIgnoreCase) {
        owner = GetOwner() as IPrefixedElement;
    }
    public bool ContainsName(string name) {
        // True whenever the key lookup finds an item, because a null result means the name is
        // absent.
        return !(GetByKey(name) == null);
    }
    public INamespaceDeclaration GetByName(string name) {
        return GetByKey(name);
    }
    public NamespaceDeclaration AddItem(NamespaceDeclaration declaration) {
        // The declaration is registered with the document's namespace manager unless the owner
        // document's context reports one particular document kind. In both cases the item is then
        // added or updated.
        if (!Constants.GetString(-1308563192).Equals(((OwnableItem)declaration).GetOwnerDocument().GetContext().GetDocumentKind())) {
            RegisterNamespace(declaration);
        }
        return AddOrUpdateItem(declaration);
    }
    INamespaceDeclaration INamespaceDeclarationCollection.Add(INamespaceDeclaration declaration) {
        // A declaration that is not a NamespaceDeclaration reaches AddItem as null.
        return AddItem(declaration as NamespaceDeclaration);
    }
    public INamespaceDeclaration RemoveByName(string name) {
        return RemoveByKey(name);
    }
    public INamespaceDeclaration RemoveItem(INamespaceDeclaration declaration) {
        // Matches by reference, not by name, and removes only the first match. Returns null when
        // that instance is not in the list.
        for (int i = 0; i < GetCount(); i++) {
            if ((object)this[i] == (object)declaration) {
                RemoveAt(i);
                return declaration;
            }
        }
        return null;
    }
    public INamespaceDeclaration FindByNameAndNamespace(string name, string namespaceUri) {
        return FindByQualifiedKey(name, namespaceUri);
    }
    public INamespaceDeclaration SetItem(INamespaceDeclaration declaration) {
        // Unlike AddItem, this registers the declaration for every document kind before the
        // qualified add-or-update.
        RegisterNamespace(declaration as NamespaceDeclaration);
        return AddOrUpdateQualifiedItem(declaration as NamespaceDeclaration);
    }
    INamespaceDeclaration INamespaceDeclarationCollection.Set(INamespaceDeclaration declaration) {
        return SetItem(declaration as NamespaceDeclaration);
    }
    public INamespaceDeclaration RemoveByNameAndNamespace(string name, string namespaceUri) {
        return RemoveByQualifiedKey(name, namespaceUri);
    }
    private void RegisterNamespace(NamespaceDeclaration declaration) {
        // Only declarations whose prefix equals one fixed string are mapped, from local name to
        // value, in the owner document's namespace manager.
        if (((OwnableItem)declaration).GetPrefix().Equals(Constants.GetString(-1308255323))) {
            ((OwnableItem)declaration).GetOwnerDocument().GetNamespaceManager().AddNamespace(((OwnableItem)declaration).GetLocalName(), declaration.GetValue());
        }
    }
    protected override void OnItemAdded(NamespaceDeclaration declaration) {
        base.OnItemAdded(declaration);
        // The binding is updated only when all of these hold: namespace tracking is on, the
        // collection has a prefixed owner, that owner's bindings already contain the declaration
        // name, and the value is non-empty.
        if (((OwnableItem)declaration).GetOwnerDocument().GetContext().GetSettings().TracksNamespaces() && owner != null && owner.GetNamespaceBindings().ContainsPrefix(declaration.GetName()) && !string.IsNullOrEmpty(declaration.GetValue())) {
            // The prefix name is the declaration name with its first two characters removed.
            string prefixName = declaration.GetName().Substring(2);
            NamespacePrefix prefix = NamespacePrefix.Get(prefixName);
            // The value is resolved with the collection's owner as the resolution context.
            owner.GetNamespaceBindings().SetBinding(prefix, ((OwnableItem)declaration).GetOwnerDocument().GetContext().GetNamespaceResolver().Resolve((IResolutionContext)GetOwner(), declaration.GetValue()));
            // This is a reference comparison against the shared default-prefix instance. On a
            // match, the owner is registered as a scope with the document context.
            if ((object)prefix == (object)KnownPrefixes.Xml.DefaultPrefix) {
                ((OwnableItem)owner).GetOwnerDocument().GetContext().RegisterScope((INamespaceScopeOwner)owner);
            }
        }
    }
    protected override void OnItemRemoved(NamespaceDeclaration declaration) {
        // This uses the same gate as OnItemAdded but skips the empty-value check, so the binding
        // is cleared to null even for a declaration that had no value. The clearing happens before
        // the base removal handler runs.
        if (((OwnableItem)declaration).GetOwnerDocument().GetContext().GetSettings().TracksNamespaces() && owner != null && owner.GetNamespaceBindings().ContainsPrefix(declaration.GetName())) {
            string prefixName = declaration.GetName().Substring(2);
            owner.GetNamespaceBindings().SetBinding(NamespacePrefix.Get(prefixName), (NamespaceBinding)null);
        }
        base.OnItemRemoved(declaration);
    }
}
