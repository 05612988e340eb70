/*
 * Abstract layout base with public anchor and placement fields, null until assigned.
 */
using DraneZo.Text;

internal abstract class LayoutElementBase : ILayoutBase {
  public IAnchorRef Anchor;
  public IPlacement Placement;
}
