/*
 * Sets the shadow offsets and an enabled flag, and reads back the ShadowStyle.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IShadowSettings
{
  void SetOffsetX(double offset);

  void SetOffsetY(double offset);

  void SetEnabled(bool enabled);

  ShadowStyle GetStyle();
}
