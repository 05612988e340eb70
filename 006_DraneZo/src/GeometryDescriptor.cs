/*
 * A plain rectangle with an optional fill that stays null until SetFill is called. CreateRegion
 * turns it into a RegionShape.
 */
#nullable disable

internal class GeometryDescriptor
{
  private FillInfo fill;
  public int Height;
  public int Width;
  public int Left;
  public int Top;

  public GeometryDescriptor(int x, int y, int width, int height)
  {
    this.Left = x;
    this.Top = y;
    this.Width = width;
    this.Height = height;
  }

  public virtual FillInfo GetFill() => this.fill;

  public virtual int GetHeight() => this.Height;

  public virtual int GetWidth() => this.Width;

  public virtual RegionShape CreateRegion()
  {
    RegionShape region = new RegionShape(this.Left, this.Top, this.Width, this.Height, 1, true);
    // Goes through the virtual GetFill, so a subclass override decides the region's fill.
    region.SetFill(this.GetFill());
    return region;
  }

  public virtual void SetFill(FillInfo fill) => this.fill = fill;
}
