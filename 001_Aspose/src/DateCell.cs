/// <summary>
/// A cell whose date-time value is stored as a double; Clone copies only Number, Column and Row
/// into the new cell.
/// </summary>
internal sealed class DateCell : CellBase
{
  internal double Number;

  public DateCell()
  {
  }

  internal override ValueKind3 Kind()
  {
    return ValueKind3.DateTime;
  }

  internal override CellBase Clone()
  {
    DateCell copy = new DateCell();
    copy.Number = Number;
    copy.Column = Column;
    copy.Row = Row;
    return copy;
  }

  internal override object BoxedValue()
  {
    return Number;
  }
}
