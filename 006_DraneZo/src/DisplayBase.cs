/*
 * Abstract element base that adds public, mutable style and layout descriptor fields.
 */
using DraneZo;

internal abstract class DisplayBase : ElementBase
{
  public StyleDescriptor Style;

  public LayoutDescriptor Layout;
}
