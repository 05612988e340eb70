/// <summary>
/// Holds a name and an optional parent link, and builds a path by walking up the chain to the root,
/// putting the same StringTable separator before each name.
/// </summary>
internal class ParentContext {
    private ParentContext parent;
    private string name = string.Empty;
    public ParentContext(string name, ParentContext parent) {
        this.parent = parent;
        this.name = name;
    }
    public ParentContext(string name) {
        this.name = name;
    }
    internal string GetPath() {
        return BuildPath();
    }
    internal ParentContext GetParent() {
        return parent;
    }
    /// <summary>
    /// The chain must end at a null parent, since GetPath recurses upward through every ancestor.
    /// </summary>
    internal void SetParent(ParentContext parent) {
        this.parent = parent;
    }
    internal string GetName() {
        return name;
    }
    internal virtual bool IsValid() {
        return true;
    }
    /// <summary>
    /// For a root "a" with child "b", the child's path is separator + "a" + separator + "b".
    /// </summary>
    protected virtual string BuildPath() {
        if (parent == null) {
            return StringTable.GetString2(-231469155) + GetName();
        }
        return parent.GetPath() + StringTable.GetString2(-231469155) + GetName();
    }
}
