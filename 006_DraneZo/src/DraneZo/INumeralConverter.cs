/*
 * Contract converting uint values to and from strings, with digit counting and base-aware parsing.
 */
#nullable disable
namespace DraneZo;

internal interface INumeralConverter
{
  int GetDigitCount(uint arg0);

  string FormatPadded(uint arg0, int arg1);

  string Format(uint arg0);

  uint ParseBase(string arg0, int arg1);

  int GetStringBase(string arg0);

  uint Parse(string arg0);
}
