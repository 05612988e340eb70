/*
 * A LabeledIntToken preset with 0, a string-table label and a fixed code, whose TypeCode override
 * returns 122.
 */
using System.Runtime.CompilerServices;

#nullable disable
internal sealed class TextRecord3 : LabeledIntToken
{
  public TextRecord3()
    : base(0, StringTable.GetString2(-231434096), 1073741992)
  {
  }

  [SpecialName]
  protected override byte TypeCode()
  {
    return 122;
  }
}
