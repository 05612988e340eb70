/// <summary>
/// Adds one item binding; the model goes in as PageItem, or null when it isn't one.
/// </summary>
internal sealed class BoundItemView : BaseView {
  public BoundItemView(IPipelineBuilder builder, ItemModel model, string name) : base(builder, model, name) {
    AddBinding(new ItemBinding(builder, StringTable.GetString(-293058213), (object)model as PageItem));
  }
}
