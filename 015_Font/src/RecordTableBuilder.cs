/// <summary>
/// Builds one ContextualSubstitution record for each subtable of the table, in subtable order, and
/// throws a FontException2 naming the table at the first subtable that is not a LookupTables.
/// </summary>
internal sealed class RecordTableBuilder : EntryBuilderBase
{
	protected override void BuildRecords()
	{
		LookupTables typeface = null;
		// The array is sized to the subtable count, so a table with no subtables gives an empty
		// record array.
		records = new SubstitutionBase[table.GetSubtables().Count];
		for (int i = 0;i < table.GetSubtables().Count;i++)
		{
			LookupTables tempTypeface;
		    if ((tempTypeface = table.GetSubtables()[i] as LookupTables) == null)
				throw new FontException2(string.Format(StringDecoder.GetString(1905189153), table.GetName()));
		    typeface = tempTypeface;
		    this.records[i] = new ContextualSubstitution(typeface, table);
		}
	}
}
