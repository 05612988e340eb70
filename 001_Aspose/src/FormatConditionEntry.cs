/// <summary>
/// Wraps one conditional-format condition and parses its formula source into a style record and a
/// value list. It assigns the given rule slot only when the parsed data passes a type-specific
/// check. IsRuleApplicable accepts only slots 0 to 2, and ComputeSize sums the parsed pieces.
/// </summary>
internal sealed class FormatConditionEntry
{
	internal Aspose.Cells.FormatCondition condition;
	internal CellExtensionData valueList;
	internal CellStyleRecord formulaData;
	internal int index;
	internal byte[] rawData;
	internal int ruleSlot = -1;

	internal FormatConditionEntry(int entryIndex, Aspose.Cells.FormatCondition formatCondition, int slot)
	{
		index = entryIndex;
		condition = formatCondition;
		switch (formatCondition.cfgr)
		{
		case Aspose.Cells.FormatConditionType.Expression:
		case Aspose.Cells.FormatConditionType.CellValue:
			ParseFormula();
			// The slot is kept when there is no formula record or when the record's bseg length
			// equals the length of cfgs.chzf().
			if (formulaData == null || formulaData.bseg == null || formulaData.bseg.Length == formatCondition.cfgs.chzf().Length)
			{
				ruleSlot = slot;
			}
			break;
		default:
			ParseFormula();
			rawData = formatCondition.cfhj();
			if (rawData != null)
			{
				ruleSlot = slot;
			}
			break;
		// ColorScale, DataBar and IconSet leave ruleSlot at -1, so IsRuleApplicable is false for
		// them.
		case Aspose.Cells.FormatConditionType.ColorScale:
		case Aspose.Cells.FormatConditionType.DataBar:
		case Aspose.Cells.FormatConditionType.IconSet:
			break;
		}
	}

	internal bool IsRuleApplicable()
	{
		if (ruleSlot > -1 && ruleSlot < 3)
		{
			return true;
		}
		return false;
	}

	internal bool IsDataRequired()
	{
		if (valueList != null)
		{
			return true;
		}
		Aspose.Cells.FormatConditionType cfgr = condition.cfgr;
		// The unsigned subtraction is true only for enum values 1 and 2, since values below 1 wrap
		// to large numbers.
		if ((uint)(cfgr - 1) <= 1u)
		{
			return false;
		}
		return true;
	}

	internal int ComputeSize()
	{
		int num = 4;
		if (formulaData != null)
		{
			num += formulaData.GetSize();
		}
		if (valueList != null)
		{
			num += 8 + ExtensionCodec.burs(valueList);
		}
		// The base is 4 bytes. With neither part present the result is 6, not 4.
		if (num > 4)
		{
			return num;
		}
		return 6;
	}

	private void ParseFormula()
	{
		if (condition.cfgs != null)
		{
			formulaData = new CellStyleRecord(condition.cfgs, false);
			valueList = new CellExtensionData();
			valueList.amry(condition.cfgs, false);
			// An empty list becomes null, so IsDataRequired and ComputeSize treat it as absent.
			if (valueList.Count < 1)
			{
				valueList = null;
			}
		}
	}
}
