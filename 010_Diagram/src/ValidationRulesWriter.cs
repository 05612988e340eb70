/*
 * Collects rule records keyed by label, plus rule-set templates and an optional default rule key.
 * Write first emits this node's element: an optional default marker, a rules text listing every
 * record's index key, and the template group. After closing it, Write outputs each record in label
 * order.
 */
using System;
using System.Collections;
using System.Text;

internal sealed class ValidationRulesWriter : SectionNode
{
	/// <summary>
	/// Sorted by label, so BuildRulesText and Write see records in key order; AddRule refuses
	/// duplicate labels.
	/// </summary>
	readonly SortedList rules = new SortedList();
	private bool hasDefaultRule;
	private string defaultRuleKey;

	internal ValidationRulesWriter(BlockContext context) : base(context)
	{
	}

	public override void Write(StringTableWriter writer)
	{
		writer.AddEntry(this);
		writer.mow();

		if(hasDefaultRule)
		{
			writer.mos(StringTable.GetString2(-231352346), 2);
		}

		writer.mov(StringTable.GetString2(-231352330), BuildRulesText());

		WriteRuleSetGroup(writer, StringTable.GetString2(-231352380));
		writer.mox();

		// dump all the other child elements
		writer.WriteEnd();
		foreach (ShapeRecordBase item in rules.GetValueList())
		{
			item.Write(writer);
		}
	}

	internal void WriteRuleSetGroup(BinaryWriterBase writer, string elemName)
	{
		// With no templates, the whole group, including both wrapper elements, is left out.
		if(templates.Count == 0)
		{
			return;
		}
		
		writer.mos(elemName);
		writer.mow();
		
		writer.mos(StringTable.GetString2(-231352354));
		writer.mow();

		foreach(SectionNode pat in templates.GetValueList())
		{
			writer.mov(string.Format(StringTable.GetString2(-231352366), pat.GetCachedName()), pat.GetIndexKey());
		}

		writer.mox();
		writer.mox();
	}

	public void AddAttributeRule(kg attribute, PageContentWriter page)
	{
	   this.AddRule(new TextBlockRecord(page, attribute));
	}

	public void AddTextRule(CircleShape windows, PageContentWriter page)
	{
		this.AddRule(new ButtonShape(page, windows));
	}

	public void AddShapeRule(aok showSheet, PageContentWriter page)
	{
		this.AddRule(new ShapeFieldRecord(page, showSheet));
	}

	public void SetDefaultRule(ShapeWriter2 gridRulerSettings)
	{
		this.hasDefaultRule = true;
		this.defaultRuleKey = gridRulerSettings.GetIndexKey();
	}

	private void AddRule(ShapeRecordBase childModelItem)
	{
		// The record is queued on its owner before the duplicate check, so it is queued even when
		// the check throws.
		childModelItem.GetOwner().QueueLinkTarget(childModelItem);
		
		if(rules.ContainsKey(childModelItem.GetLabel()))
		{
			throw new System.ArgumentException(StringTable.GetString2(-231352411));
		}
		rules.Add(childModelItem.GetLabel(), childModelItem);

	}

	readonly SortedList templates = new EntryMap();
	
	/// <summary>
	/// Dump the rules value
	/// </summary>
	/// <returns> the rules string</returns>
	private string BuildRulesText()
	{
		// Example: records with keys A and B and a default key D give the table prefix, then "A B
		// D ", then the table suffix.
		StringBuilder sb = new StringBuilder(StringTable.GetString2(-231352439));
		foreach(ShapeRecordBase item in rules.GetValueList())
		{
			sb.Append(item.GetIndexKey());
			sb.Append(' ');
		}

		if(hasDefaultRule)
		{
			sb.Append(defaultRuleKey);
			sb.Append(' ');
		}
		
		sb.Append(StringTable.GetString2(-231352446));
		return sb.ToString();
	}

	internal FontDescriptorWriter CreateRuleSet(TextMeasurer onePattern)
	{
		FontDescriptorWriter template = sheet.sxk().pav(onePattern);
		// Indexing by cached name means a template whose name already exists replaces the older
		// one.
		templates[template.GetCachedName()] = template;
		return template;
	}
}
