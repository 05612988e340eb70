/*
 * Describes one conditional-format style as a style index plus format-record entries, and turns it
 * on demand into a differential-format index cached in dxfIndex. ResolveDxfIndex builds a Style
 * from the referenced style, overlays custom or numeric formats from the matching format records,
 * and registers the result in the workbook's Dxfs. CopyStyleFrom remaps the indices into another
 * style table, while CloneFrom and SameAs work on the stored indices as they are.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells;

internal sealed class ConditionGroup
{
	internal ConditionGroup()
	{
		this.dxfIndex = -1;
		this.styleIndex = -1;
		this.entries = new List<ParseContext2>();
	}

	internal int ResolveDxfIndex(WorksheetCollection worksheets)
	{
		// A resolved index is reused, so changes to styleIndex or entries after the first call are
		// not reflected.
		if (this.dxfIndex != -1)
		{
			return this.dxfIndex;
		}
		if (this.styleIndex == -1)
		{
			return -1;
		}
		Style style = new Style(worksheets);
		style.Copy(worksheets.cjgo().btbm.bqhp().StyleCollection[this.styleIndex]);
		foreach (ParseContext2 entry in this.entries)
		{
			TypedValue value = worksheets.cjgo().btbm.bqhp().FormatRecords[entry.LineNumber];
			// Only format records whose text equals this fixed string affect the style: Custom
			// takes the entry's text as is, and Number parses it as an integer.
			if (value.Text == StringTable.xjd(-300958370))
			{
				if (value.agob == DataCategory.Custom)
				{
					style.Custom = entry.SourceText;
				}
				else if (value.agob == DataCategory.Number)
				{
					style.Number = NumberFormatter.ParseInt(entry.SourceText);
				}
			}
		}
		this.dxfIndex = worksheets.Dxfs.cexy(style, worksheets);
		return this.dxfIndex;
	}

	internal void CopyStyleFrom(StyleTable2 source, StyleTable2 target, ConditionGroup other, CopyOptions options)
	{
		if (other.styleIndex != -1)
		{
			// The options map remembers each source style index already copied, so a repeated
			// source index maps to one target style instead of adding duplicates.
			object value = options.cdab.appw[other.styleIndex];
			if (value != null)
			{
				this.styleIndex = (int)value;
			}
			else
			{
				Style style = source.StyleCollection[other.styleIndex];
				this.styleIndex = target.StyleCollection.cexy(style, options.cczm.Worksheets);
				options.cdab.appw[other.styleIndex] = this.styleIndex;
			}
		}
		this.entries = new List<ParseContext2>();
		foreach (ParseContext2 entry in other.entries)
		{
			int index = target.CopyFormatRecord(source, entry.LineNumber, options);
			this.entries.Add(new ParseContext2
			{
				LineNumber = index,
				SourceText = entry.SourceText
			});
		}
	}

	/// <summary>
	/// Indices are copied unchanged, so they stay valid only against the same style table.
	/// </summary>
	internal void CloneFrom(StyleTable2 table, ConditionGroup other, CopyOptions options)
	{
		this.styleIndex = other.styleIndex;
		this.entries = new List<ParseContext2>();
		foreach (ParseContext2 entry in other.entries)
		{
			this.entries.Add(new ParseContext2
			{
				LineNumber = entry.LineNumber,
				SourceText = entry.SourceText
			});
		}
	}

	/// <summary>
	/// Entries must match pairwise in order, and dxfIndex is not compared.
	/// </summary>
	internal bool SameAs(ConditionGroup other)
	{
		if (this.styleIndex != other.styleIndex)
		{
			return false;
		}
		if (this.entries.Count != other.entries.Count)
		{
			return false;
		}
		for (int i = 0; i < this.entries.Count; i++)
		{
			ParseContext2 entry = this.entries[i];
			ParseContext2 otherEntry = other.entries[i];
			if (entry.LineNumber != otherEntry.LineNumber || entry.SourceText != otherEntry.SourceText)
			{
				return false;
			}
		}
		return true;
	}

	internal int styleIndex;

	internal List<ParseContext2> entries;

	/// <summary>
	/// -1 means not yet resolved.
	/// </summary>
	internal int dxfIndex;
}
