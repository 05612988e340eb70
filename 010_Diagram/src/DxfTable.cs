/// <summary>
/// Table record that writes its header as DXF group codes: type name, handle, owner handle,
/// subclass markers, layer, name, flags and a zero base point. After the header it writes its
/// entries and then the table writer's properties. The constructor creates an empty entry
/// collection, a DocumentSection named after the table and a ShapeDataRecord2 over that section.
/// CreateDefault and CreateAlternate build the two names that WriteHeader treats as built in; for
/// those names the entries are not written. Each entry must be a ShapeBase, or the foreach cast
/// throws.
/// </summary>
internal sealed class DxfTable : FileNameBase
{
	private ShapeDataRecord2 tableWriter;
	private ItemCollection entries;
	private DocumentSection symbolTable;
	public DxfTable(string name) : base(name, StringTable.GetString2(-231450006), false)
	{
			entries = new ItemCollection();
			symbolTable = new DocumentSection(name, this);
			tableWriter = new ShapeDataRecord2(symbolTable);
	}

	public static DxfTable CreateDefault()
	{
			return new DxfTable(StringTable.GetString2(-231449986));
	}

	public static DxfTable CreateAlternate()
	{
			return new DxfTable(StringTable.GetString2(-231450039));
	}
	public string GetName2()
	{
			return GetName();
	}

	internal DocumentSection GetSymbolTable()
	{
			return symbolTable;
	}

	internal ItemCollection GetEntries()
	{
			return entries;
	}

	internal ShapeDataRecord2 GetTableWriter()
	{
			return tableWriter;
	}

	public void WriteHeader(CellStream stream)
	{
			stream.WriteGroupCode((short)0, GetTypeName());
			stream.WriteGroupCode((short)5, GetHandle());
			stream.WriteGroupCode((short)330, symbolTable != null ? symbolTable.GetHandle() : StringTable.GetString2(-231417702));
			stream.WriteGroupCode((short)100, StringTable.GetString2(-231450028));
			stream.WriteGroupCode((short)67, (short)0);
			stream.WriteGroupCode((short)8, StringTable.GetString2(-231417702));
			stream.WriteGroupCode((short)100, StringTable.GetString2(-231450075));
			stream.WriteGroupCode((short)2, GetName2());
			stream.WriteGroupCode((short)70, (short)0);
			stream.WriteGroupCode((short)10, 0D);
			stream.WriteGroupCode((short)20, 0D);
			stream.WriteGroupCode((short)30, 0D);
			stream.WriteGroupCode((short)3, GetName2());
			bool isBuiltIn = GetName2() == StringTable.GetString2(-231449986) || GetName2() == StringTable.GetString2(-231450039);

			if (!isBuiltIn)
			{
				foreach (ShapeBase shape in entries)
				{
					shape.Write(stream);
				}
			}
			tableWriter.WriteProperties(stream);
	}
}
