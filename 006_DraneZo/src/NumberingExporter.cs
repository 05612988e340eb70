/*
 * Builds list definitions and list overrides from a document context and exposes them, with two
 * numeric records, as named content entries. LoadFrom appends to the lists without clearing them,
 * so a second call duplicates entries. GetDependencies reflects whatever the lists hold when it is
 * called.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class NumberingExporter : IResourceArrays
{
	private NumericValue numIdRecord;

	private NumericValue templateRecord;

	private List<ListDefinition> levelLists = new List<ListDefinition>();

	private List<ListOverride> overrideLists = new List<ListOverride>();

	public NumberingExporter()
	{
	}

	public NumericValue GetNumIdRecord()
	{
		return numIdRecord;
	}

	public void SetNumIdRecord(NumericValue value)
	{
		numIdRecord = value;
	}

	public List<ListDefinition> GetLevelLists()
	{
		return levelLists;
	}

	public List<ListOverride> GetOverrideLists()
	{
		return overrideLists;
	}

	public void SetOverrideLists(List<ListOverride> value)
	{
		overrideLists = value;
	}

	public NumericValue GetTemplateRecord()
	{
		return templateRecord;
	}

	public void SetTemplateRecord(NumericValue value)
	{
		templateRecord = value;
	}

	public void LoadFrom(DocumentContext context)
	{
		ListDocument document = context.dbxk();
		if (document == null)
		{
			return;
		}
		// Each persisted record gives one definition with its id and position index, a flags
		// value, and one level descriptor per item paired with the count at the same index. The
		// type is hybrid if hidden, else single-level if single, else multilevel.
		for (int i = 0; i < document.dyau().Count; i++)
		{
			PersistedRecord record = document.dyau()[i];
			ListDefinition definition = new ListDefinition();
			levelLists.Add(definition);
			definition.emqk(new UnsignedWrapper((uint)record.GetRecordId()));
			definition.emqx(new NumericValue(i));
			if (record.GetIsHidden())
			{
				definition.emqm(ListDefinition.WlistTypeValues.HybridMultilevel);
			}
			else if (record.GetHasSingle())
			{
				definition.emqm(ListDefinition.WlistTypeValues.SingleLevel);
			}
			else
			{
				definition.emqm(ListDefinition.WlistTypeValues.Multilevel);
			}
			definition.emqo(new UnsignedWrapper(record.GetFlags()));
			for (int j = 0; j < record.GetItems().Length; j++)
			{
				LevelFormat format = record.GetItems()[j];
				LevelDescriptor descriptor = new LevelDescriptor();
				descriptor.biwm(context, format, j, record.GetCounts()[j]);
				definition.emqv().Add(descriptor);
			}
		}
		// Each list instance gives an override numbered from 1, so the third gets 3. It points at
		// the definition whose record id matches, or -1 when none does.
		for (int k = 0; k < context.dbxg().geyn().Count; k++)
		{
			ListInstance instance = context.dbxg().geyn()[k];
			ListOverride listOverride = new ListOverride();
			listOverride.ajdz(new NumericValue(FindIndexById(document.dyau(), instance.alab())));
			listOverride.ajed(new NumericValue(k + 1));
			listOverride.ajeb(new NumberingAttributes());
			for (int l = 0; l < instance.alaf().Length; l++)
			{
				InstanceLevel level = instance.alaf()[l];
				listOverride.ajea().ejol(new NumericValue((int)level.awwt()));
				listOverride.ajea().ejoi(new NumericValue(level.awws()));
				LevelDescriptor descriptor = new LevelDescriptor();
				// Override levels pass 4095 where definition levels pass the record's count.
				descriptor.biwm(context, level.awwu(), l, 4095);
				listOverride.ajea().ejoj().Add(descriptor);
			}
			overrideLists.Add(listOverride);
		}
	}

	/// <summary>
	/// Returns the index of the first record with the given id, or -1.
	/// </summary>
	public static int FindIndexById(List<PersistedRecord> records, int id)
	{
		int result = -1;
		for (int i = 0; i < records.Count; i++)
		{
			PersistedRecord record = records[i];
			if (record.GetRecordId() == id)
			{
				result = i;
				break;
			}
		}
		return result;
	}

	public ChildNode[] GetExports()
	{
		return new ChildNode[0];
	}

	public ContentEntry[] GetDependencies()
	{
		List<ContentEntry> list = new List<ContentEntry>();
		// Entry order is fixed: the two records, then definitions, then overrides. The records are
		// null unless set through their setters.
		list.Add(new ContentEntry(StringTable2.GetString2(2122295248), numIdRecord));
		list.Add(new ContentEntry(StringTable2.GetString2(2122295236), templateRecord));
		foreach (ListDefinition item in levelLists)
		{
			list.Add(new ContentEntry(StringTable2.GetString2(2122294843), item));
		}
		foreach (ListOverride item2 in overrideLists)
		{
			list.Add(new ContentEntry(StringTable2.GetString2(2122294825), item2));
		}
		return list.ToArray();
	}
}
