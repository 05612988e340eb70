/*
 * Formats an integer as a string, with an optional switch for upper case.
 */
#nullable disable
internal interface INumberFormatter
{
  string FormatNumber(int value);

  string FormatNumber(int value, bool upperCase);
}
