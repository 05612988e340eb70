/// <summary>
/// Trie node identified by a byte key, with a parent passed to the base and children indexed by
/// byte. Instances come only from Create. GetChild returns null when the key is absent. AddChild
/// and Attach throw on a duplicate key because they use Dictionary.Add. Removing a missing key does
/// nothing.
/// </summary>
internal sealed class INibbleNode : INibbleSlot
{
private readonly byte key;
private readonly System.Collections.Generic.Dictionary<byte, INibbleSlot> children = new System.Collections.Generic.Dictionary<byte, INibbleSlot>();

private INibbleNode(byte key, INibbleNode parent) : base(parent) {
this.key = key;
}

internal static INibbleNode Create(byte key, INibbleNode parent) {
return new INibbleNode(key, parent);
}

internal byte GetKey() {
return key;
}

internal int GetChildCount() {
return children.Count;
}

internal INibbleSlot GetChild(byte key) {
INibbleSlot child;
if (children.TryGetValue(key, out child)) {
return child;
}
return null;
}

internal void AddChild(byte key, INibbleSlot child) {
children.Add(key, child);
}

internal void Attach(byte key, INibbleSlot child) {
AddChild(key, child);
}

internal void RemoveChild(byte key) {
children.Remove(key);
}
}
