/*
 * Adapts a NameTable to the NameIndexDataProvider interface. The indexer, count, add, get, set and
 * raw serialization are all forwarded to the table.
 */
using Aspose.Font.CffDataProviders;

internal sealed class NameTableDataProvider : NameIndexDataProvider
{
	private NameTable nameTable;

	public NameTableDataProvider(NameTable nameTable)
	{
		this.nameTable = nameTable;
	}

	public override string this[int index]
	{
		get
		{
			return this.GetName(index);
		}
		set
		{
			// SetName takes the value first and the index second.
			this.SetName(value, index);
		}
	}

	public override int Count
	{
		get
		{
			return this.nameTable.GetCount();
		}
	}

	public override void AddName(string name)
	{
		this.nameTable.AppendString(name);
	}

	public override string GetName(int index)
	{
		return this.nameTable.GetString(index);
	}

	public override void RemoveName(int index)
	{
		this.nameTable.AppendNumber(index);
	}

	public override void SetName(string name, int index)
	{
		this.nameTable.SetString(name, index);
	}

	/// <summary>
	/// Returns whatever serialization the name table produces, including edits made through this
	/// provider.
	/// </summary>
	public override byte[] GetRawBytes()
	{
		return this.nameTable.GetSerializedBytes();
	}
}
