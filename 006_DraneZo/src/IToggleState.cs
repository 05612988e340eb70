/*
 * Independent get/set pairs for filled, stroked and clipped flags.
 */
#nullable disable
internal interface IToggleState
{
  bool GetFilled();

  void SetFilled(bool p0);

  bool GetStroked();

  void SetStroked(bool p0);

  bool GetClipped();

  void SetClipped(bool p0);
}
