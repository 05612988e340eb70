/*
 * A CodedRecord whose code is fixed at 22; both constructors pass their arguments straight to the
 * base.
 */
using System.Runtime.CompilerServices;

internal sealed class RecordType22 : CodedRecord
{
  public RecordType22(byte[] buffer, int offset, ShapeSheetLookup parent)
    : base(buffer, offset, parent)
  {
  }

  public RecordType22(int length, ShapeSheetLookup parent)
    : base(length, parent)
  {
  }

  [SpecialName]
  protected override int GetCode2() => 22;
}
