/*
 * Holds an owning document, an anchor value and a float scale, all set once by the constructor and
 * read through accessors; the constructor's offsetY argument is what Scale returns.
 */
#nullable disable
internal sealed class LayoutSlot2
{
    private BlockValue anchor;
    private float scale;
    private Document6 owner;

    internal LayoutSlot2(Document6 documentObject, BlockValue field, float offsetY)
    {
      this.SetOwner(documentObject);
      this.SetAnchor(field);
      this.SetScale(offsetY);
    }

    internal BlockValue Anchor() => this.anchor;

    private void SetAnchor(BlockValue value) => this.anchor = value;

    public float Scale() => this.scale;

    private void SetScale(float value) => this.scale = value;

    internal Document6 Owner() => this.owner;

    private void SetOwner(Document6 value) => this.owner = value;
}
