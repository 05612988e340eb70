/*
 * Holds string properties for one HTML node, each written through a setter that records a bit in
 * flags, so HasFlag can later tell whether a field was ever assigned. Two hashtables are created
 * lazily on first access through their getters. HasContent reports whether the rule carries any
 * Content text or any table entries. Setting Text also marks the owning node visible, and setting
 * Mode to one string-table value locks the rule.
 */
using Aspose.Cells;
using System.Collections;

internal sealed class AlignmentRule
{
	/// <summary>
	/// May be null; Text checks it before marking the node visible.
	/// </summary>
	internal HtmlNode Owner;

	internal string Title;

	internal string Heading;

	internal double[] ScaleValues;

	private string prefix;

	private string suffix;

	private string label;

	private string caption;

	private string hint;

	private string tooltip;

	private string comment;

	private string tag;

	private string source;

	/// <summary>
	/// Set to true by Mode when the value matches a string-table entry; nothing here sets it back
	/// to false.
	/// </summary>
	internal bool IsLocked;

	private string text;

	/// <summary>
	/// Bit set of FieldFlags values, one bit per setter that has run. Bits are only ever added, so
	/// a field set back to null still reads as set.
	/// </summary>
	internal int flags;

	private string mode;

	internal string Comment2;

	private string pattern;

	internal Style Style;

	private string template;

	private string alias;

	internal string Content;

	internal Hashtable PropertyTable;

	internal Hashtable ExtraTable;

	/// <summary>
	/// Starts at -1000, the same default that SetScaleValue passes to the length parser.
	/// </summary>
	internal double Scale = -1000d;

	internal AlignmentRule(HtmlNode owner)
	{
		Owner = owner;
	}

	internal string Caption()
	{
		return caption;
	}

	internal void Caption(string value)
	{
		caption = value;
		MarkChanged(FieldFlags.Caption);
	}

	internal string Hint()
	{
		return hint;
	}

	internal void Hint(string value)
	{
		hint = value;
		MarkChanged(FieldFlags.Hint);
	}

	internal string Label()
	{
		return label;
	}

	internal void Label(string value)
	{
		label = value;
		MarkChanged(FieldFlags.Label);
	}

	internal string Tooltip()
	{
		return tooltip;
	}

	internal void Tooltip(string value)
	{
		tooltip = value;
		MarkChanged(FieldFlags.Tooltip);
	}

	internal string Suffix()
	{
		return suffix;
	}

	internal void Suffix(string value)
	{
		suffix = value;
		MarkChanged(FieldFlags.Suffix);
	}

	internal string Prefix()
	{
		return prefix;
	}

	internal void Prefix(string value)
	{
		prefix = value;
		MarkChanged(FieldFlags.Prefix);
	}

	internal string Comment()
	{
		return comment;
	}

	internal void Comment(string value)
	{
		comment = value;
		MarkChanged(FieldFlags.Comment);
	}

	internal string Tag()
	{
		return tag;
	}

	internal void Tag(string value)
	{
		tag = value;
		MarkChanged(FieldFlags.Tag);
	}

	internal string Source()
	{
		return source;
	}

	internal void Source(string value)
	{
		source = value;
		MarkChanged(FieldFlags.Source);
	}

	internal string Mode()
	{
		return mode;
	}

	internal void Mode(string value)
	{
		mode = value;
		// Ordinal string equality, so a value in a different case does not lock the rule; once
		// locked, a later mode keeps IsLocked true.
		if (value == StringTable.xjd(-301365065))
		{
			IsLocked = true;
		}
		MarkChanged(FieldFlags.Mode);
	}

	internal string Pattern()
	{
		return pattern;
	}

	internal void Pattern(string value)
	{
		pattern = value;
		MarkChanged(FieldFlags.Pattern);
	}

	internal string Template()
	{
		return template;
	}

	internal void Template(string value)
	{
		template = value;
		MarkChanged(FieldFlags.Template);
	}

	internal string Alias()
	{
		return alias;
	}

	internal void Alias(string value)
	{
		alias = value;
		MarkChanged(FieldFlags.Alias);
	}

	/// <summary>
	/// Creates an empty table on first call, so callers never receive null.
	/// </summary>
	internal Hashtable PropertyTableGetter()
	{
		if (PropertyTable == null)
		{
			PropertyTable = new Hashtable();
		}
		return PropertyTable;
	}

	/// <summary>
	/// Replaces the table outright; passing null makes the next ExtraTableGetter call create a
	/// fresh empty one.
	/// </summary>
	internal void SetExtraTable(Hashtable table)
	{
		ExtraTable = table;
	}

	internal Hashtable ExtraTableGetter()
	{
		if (ExtraTable == null)
		{
			ExtraTable = new Hashtable();
		}
		return ExtraTable;
	}

	internal void AssignExtraTable(Hashtable table)
	{
		ExtraTable = table;
	}

	internal string Text()
	{
		return text;
	}

	internal void Text(string value)
	{
		text = value;
		// Only the owner's visibility changes here; a null owner is skipped.
		if (Owner != null)
		{
			Owner.IsVisible = true;
		}
		MarkChanged(FieldFlags.Text);
	}

	/// <summary>
	/// Creates a four-slot array on first use, so index must be 0 to 3 or the write throws. Slots
	/// not yet set hold 0, not -1000.
	/// </summary>
	private void SetScaleValue(int index, string value)
	{
		if (ScaleValues == null)
		{
			ScaleValues = new double[4];
		}
		ScaleValues[index] = CssValueFormatter.ParseLengthValue(-1000d, value, -1);
	}

	/// <summary>
	/// Adds the key or overwrites its value; each call goes through the getter, so the table exists
	/// first.
	/// </summary>
	internal void SetEntry(string key, string value)
	{
		if (ExtraTableGetter().ContainsKey(key))
		{
			ExtraTableGetter()[key] = value;
			return;
		}
		ExtraTableGetter().Add(key, value);
	}

	/// <summary>
	/// A null table counts as equal to an empty one. Values are compared with != on object, which
	/// is reference equality, so equal strings held in different instances count as different.
	/// </summary>
	private bool TablesEqual(Hashtable first, Hashtable second)
	{
		if (first == null)
		{
			return second == null || second.Count == 0;
		}
		if (second == null)
		{
			return first == null || first.Count == 0;
		}
		if (first.Count != second.Count)
		{
			return false;
		}
		foreach (DictionaryEntry entry in first)
		{
			if (!second.ContainsKey(entry.Key))
			{
				return false;
			}
			if (second[entry.Key] != entry.Value)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// True if Content is non-empty or either table has entries; e.g. Content null, ExtraTable
	/// empty and PropertyTable with one entry gives true.
	/// </summary>
	internal bool HasContent()
	{
		if (string.IsNullOrEmpty(Content))
		{
			if (ExtraTable == null || ExtraTable.Count <= 0)
			{
				return PropertyTable != null && PropertyTable.Count > 0;
			}
		}
		return true;
	}

	public bool HasFlag(FieldFlags flag)
	{
		return (flags & (int)flag) != 0;
	}

	internal void MarkChanged(FieldFlags flag)
	{
		flags |= (int)flag;
	}
}
