/// <summary>
/// Checks that the context, style and entry writer are not null, keeping only the style and writer.
/// Each property call checks its name and value, then forwards both with the stored style:
/// AddProperty goes to WriteEntry, SetProperty to AppendEntry.
/// </summary>
internal sealed class ValueForwarder
{
	private readonly IEntryWriter entryWriter;

	private readonly ITextStyle style;

	public ValueForwarder(DocumentContext context, ITextStyle drawingOptions, IEntryWriter operators)
	{
		Guard.NotNull(context, StringTable2.GetString2(-1499686045));
		Guard.NotNull(drawingOptions, StringTable2.GetString2(-1499687603));
		Guard.NotNull(operators, StringTable2.GetString2(-1499936564));
		style = drawingOptions;
		entryWriter = operators;
	}

	public void AddProperty(string fieldFullyQualifiedName, string newValue)
	{
		Guard.NotNull(fieldFullyQualifiedName, StringTable2.GetString2(-1499930639));
		Guard.NotNull(newValue, StringTable2.GetString2(-1499666344));
		entryWriter.WriteEntry(fieldFullyQualifiedName, newValue, style);
	}

	public void SetProperty(string fieldFullyQualifiedName, string newValue)
	{
		Guard.NotNull(fieldFullyQualifiedName, StringTable2.GetString2(-1499930639));
		Guard.NotNull(newValue, StringTable2.GetString2(-1499666344));
		entryWriter.AppendEntry(fieldFullyQualifiedName, newValue, style);
	}
}
