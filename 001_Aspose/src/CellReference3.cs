/// <summary>
/// Holds sheet, range and cell names; ToString joins sheet name and address with table strings,
/// omitting RangeName.
/// </summary>
internal sealed class CellReference3
{
	// constructor

	public CellReference3()
	{
	}

	public override string ToString()
	{
		string result = StringTable.xjd(-301424689) + SheetName + StringTable.xjd(-301424838) + CellAddress;
		return result;
	}

	public string SheetName;

	public string RangeName;

	public string CellAddress;
}
