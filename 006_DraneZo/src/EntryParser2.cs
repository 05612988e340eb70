/// <summary>
/// Splits the stored text on spaces and turns the one to four tokens into four entries, each added
/// to the context's Entries under its own looked-up key. The token count decides which token feeds
/// which key. Each entry is built from its token, and its Value is Formatter.ReadInt of that token
/// turned back into a string.
/// </summary>
internal sealed class EntryParser2 : ResourceBase
{
	
	/// <summary>
	/// Keeps the raw text and the context whose Entries collection ParseEntries fills, and marks
	/// the parser ready as soon as it is built.
	/// </summary>
	public EntryParser2(string text, ActionBase3 context)
	{
		this.text = text;
		this.context = context;
		this.ready = true;
	}

	/// <summary>
	/// Left empty: ParseEntries writes only to the context given to the constructor.
	/// </summary>
	public override void ApplyContext(ActionBase3 action)
	{
	}

	public override void ParseEntries()
	{
		var separators = new[] {
			' '
		};
		// Token count picks the layout; a count outside 1 to 4 matches no branch, so nothing is
		// added.
		var parts = StreamCopier.Split(text, separators);
		// One token feeds all four keys: "5" gives every entry "5".
		if (parts.Length == 1)
		{
			var item0 = new FactoryProduct188(parts[0], context);
			item0.Value = Formatter.ReadInt(StringTable5.Lookup(-844738450), parts[0]).ToString();
			context.Entries.Add(StringTable5.Lookup(-844738450), item0);
			var item1 = new BoolEntry(parts[0], context);
			item1.Value = Formatter.ReadInt(StringTable5.Lookup(-844736598), parts[0]).ToString();
			context.Entries.Add(StringTable5.Lookup(-844736598), item1);
			var item2 = new FactoryProduct185(parts[0], context);
			item2.Value = Formatter.ReadInt(StringTable5.Lookup(-844738491), parts[0]).ToString();
			context.Entries.Add(StringTable5.Lookup(-844738491), item2);
			var item3 = new FactoryProduct186(parts[0], context);
			item3.Value = Formatter.ReadInt(StringTable5.Lookup(-844738478), parts[0]).ToString();
			context.Entries.Add(StringTable5.Lookup(-844738478), item3);
		}
		// Two tokens, for example "1 2": the first two keys take "1" and the last two take "2".
		if (parts.Length == 2)
		{
			var item0 = new FactoryProduct188(parts[0], context);
			item0.Value = Formatter.ReadInt(StringTable5.Lookup(-844738450), parts[0]).ToString();
			context.Entries.Add(StringTable5.Lookup(-844738450), item0);
			var item1 = new BoolEntry(parts[0], context);
			item1.Value = Formatter.ReadInt(StringTable5.Lookup(-844736598), parts[0]).ToString();
			context.Entries.Add(StringTable5.Lookup(-844736598), item1);
			var item2 = new FactoryProduct185(parts[1], context);
			item2.Value = Formatter.ReadInt(StringTable5.Lookup(-844738491), parts[1]).ToString();
			context.Entries.Add(StringTable5.Lookup(-844738491), item2);
			var item3 = new FactoryProduct186(parts[1], context);
			item3.Value = Formatter.ReadInt(StringTable5.Lookup(-844738478), parts[1]).ToString();
			context.Entries.Add(StringTable5.Lookup(-844738478), item3);
		}
		// Three tokens, for example "1 2 3": the first key takes "1", the second takes "3", and
		// the third and fourth both take "2".
		if (parts.Length == 3)
		{
			var item0 = new FactoryProduct188(parts[0], context);
			item0.Value = Formatter.ReadInt(StringTable5.Lookup(-844738450), parts[0]).ToString();
			context.Entries.Add(StringTable5.Lookup(-844738450), item0);
			var item1 = new BoolEntry(parts[2], context);
			item1.Value = Formatter.ReadInt(StringTable5.Lookup(-844736598), parts[2]).ToString();
			context.Entries.Add(StringTable5.Lookup(-844736598), item1);
			var item2 = new FactoryProduct185(parts[1], context);
			item2.Value = Formatter.ReadInt(StringTable5.Lookup(-844738491), parts[1]).ToString();
			context.Entries.Add(StringTable5.Lookup(-844738491), item2);
			var item3 = new FactoryProduct186(parts[1], context);
			item3.Value = Formatter.ReadInt(StringTable5.Lookup(-844738478), parts[1]).ToString();
			context.Entries.Add(StringTable5.Lookup(-844738478), item3);
		}
		// Four tokens, for example "1 2 3 4": the first key takes "1", the second "3", the third
		// "4" and the fourth "2".
		if (parts.Length == 4)
		{
			var item0 = new FactoryProduct188(parts[0], context);
			item0.Value = Formatter.ReadInt(StringTable5.Lookup(-844738450), parts[0]).ToString();
			context.Entries.Add(StringTable5.Lookup(-844738450), item0);
			var item1 = new BoolEntry(parts[2], context);
			item1.Value = Formatter.ReadInt(StringTable5.Lookup(-844736598), parts[2]).ToString();
			context.Entries.Add(StringTable5.Lookup(-844736598), item1);
			var item2 = new FactoryProduct185(parts[3], context);
			item2.Value = Formatter.ReadInt(StringTable5.Lookup(-844738491), parts[3]).ToString();
			context.Entries.Add(StringTable5.Lookup(-844738491), item2);
			var item3 = new FactoryProduct186(parts[1], context);
			item3.Value = Formatter.ReadInt(StringTable5.Lookup(-844738478), parts[1]).ToString();
			context.Entries.Add(StringTable5.Lookup(-844738478), item3);
		}
	}
}
