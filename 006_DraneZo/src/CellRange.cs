/// <summary>
/// Exposes one array entry of cgui as a count and as cells found by position or by name, wrapping
/// each result in a new WorksheetCellAdapter that shares cgui and cguj.
/// </summary>
internal sealed class CellRange : kel
{
	[System.Runtime.CompilerServices.SpecialName]
	public override int Count()
	{
		// Without that key the count is 0 and the array is not read.
		bool hasCells = this.cgui.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-319946182));
		if (hasCells)
		{
			return this.cgui[StringTable.xlq(-319946182)].GetArray().__nd7828c27a9950e3f9d8c71e3();
		}
		return 0;
	}

	public override jwb __ndcaff9e64615fd505eee5811(int index)
	{
		return new WorksheetCellAdapter(this.cgui, index, this.cguj);
	}

	public override jwb __ndcaff9e64615fd505eee5811(string name)
	{
		return this.FindCell(name);
	}

	private jwb FindCell(string name)
	{
		jwb result = null;
		EntryList cells = this.cgui[StringTable.xlq(-319946182)].GetArray();
		// Positions run from 1 to the count; a formula match wins over a text match, and null
		// comes back when neither loop matches name.
		for (int i = 1; i <= cells.__nd7828c27a9950e3f9d8c71e3(); i++)
		{
			bool matches = WorksheetCellAdapter.GetCellFormula(this.cgui, i) == name;
			if (matches)
			{
				result = new WorksheetCellAdapter(this.cgui, i, this.cguj);
				return result;
			}
		}
		for (int j = 1; j <= cells.__nd7828c27a9950e3f9d8c71e3(); j++)
		{
			bool matches = WorksheetCellAdapter.GetCellText(this.cgui, j) == name;
			if (matches)
			{
				result = new WorksheetCellAdapter(this.cgui, j, this.cguj);
				return result;
			}
		}
		return result;
	}
}
