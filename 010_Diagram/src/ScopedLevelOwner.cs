/// <summary>
/// A collection item named "Line" that holds an integer level. Its constructor builds an OwnerScope
/// context from the given parent and this item's element name, and the context override returns
/// that scope.
/// </summary>
internal sealed class ScopedLevelOwner : CollectionItem {
    private ParentContext owner;
    private int level;

    public ScopedLevelOwner(ParentContext parent) {
        owner = new ScopedLevelOwner.OwnerScope(this, parent);
    }

    public int GetLevel2() {
        return level;
    }

    public void SetLevel2(int value) {
        level = value;
    }

    internal bool IsHidden2() {
        // Always reports the item as not hidden, whatever its level.
        return false;
    }

    internal override ParentContext __n7cadf520b0df4afbf2bf68dd() {
        return owner;
    }

    internal override string GetElementName() {
        return "Line";
    }

    internal sealed class OwnerScope : ParentContext {
        private ScopedLevelOwner owner;

        /// <summary>
        /// The context's name is taken from owner.GetElementName() during construction, so it is
        /// always "Line".
        /// </summary>
        internal OwnerScope(ScopedLevelOwner owner, ParentContext parent) : base(owner.GetElementName(), parent) {
            this.owner = owner;
        }

        internal OwnerScope(ScopedLevelOwner owner) : this(owner, null) {
        }
    }
}
