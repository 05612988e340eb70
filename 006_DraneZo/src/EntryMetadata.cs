/*
 * Holds three strings and turns them into exactly two QualifiedName2 entries for GetTables, while
 * GetGlyphs always yields none.
 */
using System;
using System.Collections.Generic;

internal sealed class EntryMetadata : IBlockProvider
{
	private string fallback;
    private string value;
    private string description;

	internal string GetValue()
	{
		EntryMetadata p = this;
		return p.value;
	}

    internal void SetValue(string value)
    {
		this.value = value;
    }
    
	internal string GetFallback()
	{
		EntryMetadata p = this;
		return p.fallback;
	}

    internal void SetFallback(string value)
    {
		this.fallback = value;
    }
    
	internal string GetDescription()
	{
		EntryMetadata p = this;
		return p.description;
	}

    internal void SetDescription(string value)
    {
		this.description = value;
    }
    
	public QualifiedName2[] GetTables()
	{
		List<QualifiedName2> array = new List<QualifiedName2>();

		// A null value and an empty value both fall through to the fallback entry; only a
		// non-empty value gets the namespace and prefix.
		if (this.value != null && this.value.Length > 0)
		{
			QualifiedName2 modifiedDateCodeTag = new QualifiedName2(StringTable5.Lookup(-844728622), this.value);
			modifiedDateCodeTag.SetNamespace(StringTable5.Lookup(-844728615));
			modifiedDateCodeTag.SetPrefix(StringTable5.Lookup(-844728657));
			array.Add(modifiedDateCodeTag);
		}
		else
		{
			QualifiedName2 tag = new QualifiedName2(StringTable5.Lookup(-844728649), this.fallback);
			// The fallback entry gets an explicit empty prefix instead of a looked-up one.
			tag.SetPrefix(String.Empty);
			array.Add(tag);
		}

		// The description entry is appended after either branch, so the array always has two
		// elements, with the value-or-fallback entry first.
		array.Add(new QualifiedName2(StringTable5.Lookup(-844728643), StringTable5.Lookup(-844728507), this.description, string.Empty));

		return array.ToArray();
	}

	public ChildNode[] GetGlyphs()
	{
		return new ChildNode[0];
	}
}
