/*
 * Abstract chain link whose default Chain returns the colour unchanged, leaving the tag to
 * subclasses.
 */
#nullable disable

internal abstract class ColorFilterBase : IChainable2
{
  public abstract IChainable2 GetTag();

  public virtual ColorValue9 Chain(ColorValue9 color)
  {
    return color;
  }
}
