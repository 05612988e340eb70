/*
 * Holds a current and a previous xua, each with a getter and a setter.
 */
#nullable disable
internal interface IXuaHolder
{
  xua GetValue();

  void SetValue(xua p0);

  xua GetPrevious();

  void SetPrevious(xua p0);
}
