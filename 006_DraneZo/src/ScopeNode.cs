/// <summary>
/// Mutable tree node holding start, end, depth, index, kind, name and a parent link.
/// </summary>
internal sealed class ScopeNode{public int Start,End,Depth,Index,Kind;public string Name;public ScopeNode Parent;}
