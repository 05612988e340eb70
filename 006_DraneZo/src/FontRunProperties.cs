/*
 * Holds four font names and a hint value for one run, fills the names from font sprm entries
 * through the session's font list, and gives them out as descriptors or writes the ASCII-slot name
 * to a container. TryApplyFontSprm is the only place that sets names from binary input and the
 * only place that raises isSet, which HasPadding then reports.
 */
using System;
using System.Collections.Generic;
using Aspose.Doc.ML;

internal sealed class FontRunProperties : TableCellBase, IResources
{
	private string asciiFontName;
	private string complexFontName;
	private string eastAsiaFontName;
	private string hansiFontName;
	/// <summary>
	/// Raised by the first sprm that TryApplyFontSprm handles and never cleared; the setters leave
	/// it unchanged.
	/// </summary>
	private bool isSet;
	/// <summary>
	/// Starts at WhintType.NullValue, so BuildEntries reports that value until SetHintType is
	/// called.
	/// </summary>
	private WhintType hintType = WhintType.NullValue;

	public WhintType GetHintType()
	{
		return this.hintType;
	}

	public void SetHintType(WhintType value)
	{
		this.hintType = value;
	}

	public string GetAsciiFontName()
	{
		return this.asciiFontName;
	}

	public void SetAsciiFontName(string value)
	{
		this.asciiFontName = value;
	}

	public string GetComplexFontName()
	{
		return this.complexFontName;
	}

	public void SetComplexFontName(string value)
	{
		this.complexFontName = value;
	}

	public string GetEastAsiaFontName()
	{
		return this.eastAsiaFontName;
	}

	public void SetEastAsiaFontName(string value)
	{
		this.eastAsiaFontName = value;
	}

	public string GetHansiFontName()
	{
		return this.hansiFontName;
	}

	public void SetHansiFontName(string value)
	{
		this.hansiFontName = value;
	}

	/// <summary>
	/// Returns false and changes nothing for any sprm other than the three font ones. For those,
	/// the first two bytes of the entry's data are read as an unsigned 16-bit index into the font
	/// list; on a little-endian host, bytes 03 00 select entry 3.
	/// </summary>
	internal bool TryApplyFontSprm(DocumentSession session, SprmEntry entry)
	{
		bool result = true;
		var sprm = (SprmOperation)entry.GetSprm().ewso();
		if (sprm != SprmOperation.sprmCRgFtc0)
		{
			if (sprm != SprmOperation.sprmCRgFtc1)
			{
				if (sprm != SprmOperation.sprmCRgFtc2)
				{
					result = false;
				}
				else
				{
					// sprmCRgFtc2 sets both the complex and the hansi name from the same font
					// entry.
					FontEntry2 fontEntry = session.GetTableWriter().dhqu().fzdi.cjfw()[(int)BitConverter.ToUInt16(entry.ToBytes(), 0)];
					this.complexFontName = fontEntry.GetPrimaryName();
					this.hansiFontName = fontEntry.GetPrimaryName();
				}
			}
			else
			{
				FontEntry2 fontEntry2 = session.GetTableWriter().dhqu().fzdi.cjfw()[(int)BitConverter.ToUInt16(entry.ToBytes(), 0)];
				this.eastAsiaFontName = fontEntry2.GetPrimaryName();
			}
		}
		else
		{
			FontEntry2 fontEntry3 = session.GetTableWriter().dhqu().fzdi.cjfw()[(int)BitConverter.ToUInt16(entry.ToBytes(), 0)];
			this.asciiFontName = fontEntry3.GetPrimaryName();
		}
		// Only a handled sprm marks the object as set; a false result leaves isSet as it was.
		if (result && !this.isSet)
		{
			this.isSet = true;
		}
		return result;
	}

	public bool HasPadding()
	{
		return this.isSet;
	}

	internal void WriteFontName(RtfContainer container, StyleCatalog2 catalog)
	{
		// Only the ASCII name is written; when it is null nothing is added, whatever the other
		// names hold.
		if (this.asciiFontName != null)
		{
			container.AddItem(new TextDefaults(StringDecoder2.GetString(1580726268), catalog.GetOptions().fxwx(this.asciiFontName)));
		}
	}

	public ItemDescriptor2[] BuildEntries()
	{
		List<ItemDescriptor2> list = new List<ItemDescriptor2>();
		// Entries come in a fixed order, hint first and then the four names, and null names are
		// still added.
		list.Add(ItemDescriptor2.CreateDescribed<WhintType>(StringDecoder2.GetString(1580719340), this.hintType));
		list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719329), this.asciiFontName));
		list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719349), this.complexFontName));
		list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719241), this.eastAsiaFontName));
		list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719262), this.hansiFontName));
		return list.ToArray();
	}

	public ItemDescriptor4[] BuildLinkEntries()
	{
		return new ItemDescriptor4[0];
	}
}
