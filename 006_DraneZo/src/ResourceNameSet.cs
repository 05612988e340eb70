/*
 * Keeps a set of names, stored as dictionary keys equal to their values. The names come from label
 * items that the owner's text layout yields for a cursor, from a slash-separated line, or from
 * arrays. The set can be tested against a cursor or another set, written out as a string object,
 * and registered with the owner's resource registry.
 */
using System;
using System.Text;

internal sealed class ResourceNameSet
{
	private TextMeasurer7 owner;

	private DefaultValueDictionary<String, String> names = new DefaultValueDictionary<String, String>();

	public ResourceNameSet(TextMeasurer7 owner)
	{
		this.owner = owner;
	}

	public ResourceNameSet(TextMeasurer7 owner, ITextCursor cursor)
	{
		this.owner = owner;
		this.Parse(cursor);
	}

	public Boolean ContainsAll(ITextCursor cursor)
	{
		foreach (GlyphInfo item in this.owner.GetTextLayout().GetItems(cursor))
		{
			LabelValue2 label = item as LabelValue2;
			// Items that are not LabelValue2 are ignored, so a cursor with no labels yields true.
			if (label != null && !this.names.ContainsKey(label.GetText()))
			{
				return false;
			}
		}
		return true;
	}

	public void RegisterFrom(ITextCursor cursor)
	{
		foreach (GlyphInfo item in this.owner.GetTextLayout().GetItems(cursor))
		{
			LabelValue2 label = item as LabelValue2;
			if (label == null)
			{
				continue;
			}
			if (!this.names.ContainsKey(label.GetText()))
			{
				this.names.Add(label.GetText(), label.GetText());
			}
		}
		// Registration follows the additions and happens on every call.
		this.owner.GetResourceRegistry().Register(this);
	}

	public void AddFrom(ITextCursor cursor)
	{
		foreach (GlyphInfo item in this.owner.GetTextLayout().GetItems(cursor))
		{
			LabelValue2 label = item as LabelValue2;
			if (label == null)
			{
				continue;
			}
			if (!this.names.ContainsKey(label.GetText()))
			{
				this.names.Add(label.GetText(), label.GetText());
			}
		}
	}

	public void AddItem(GlyphInfo item)
	{
		this.owner.GetTextLayout();
		LabelValue2 label = item as LabelValue2;
		if (label != null)
		{
			if (!this.names.ContainsKey(label.GetText()))
			{
				this.names.Add(label.GetText(), label.GetText());
			}
		}
	}

	public ITextCursor ToSpec()
	{
		StringBuilder builder = new StringBuilder();
		foreach (String key in this.names.Keys)
		{
			builder.AppendFormat(StringDecoder2.GetString(1580293588), key);
		}
		// Each key is formatted in turn, one fixed text is removed from the joined result, and the
		// owner is cast to DocumentContext.
		return PdfObjectFactory.CreateStringObjectFromText(builder.ToString().Replace(StringDecoder2.GetString(1581146983), String.Empty), (DocumentContext)this.owner);
	}

	public Boolean ContainsAllKeysOf(ResourceNameSet other)
	{
		foreach (String key in other.names.Keys)
		{
			// One fixed key in the other set is skipped.
			if (!(key != StringDecoder2.GetString(1580668227)))
			{
				continue;
			}
			if (!this.names.ContainsKey(key))
			{
				return false;
			}
		}
		return true;
	}

	public Boolean ContainsKey(String key)
	{
		return this.names.ContainsKey(key);
	}

	/// <summary>
	/// Adds with no duplicate check, and skips items that are not labels.
	/// </summary>
	public void AddItems(GlyphInfo[] items)
	{
		foreach (GlyphInfo item in items)
		{
			LabelValue2 label = item as LabelValue2;
			if (label == null)
			{
				continue;
			}
			this.names.Add(label.GetText(), label.GetText());
		}
	}

	public void AddNames(String[] values)
	{
		foreach (String value in values)
		{
			// As in AddItems, each value is added without a ContainsKey check.
			this.names.Add(value, value);
		}
	}

	private void Parse(ITextCursor cursor)
	{
		// Reads one line: /A/B/A splits into empty, A, B, A and keeps A and B, because empty parts
		// and repeats are skipped. The dictionary is replaced, not merged.
		String[] parts = cursor.ReadLine().Split(new Char[]
		{
			'/'
		});
		this.names = new DefaultValueDictionary<String, String>();
		foreach (String part in parts)
		{
			if (part != String.Empty && !this.names.ContainsKey(part))
			{
				this.names.Add(part, part);
			}
		}
	}
}
