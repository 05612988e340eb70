/*
 * Holds four integer margins, compares them by value and shrinks a rectangle by them. Without
 * arguments the margins are top and bottom 45720 and left and right 91440. Equals requires the
 * exact type and then compares the fields through ValuesEqual. GetHashCode mixes the same four
 * fields, so equal margins hash alike.
 */
#nullable disable
using System.Drawing;

internal sealed class PageMargins4
{
  private int bottom = 45720;
  private int left = 91440;
  private int right = 91440;
  private int top = 45720;

  public PageMargins4()
  {
  }

  public PageMargins4(int left, int top, int right, int bottom)
  {
    this.bottom = bottom;
    this.left = left;
    this.right = right;
    this.top = top;
  }

  public static PageMargins4 Zero() => new PageMargins4(0, 0, 0, 0);

  public bool ValuesEqual(PageMargins4 other)
  {
    if (other == null)
      return false;
    if (ReferenceEquals(this, other))
      return true;
    return other.bottom == this.bottom && other.left == this.left && other.right == this.right && other.top == this.top;
  }

  public override bool Equals(object obj)
  {
    if (obj == null)
      return false;
    if (ReferenceEquals(this, obj))
      return true;
    return !(obj.GetType() != typeof (PageMargins4)) && this.ValuesEqual((PageMargins4) obj);
  }

  /// <summary>
  /// The hash depends on mutable fields, so changing a margin through a setter while the object
  /// sits in a hashed collection breaks later lookups.
  /// </summary>
  public override int GetHashCode() => ((this.bottom * 397 ^ this.left) * 397 ^ this.right) * 397 ^ this.top;

  /// <summary>
  /// Example: rect (0, 0, 100, 50) with left and right 10 and top and bottom 5 gives LTRB (10, 5,
  /// 90, 45). Margins larger than the rectangle produce a negative width or height.
  /// </summary>
  public RectangleF ApplyTo(RectangleF rect)
  {
    return RectangleF.FromLTRB(
      rect.Left + this.GetLeft(),
      rect.Top + this.GetTop(),
      rect.Right - this.GetRight(),
      rect.Bottom - this.GetBottom());
  }

  public int GetTop() => this.top;

  public void SetTop(int value) => this.top = value;

  public int GetBottom() => this.bottom;

  public void SetBottom(int value) => this.bottom = value;

  public int GetLeft() => this.left;

  public void SetLeft(int value) => this.left = value;

  public int GetRight() => this.right;

  public void SetRight(int value) => this.right = value;
}
