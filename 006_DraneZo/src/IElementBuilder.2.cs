/// <summary>
/// Builds a node tree from a source and exposes start, end and plain items by index.
/// </summary>
internal interface IElementBuilder {
  INodeTree Build(pys source);
  syk GetStartItem(int index);
  syk GetEndItem(int index);
  eyq GetItem(int index);
}
