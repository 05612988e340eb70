/// <summary>
/// Creates one RuleMatcher child for each item of the element, pairing it with the element. An item
/// that is not a LayerCollection raises a BindingException naming the element's index.
/// </summary>
internal sealed class ResourceListBinder : NodeMatcher
{
  protected override void EnsureChildren()
  {
    LayerCollection layer;
    this.children = new ITokenReader[this.element.GetItems().Count];
    for (int index = 0; index < this.element.GetItems().Count; ++index)
    {
      LayerCollection mark = this.element.GetItems()[index] as LayerCollection;
      layer = mark;
      if (layer == null)
        throw new BindingException(string.Format(StringDecoder2.GetString(1580479960), (object) this.element.GetIndex()));
      this.children[index] = (ITokenReader) new RuleMatcher(layer, this.element);
    }
  }
}
