/// <summary>
/// Execute writes a fixed preamble through the PropertyWriter in a set order. It starts with
/// Write(true), then two formatted entries around four optional name/value entries, all taken from
/// the string table, then the context's title and finally two WriteOptional calls with no
/// arguments.
/// </summary>
internal sealed class DocumentInitializer : ShapeGeometryBase
{
	private DocumentContext context;
	private PropertyWriter writer;
	public DocumentInitializer(DocumentContext e, PropertyWriter f)
	{
		context = e;
		writer = f;
	}

	public override void Execute()
	{
		writer.Write(true);
		writer.WriteFormatted(StringTable.GetString2(-231415116), StringTable.GetString2(-231415155), StringTable.GetString2(-231415142));
		writer.WriteOptional(StringTable.GetString2(-231415512), StringTable.GetString2(-231415489));
		writer.WriteOptional(StringTable.GetString2(-231415530), StringTable.GetString2(-231415326));
		writer.WriteOptional(StringTable.GetString2(-231415358), StringTable.GetString2(-231415377));
		writer.WriteOptional(StringTable.GetString2(-231415414), StringTable.GetString2(-231415398));
		writer.WriteFormatted(StringTable.GetString2(-231415734), StringTable.GetString2(-231415741), StringTable.GetString2(-231415489));
		writer.WriteOptional(context.GetTitle());
		writer.WriteOptional();
		writer.WriteOptional();
	}
}
