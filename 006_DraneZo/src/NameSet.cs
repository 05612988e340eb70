/// <summary>
/// Dictionary mapping each name to itself, with a frozen flag toggled by Freeze and Unfreeze;
/// AddName throws on a duplicate, because it uses Dictionary.Add.
/// </summary>
internal sealed class NameSet : global::System.Collections.Generic.Dictionary<string, string> {
    private bool _frozen;

    internal void Unfreeze() {
        _frozen = false;
    }

    internal void Freeze() {
        _frozen = true;
    }

    public void AddName(string name) {
        Add(name, name);
    }

    public bool ContainsName(string name) {
        return ContainsKey(name);
    }

    public int CountKeys() {
        return base.Keys.Count;
    }

    public bool IsFrozen() {
        return _frozen;
    }
}
