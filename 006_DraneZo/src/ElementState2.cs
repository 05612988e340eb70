/*
 * Element state that adds order, weight, label, title and an owning GlyphInfo2 to the base state.
 * Each field is reached through plain get and set methods.
 */
#nullable disable
internal sealed class ElementState2 : ElementState
{
  private int order;
  private float weight;
  private string label;
  private string title;
  private GlyphInfo2 owner;

  internal int GetOrder() => this.order;

  internal void SetOrder(int value) => this.order = value;

  internal float GetWeight() => this.weight;

  internal void SetWeight(float value) => this.weight = value;

  internal string GetLabel() => this.label;

  internal void SetLabel(string value) => this.label = value;

  internal string GetTitle() => this.title;

  internal void SetTitle(string value) => this.title = value;

  internal GlyphInfo2 GetOwner4() => this.owner;

  internal void SetOwner(GlyphInfo2 value) => this.owner = value;

  public override ElementState DeepCopy()
  {
    // The copy starts from base.DeepCopy and always gets order 0. This override copies only label
    // and title; weight and owner are left as the base copy made them.
    ElementState2 copy = (ElementState2) base.DeepCopy();
    copy.SetOrder(0);
    copy.SetLabel(this.GetLabel());
    copy.SetTitle(this.GetTitle());
    return (ElementState) copy;
  }
}
