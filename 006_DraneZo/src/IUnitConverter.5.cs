/*
 * Converts a UnitValue to a double and normalizes an IBounds.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IUnitConverter
{
  double Convert(UnitValue value);

  IBounds Normalize(IBounds bounds);
}
