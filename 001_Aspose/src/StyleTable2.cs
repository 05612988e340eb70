/*
 * Holds three kinds of formatting entries (format records, extended formats and a DXF style
 * collection) and copies them from another table. CopyAllFrom appends every source entry in order.
 * CopyExtendedFormat and CopyFormatRecord copy a single entry by index, reuse an equal entry if
 * one is already present, and return its index in this table. CopyExtendedFormat stores each
 * result in the copy options' DxfIndexMap, so repeat calls for one source index return the cached
 * result.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells;

internal sealed class StyleTable2
{
	internal List<TypedValue> FormatRecords;
	internal List<ConditionGroup> ExtendedFormats;
	internal DxfCollection StyleCollection;

	internal StyleTable2()
	{

		FormatRecords = new List<TypedValue>();
		ExtendedFormats = new List<ConditionGroup>();
		StyleCollection = new DxfCollection(null);
	}

	internal int CopyExtendedFormat(StyleTable2 source, int index, CopyOptions opts)
	{
		// A non-null entry means this source index was already copied under these options.
		object i = opts.MyDxfTable.DxfIndexMap[index];

		if (i != null)
		{
			return (int)i;
		}

		ConditionGroup capD = source.ExtendedFormats[index];

		ConditionGroup capD2 = new ConditionGroup();

		capD2.CopyFrom(source, this, capD, opts);

		// An equal group already here is reused; otherwise the copy is appended, so with 3 groups
		// and no match the result is 3.
		int res = FindExtendedFormat(capD2);
		if (res == -1)
		{
			res = ExtendedFormats.Count;
			ExtendedFormats.Add(capD2);
		}

		opts.MyDxfTable.DxfIndexMap[index] = res;

		return res;
	}

	internal int CopyFormatRecord(StyleTable2 source, int index, CopyOptions opts)
	{
		object o = opts.MyDxfTable.FormatIndexMap[index];
		if (o != null) return (int)o;
		TypedValue rh = source.FormatRecords[index];
		int i, j = -1;

		TypedValue v;

		// Kind, Text and Value must all match, and the first match wins.
		for (i = 0; i < FormatRecords.Count; i++)
		{
			v = FormatRecords[i];
			if (v.Kind == rh.Kind && v.Text == rh.Text && v.Value == rh.Value)
			{
				j = i;
				break;
			}
		}

		if (j == -1)
		{
			j = FormatRecords.Count;
			// The new record keeps the source Kind, as in CopyAllFrom.
			FormatRecords.Add(new TypedValue(rh.Text, rh.Kind, rh.Value));
		}

		return j;
	}

	/// <summary>
	/// Copys all the entries from source to the end of this table.
	/// </summary>
	/// <param name="source">Source table.</param>
	/// <param name="opts">CopyOptions for cell.</param>
	internal void CopyAllFrom(StyleTable2 source, CopyOptions opts)
	{
		int i;

		foreach (TypedValue r in source.FormatRecords)
		{
			FormatRecords.Add(new TypedValue(r.Text, r.Kind, r.Value));
		}


		for (i = 0; i < source.StyleCollection.Count; i++)
		{
			Style s = source.StyleCollection[i];
			Style n_s = new Style(opts.TargetBook.Worksheets);
			n_s.Copy(s, null);
			StyleCollection.Add(n_s);
		}

		StyleTable2 table = source;

		// Groups are appended without deduplication, so each lands at the previous count plus its
		// source index.
		for (i = 0; i < table.ExtendedFormats.Count; i++)
		{
			ConditionGroup ca = table.ExtendedFormats[i];
			ConditionGroup rule = new ConditionGroup();
			rule.CopyFrom(table, ca, opts);
			ExtendedFormats.Add(rule);
		}
	}

	/// <summary>
	/// Gets the index in collection for the entry. 
	/// </summary>
	/// <param name="group">Entry to find.</param>
	/// <returns>Index in the collection.</returns>
	internal int FindExtendedFormat(ConditionGroup group)
	{
		// Returns -1 when the list is empty or no group is the same.
		for (int i = 0; i < ExtendedFormats.Count; i++)
		{
			ConditionGroup ca = ExtendedFormats[i];
			if (group.IsSame(ca))
			{
				return i;
			}
		}
		return -1;
	}
}
