/// <summary>
/// Builds numbering definitions from a document. ReadNumbering turns each numbering-table entry
/// into an abstract numbering with its levels, and each override-table record into an override that
/// points at an abstract numbering. GetRules then exposes both lists as child nodes under one
/// shared name, abstract numberings first. It reports no sheets and is empty only when both lists
/// are empty. ReadNumbering appends without clearing, so calling it twice duplicates entries.
/// </summary>
internal sealed class ContentItem3 : IStyleCatalog
{
	private System.Collections.Generic.List<AbstractNumbering2> numberings = new System.Collections.Generic.List<AbstractNumbering2>();

	private System.Collections.Generic.List<NumberingOverride> overrides = new System.Collections.Generic.List<NumberingOverride>();

	public ContentItem3()
	{
	}

	public NameValuePair2[] GetSheets()
	{
		return new NameValuePair2[0];
	}

	public bool IsEmpty()
	{
		if (overrides.Count != 0)
		{
			return false;
		}
		return numberings.Count == 0;
	}

	public ChildNode2[] GetRules()
	{
		System.Collections.Generic.List<ChildNode2> list = new System.Collections.Generic.List<ChildNode2>();
		foreach (AbstractNumbering2 item in numberings)
		{
			list.Add(new ChildNode2(StringTable5.Lookup(-844725075), item));
		}
		foreach (NumberingOverride item2 in overrides)
		{
			list.Add(new ChildNode2(StringTable5.Lookup(-844725075), item2));
		}
		return list.ToArray();
	}

	public void ReadNumbering(Document8 document)
	{
		AbstractNumbering2 numbering;
		StreamState state;
		int num;
		int num2;
		int num3;
		int num4;
		EntryTable list = document.GetNumberingTable();
		if (list == null)
		{
			// With no numbering table nothing is read, and the override table is skipped as well.
			return;
		}
		for (num2 = 0; num2 < list.GetEntries().Count; num2++)
		{
			state = list.GetEntries()[num2];
			numbering = new AbstractNumbering2();
			// The abstract id is the entry's position in the table, starting at 0.
			numbering.SetRootNode(new ExtensionList(num2));
			numbering.SetLevelStyle(new ValueHolder3((uint)state.GetWindowSize()));
			// The trailer flag wins and gives hybrid multilevel; otherwise a non-final entry is
			// multilevel and a final one is single level.
			if (state.GetHasTrailer())
			{
				numbering.SetMultiLevelType(AbstractNumbering2.MultiLevelType.HybridMultilevel);
			}
			else if (!state.GetIsFinal())
			{
				numbering.SetMultiLevelType(AbstractNumbering2.MultiLevelType.Multilevel);
			}
			else
			{
				numbering.SetMultiLevelType(AbstractNumbering2.MultiLevelType.SingleLevel);
			}
			numbering.SetNumberingStyle(new ValueHolder3(state.GetChecksum()));
			for (num = 0; num < state.GetBlocks().Length; num++)
			{
				FontTable2 block = state.GetBlocks()[num];
				ListLevel level = new ListLevel();
				// Each block becomes one level, indexed by its position and paired with the code
				// length at the same index, so the code-length array must be at least as long as
				// the block array.
				level.ApplyFromDocument(document, block, num, state.GetCodeLengths()[num]);
				numbering.GetLevels().Add(level);
			}
			numberings.Add(numbering);
		}
		for (num3 = 0; num3 < document.GetOverrideTable().GetRecords().Count; num3++)
		{
			PaletteRecord record = document.GetOverrideTable().GetRecords()[num3];
			NumberingOverride numberingOverride = new NumberingOverride();
			// Override ids are 1-based, so the first record gets 1, while abstract ids start at 0.
			numberingOverride.SetOverrideId(new ExtensionList(num3 + 1));
			// The abstract id is found by looking up the record's id among the numbering entries.
			numberingOverride.SetAbstractId(new ExtensionList(BackgroundStyle.FindLevelIndex(list.GetEntries(), record.GetId())));
			for (num4 = 0; num4 < record.GetEntries().Length; num4++)
			{
				BindingSet binding = new BindingSet();
				PaletteEntry entry = record.GetEntries()[num4];
				binding.SetSecondaryBinding(new ExtensionList((int)entry.GetKind()));
				binding.SetPrimaryBinding(new ExtensionList(entry.GetRecordId()));
				ListLevel level2 = new ListLevel();
				// Override levels use a fixed 4095 where abstract levels use their own code
				// length.
				level2.ApplyFromDocument(document, entry.GetPayload(), num4, 4095);
				binding.GetEntries().Add(level2);
				numberingOverride.GetLevelOverrides().Add(binding);
			}
			overrides.Add(numberingOverride);
		}
	}
}
