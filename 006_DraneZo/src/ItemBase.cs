/*
 * Base for items created against a RenderContext4. The constructor draws a sequence number from
 * the host, and that number fixes the item's ordinal and identifier. An item whose category is not
 * None also gets a default label, built from the category's resource suffix and one more than the
 * writer's current count of that category. Subclasses supply Render and may override GetCategory.
 */
#nullable disable
internal abstract class ItemBase
{
  protected RenderContext4 layoutHost;
  protected string label;
  private readonly int ordinal;

  protected ItemBase(RenderContext4 host)
  {
    this.layoutHost = host;
    this.ordinal = host.NextSequence();
    // GetCategory is virtual, so a subclass override runs here, before the subclass constructor
    // body has executed.
    if (this.HasCategory() && this.label == null)
      this.label = string.Format(StringDecoder2.GetString(1580699451), (object) ResourceManager2.GetResourceSuffix(this.GetCategory()), (object) (this.layoutHost.GetDocumentWriter().CountResources(this.GetCategory()) + 1));
  }

  internal RenderContext4 GetLayoutHost() => this.layoutHost;

  internal int GetOrdinal() => this.ordinal;

  internal string GetIdentifier() => string.Format(StringDecoder2.GetString(1580248969), (object) this.ordinal);

  internal bool HasCategory() => (uint) this.GetCategory() > 0U;

  internal string GetLabel() => this.label;

  public abstract void Render(StreamTableWriter writer);

  internal virtual ResourceKind GetCategory() => ResourceKind.None;

  protected StreamEncoder FindNode() => !this.layoutHost.GetHost().ejdg() ? (StreamEncoder) null : this.layoutHost.GetWriter().ComputeObjectKey(this.GetOrdinal(), 0);
}
