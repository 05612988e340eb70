/*
 * Abstract conversion that maps an integer value to an integer in other units.
 */
#nullable disable
internal abstract class UnitConverter
{
  public abstract int ConvertUnits(int value);
}
