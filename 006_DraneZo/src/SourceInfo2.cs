/*
 * Image item holding a picture, its size, a depth and an order index, exposed through getters,
 * setters and the base's overrides.
 */
using System.Drawing;

internal sealed class SourceInfo2 : ImageItemBase
{
  public int Index;
  public int Depth;
  public int Size;
  public Image Picture;

  public SourceInfo2(StyleOptions2 options, Image picture, int c, int d, int e, int f, int g, int size)
    : base(options, d, 0.0f, 0.0f, 0.0f)
  {
    // Depth starts at 0 and Index stays 0 until SetDepth or SetOrder changes them; the layer comes
    // from e.
    this.Depth = 0;
    this.gxtv = e;
    this.aimi = d;
    this.gxtv = e;
    this.Picture = picture;
    this.Size = size;
  }

  public int GetSize() => this.Size;

  public Image GetPicture() => this.Picture;

  public int GetLayer() => this.gxtv;

  public override int GetOrder() => this.Index;

  public override int __n71c8cb01db11958ebede2892() => this.Depth;

  public void SetSize(int value) => this.Size = value;

  public void SetDepth(int value) => this.Depth = value;

  public override void SetOrder(int value) => this.Index = value;
}
