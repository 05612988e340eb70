/*
 * Exposes red, blue and green levels and a red-plus-green sum as doubles.
 */
#nullable disable
internal interface IPoint3Source
{
  double RedLevel();

  double BlueLevel();

  double GreenLevel();

  double RedPlusGreen();
}
