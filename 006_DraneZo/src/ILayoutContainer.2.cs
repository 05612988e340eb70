/*
 * Node match that holds a replaceable layout and exposes its root element.
 */
#nullable disable
internal interface ILayoutContainer : NodeMatch
{
  gyv GetLayout();

  void SetLayout(gyv p0);

  Element2 GetRoot();
}
