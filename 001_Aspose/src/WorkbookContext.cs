/*
 * Holds lookup tables shared while a workbook is filled from parsed style and text definitions.
 * Border and style definitions are registered by key, then turned into Border objects and style
 * indexes on demand and cached, so each key is built once. Two replacement maps rewrite strings by
 * plain substring substitution.
 */
using System;
using Aspose.Cells.Properties;
using Aspose.Cells;
using System.Collections;

internal sealed class WorkbookContext
{
	internal Workbook SourceWorkbook;

	/// <summary>
	/// Options copies everything, with wb given as both source and target.
	/// </summary>
	internal WorkbookContext(Workbook wb)
	{
		this.SourceWorkbook = wb;
		Options = new CopyOptions(CopyMode.CopyAll, wb, wb);
	}

	internal Hashtable Cache = new Hashtable();

	private Hashtable styleDefinitions = new Hashtable();
	private Hashtable borderDefinitions = new Hashtable();
	private Hashtable borderCache = new Hashtable();

	internal Hashtable Mappings = new Hashtable();
	internal Hashtable Lookup = new Hashtable();
	internal Hashtable Names = new Hashtable();
	internal Hashtable ReplaceBeforeMap = new Hashtable();
	internal Hashtable ReplaceAfterMap = new Hashtable();
	internal Hashtable Sheets = new Hashtable();

	internal Hashtable Indexes = new Hashtable();



	internal CopyOptions Options;

	/// <summary>
	/// Keys are applied in Hashtable enumeration order, which is unspecified, so text produced by
	/// one replacement can be matched again by a later key.
	/// </summary>
	internal string ApplyNameReplacements(string style1)
	{
		foreach (string ori_exname in ReplaceBeforeMap.Keys)
		{
			string replaceS = (string)ReplaceBeforeMap[ori_exname];
			style1 = style1.Replace(ori_exname, replaceS);
		}

		return style1;
	}

	internal string ApplyFormulaReplacements(string style1)
	{
		foreach (string ori_exname in ReplaceAfterMap.Keys)
		{
			string replaceS = (string)ReplaceAfterMap[ori_exname];
			style1 = style1.Replace(ori_exname, replaceS);
		}

		return style1;
	}

	internal void AddBorderDefinition(string key, PivotContext format)
	{
		borderDefinitions[key] = format;
	}

	/// <summary>
	/// The new Border is cached before it is configured, so repeat calls return that object. Dashed
	/// types need a non-empty dash list; otherwise width d gives Thin up to 1, Medium up to 2 and
	/// Thick above, so d = 1.5 gives Medium.
	/// </summary>
	internal Border GetBorder(string key)
	{
		Border ret = (Border)borderCache[key];
		if (ret != null)
		{
			return ret;
		}
		PivotContext format = (PivotContext)borderDefinitions[key];
		if (format == null || format.State == null)
		{
			return null;
		}

		PivotWriterState border = format.State;
		ret = new Border(null);
		borderCache[key] = ret;

		if (border.wun != null && border.wun.caed != null && border.wun.caed != StringTable.xjd(-301365065))
		{
			CellBorderType type = CellBorderType.None;
			double d = border.wuk;
			if (border.wun.caed == StringTable.xjd(-301286054))
			{
				// dashed
				if (border.wun.caee != null && border.wun.caee.Count > 0)
				{
					type = border.wul == StringTable.xjd(-301321971) ? CellBorderType.Dotted : CellBorderType.Dashed;
					if (d > 1.0 && type == CellBorderType.Dashed)
					{
						type = CellBorderType.MediumDashed;
					}
				}
			}
			else if (d <= 1)
			{
				type = CellBorderType.Thin;
			}
			else if (d <= 2)
			{
				type = CellBorderType.Medium;
			}
			else
			{
				type = CellBorderType.Thick;
			}
			ret.cbid(type);
		}
		if (border.wui)
		{
			ret.cbia.bfar(ColorType.RGB, border.wuo().ToArgb());
		}

		return ret;
	}

	/// <summary>
	/// Hashtable.Add throws ArgumentException if the key is already registered.
	/// </summary>
	internal void AddStyleDefinition(string key, CellStyleInfo str)
	{
		styleDefinitions.Add(key, str);
	}

	/// <summary>
	/// from is ignored; the stored style is returned unchanged.
	/// </summary>
	internal Style GetStyle(string oriStyle, string from)
	{
		CellStyleInfo str = (CellStyleInfo)styleDefinitions[oriStyle];
		if (str == null)
		{
			return null;
		}
		return str.biti;
	}

	/// <summary>
	/// Each definition caches three indexes, one per from case, with -1 meaning not yet computed.
	/// Each computation sets the shared style's Custom field before calling cjef, so Custom keeps
	/// the value from the latest computation.
	/// </summary>
	internal int GetStyleIndex(string oriStyle, string from)
	{
		if (oriStyle == null)
		{
			return -1;
		}
		CellStyleInfo str = (CellStyleInfo)styleDefinitions[oriStyle];
		if (str == null)
		{
			return -1;
		}
		if (from == StringTable.xjd(-301322208))
		{
			if (str.bito != -1)
			{
				return str.bito;
			}

			str.biti.Custom = (str.bitl == null) ? StringTable.xjd(-301321863) : str.bitl;
			str.bito = SourceWorkbook.Worksheets.cjef(str.biti);

			return str.bito;
		}
		if (from == StringTable.xjd(-301457252))
		{
			if (str.bitn != -1)
			{
				return str.bitn;
			}

			str.biti.Custom = str.bitk;
			str.bitn = SourceWorkbook.Worksheets.cjef(str.biti);

			return str.bitn;
		}

		if (str.bitm != -1)
		{
			return str.bitm;
		}

		str.biti.Custom = str.DisplayText;
		str.bitm = SourceWorkbook.Worksheets.cjef(str.biti);

		return str.bitm;
	}
}
