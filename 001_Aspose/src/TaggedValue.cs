/*
 * A mutable holder of active and visible flags, a payload, a dirty flag and a label. In both
 * constructors Label starts empty and IsDirty starts false.
 */
#nullable disable
internal sealed class TaggedValue
{
  public bool IsActive;
  public bool IsVisible;
  public object Payload;
  public bool IsDirty;
  public string Label = string.Empty;

  public TaggedValue()
  {
  }

  public TaggedValue(bool isActive, bool isVisible, object payload)
  {
    this.IsActive = isActive;
    this.IsVisible = isVisible;
    this.Payload = payload;
  }
}
