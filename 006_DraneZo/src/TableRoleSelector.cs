/// <summary>
/// Maps the property id from the parse context to one of seven shared numeric values: footer 0,
/// header 1, body 2, row 3, column 4, cell 5 and table 6. Any other id returns null. The values are
/// created once and shared by all instances.
/// </summary>
internal sealed class TableRoleSelector : NumberFactory.GraphicsStateBase
{
	private static Value2 footerValue = NumberFactory.dedz(0);

	private static Value2 headerValue = NumberFactory.dedz(1);

	private static Value2 bodyValue = NumberFactory.dedz(2);

	private static Value2 rowValue = NumberFactory.dedz(3);

	private static Value2 columnValue = NumberFactory.dedz(4);

	private static Value2 cellValue = NumberFactory.dedz(5);

	private static Value2 tableValue = NumberFactory.dedz(6);

	public override Value2 ResolveTarget(ParseContext context)
	{
		switch ((PropertyId)context.alap().__nb0fc1762fcd06c7650533179())
		{
		case PropertyId.FO_TABLE:
			return tableValue;
		case PropertyId.FO_TABLE_CELL:
			return cellValue;
		case PropertyId.FO_TABLE_COLUMN:
			return columnValue;
		case PropertyId.FO_TABLE_ROW:
			return rowValue;
		case PropertyId.FO_TABLE_BODY:
			return bodyValue;
		case PropertyId.FO_TABLE_HEADER:
			return headerValue;
		case PropertyId.FO_TABLE_FOOTER:
			return footerValue;
		default:
			return null;
		}
	}
}
