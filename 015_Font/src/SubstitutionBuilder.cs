/// <summary>
/// Builds one LigatureMatcher per entry of the inherited table, with the entries array sized to the
/// table's entry count so the indices line up. Every entry must report record size 2 and be a
/// RangeIndexRecord; otherwise building stops with an exception that includes the table flags.
/// </summary>
internal sealed class SubstitutionBuilder : EntryBuilderBase
{
	protected override void BuildEntries()
	{
		RangeIndexRecord record = null;
		entries = new SubstitutionBase[table.GetEntries().Count];
		for (int i = 0; i < table.GetEntries().Count; i++)
		{
			if (table.GetEntries()[i].GetRecordSize() == 2)
			{
				record = (table.GetEntries()[i] as RangeIndexRecord) ?? throw new FontException2(string.Format(StringDecoder.GetString(1905189153), table.GetFlags()));
				entries[i] = new LigatureMatcher(record, table);
				continue;
			}
			// Any record size other than 2 raises a FontParseException that carries the flags and
			// the size found.
			throw new FontParseException(string.Format(StringDecoder.GetString(1905189197), table.GetFlags(), table.GetEntries()[i].GetRecordSize()));
		}
	}
}
