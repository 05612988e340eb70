/// <summary>
/// Owns a root context and two style sheet lists built on it. The root must be created first
/// because both lists are constructed with GetRoot().
/// </summary>
internal sealed class ListContainer
{
    private ParentContext root;
    private StyleSheet2 primaryList;
    private StyleSheet2 secondaryList;
    internal ListContainer(ParentContext parent)
    {
        root = new RootNode(this, parent);
        primaryList = new DisplayNameNode(this.GetRoot());
        secondaryList = new NameProvider(this.GetRoot());
    }

    public StyleSheet2 GetPrimaryList()
    {
        return this.primaryList;
    }

    public StyleSheet2 GetSecondaryList()
    {
        return this.secondaryList;
    }

    internal bool AreListsEmpty()
    {
        // True only when both lists have a Count of zero.
        return this.primaryList.Count == 0 && this.secondaryList.Count == 0;
    }

    internal ParentContext GetRoot()
    {
        return this.root;
    }

    internal string GetDefaultName()
    {
        return StringTable.GetString2(-231282299);
    }


    internal sealed class RootNode : ParentContext
    {
        private ListContainer owner;
        /// <summary>
        /// Keeps a back reference to its container; the base gets the container's default name and
        /// the given parent.
        /// </summary>
        internal RootNode(ListContainer container, ParentContext parent)
            : base(container.GetDefaultName(), parent)
        { this.owner = container; }
        internal RootNode(ListContainer container)
            : this(container, (ParentContext)null)
        {
        }
    }
}
