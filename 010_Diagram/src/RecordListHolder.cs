/*
 * Holds a list of ShapeRecord7 that starts empty. The getter returns the live list, and the setter
 * replaces it.
 */
using System.Collections.Generic;

internal sealed class RecordListHolder
{
	private List<ShapeRecord7> records;

	public RecordListHolder()
	{
		this.records = new List<ShapeRecord7>();
	}

	public List<ShapeRecord7> GetRecords()
	{
		return this.records;
	}

	public void SetRecords(List<ShapeRecord7> e)
	{
		this.records = e;
	}
}
