/// <summary>
/// Scriptable rectangle exposed as SVGRect, holding x, y, width and height as floats and converting
/// to and from RectangleF. Each setter first checks IsShared and then stores the value through
/// SetProperty, passing a decoded property name. CreateInstance produces a new rectangle carrying
/// the current four values.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGRect")]
[Scope(ElementKind.Interface)]
internal sealed class SvgRectangle : FlaggedDisposable
{
  private float x;
  private float y;
  private float width;
  private float height;
  internal SvgRectangle(float x, float y, float width, float height)
  {
    this.x = x;
    this.y = y;
    this.width = width;
    this.height = height;
  }
  internal SvgRectangle(System.Drawing.RectangleF rectangle)
  {
    x = rectangle.X;
    y = rectangle.Y;
    width = rectangle.Width;
    height = rectangle.Height;
  }
  internal System.Drawing.RectangleF ToRectangleF()
  {
    // No normalisation is applied, so negative width or height passes through as stored.
    return new System.Drawing.RectangleF(x, y, width, height);
  }
  [Tag("x")]
  public float X
  {
    get
    {
      return x;
    }
    set
    {
      // The shared check comes before SetProperty is reached.
      if (IsShared())
        ThrowHelper.ThrowError7();
      ObservableModel.ObservableExtensions.SetProperty<float>(this, ref x, value, StringDecoder2.GetString(1580565930));
    }
  }
  [Tag("y")]
  public float Y
  {
    get
    {
      return y;
    }
    set
    {
      if (IsShared())
        ThrowHelper.ThrowError7();
      ObservableModel.ObservableExtensions.SetProperty<float>(this, ref y, value, StringDecoder2.GetString(1580565922));
    }
  }
  [Tag("width")]
  public float Width
  {
    get
    {
      return width;
    }
    set
    {
      if (IsShared())
        ThrowHelper.ThrowError7();
      ObservableModel.ObservableExtensions.SetProperty<float>(this, ref width, value, StringDecoder2.GetString(1580725513));
    }
  }
  [Tag("height")]
  public float Height
  {
    get
    {
      return height;
    }
    set
    {
      if (IsShared())
        ThrowHelper.ThrowError7();
      ObservableModel.ObservableExtensions.SetProperty<float>(this, ref height, value, StringDecoder2.GetString(1580722793));
    }
  }
  internal override object CreateInstance()
  {
    // Copies the fields directly, bypassing the setters and their shared check.
    return new SvgRectangle(x, y, width, height);
  }
  public override string ToString()
  {
    // The text form comes from the serializer registry rather than from the fields directly.
    return SerializerRegistry.Serialize<SvgRectangle>(this);
  }
}
