/// <summary>
/// List of INodeLink entries that can be appended or prepended to and that accepts an
/// IVisualVisitor.
/// </summary>
internal interface IEntryCollection {
System.Collections.Generic.List<INodeLink> GetEntries();
void Append3(INodeLink p0);
void Prepend(INodeLink p0);
void Accept(IVisualVisitor p0);
}
