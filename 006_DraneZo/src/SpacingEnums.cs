/*
 * Keeps a paragraph's spacing before and after, their line counts and auto flags, plus line
 * spacing and its rule. ReadSprm fills these from binary property records, WriteAttributes emits
 * them as w: attributes for one side or both, and GetSheets lists every field as a name/value pair
 * whose names depend on the active namespace kind.
 */
using System;
using System.ComponentModel;

internal sealed class SpacingEnums : IStyleCatalog
{
	private EastAsianLayoutProperty beforeSpacing;

	private ExtensionList beforeLines;

	private BoolSetting beforeAuto;

	private EastAsianLayoutProperty afterSpacing;

	private ExtensionList afterLines;

	private BoolSetting afterAuto;

	private ScaledValue lineSpacing;

	/// <summary>
	/// NullValue means no rule has been read; a multiple line-spacing record leaves it this way.
	/// </summary>
	private SpacingEnums.WlineSpacingRuleValue lineSpacingRule = SpacingEnums.WlineSpacingRuleValue.NullValue;

	public SpacingEnums()
	{
	}

	public EastAsianLayoutProperty GetBeforeSpacing()
	{
		EastAsianLayoutProperty result = beforeSpacing;
		return result;
	}

	public void SetBeforeSpacing(EastAsianLayoutProperty value)
	{
		beforeSpacing = value;
	}

	public ExtensionList GetBeforeLines()
	{
		ExtensionList result = beforeLines;
		return result;
	}

	public void SetBeforeLines(ExtensionList value)
	{
		beforeLines = value;
	}

	public BoolSetting GetBeforeAuto()
	{
		BoolSetting result = beforeAuto;
		return result;
	}

	public void SetBeforeAuto(BoolSetting value)
	{
		beforeAuto = value;
	}

	public EastAsianLayoutProperty GetAfterSpacing()
	{
		EastAsianLayoutProperty result = afterSpacing;
		return result;
	}

	public void SetAfterSpacing(EastAsianLayoutProperty value)
	{
		afterSpacing = value;
	}

	public ExtensionList GetAfterLines()
	{
		ExtensionList result = afterLines;
		return result;
	}

	public void SetAfterLines(ExtensionList value)
	{
		afterLines = value;
	}

	public BoolSetting GetAfterAuto()
	{
		BoolSetting result = afterAuto;
		return result;
	}

	public void SetAfterAuto(BoolSetting value)
	{
		afterAuto = value;
	}

	public ScaledValue GetLineSpacing()
	{
		ScaledValue result = lineSpacing;
		return result;
	}

	public void SetLineSpacing(ScaledValue value)
	{
		lineSpacing = value;
	}

	public SpacingEnums.WlineSpacingRuleValue GetLineSpacingRule()
	{
		SpacingEnums.WlineSpacingRuleValue result = lineSpacingRule;
		return result;
	}

	public void SetLineSpacingRule(SpacingEnums.WlineSpacingRuleValue value)
	{
		lineSpacingRule = value;
	}

	/// <summary>
	/// Returns false and leaves every field unchanged for opcodes outside the five handled here.
	/// </summary>
	internal bool ReadSprm(BlockItem item)
	{
		bool flag = true;
		SprmCode code = (SprmCode)item.GetOperation().GetOpcode();
		switch (code)
		{
		case SprmCode.sprmPFDyaAfterAuto:
			// The auto flags come from the first operand byte only.
			SetAfterAuto(new BoolSetting(item.GetOperand()[0]));
			break;
		case SprmCode.sprmPFDyaBeforeAuto:
			SetBeforeAuto(new BoolSetting(item.GetOperand()[0]));
			break;
		case SprmCode.sprmPDyaBefore:
			// Before and after spacing are read as unsigned 16-bit values from operand offset 0.
			SetBeforeSpacing(new EastAsianLayoutProperty((uint) BitConverter.ToUInt16(item.GetOperand(), 0)));
			break;
		case SprmCode.sprmPDyaAfter:
			SetAfterSpacing(new EastAsianLayoutProperty((uint) BitConverter.ToUInt16(item.GetOperand(), 0)));
			break;
		case SprmCode.sprmPDyaLine:
		{
			// The operand carries the line value at offset 0 and a multiple flag at offset 2; the
			// magnitude is stored and, when the flag is not 1, the sign picks the rule. For
			// example, -240 with flag 0 stores 240 as Exact, 240 with flag 0 stores 240 as
			// At_least, and 360 with flag 1 stores 360 and keeps the previous rule.
			short lineValue = BitConverter.ToInt16(item.GetOperand(), 0);
			bool isMultiple = BitConverter.ToInt16(item.GetOperand(), 2) == 1;
			SetLineSpacing(new ScaledValue(Math.Abs(lineValue)));
			if (!isMultiple && lineValue <= 0)
			{
				SetLineSpacingRule(SpacingEnums.WlineSpacingRuleValue.Exact);
			}
			else if (!isMultiple && lineValue > 0)
			{
				SetLineSpacingRule(SpacingEnums.WlineSpacingRuleValue.At_least);
			}
			break;
		}
		default:
			flag = false;
			break;
		}
		return flag;
	}

	internal void WriteAttributes(ContentWriter writer, string side)
	{
		// The side argument selects which half to write: w:after skips the before attributes,
		// w:before skips the after ones, and any other value writes both; line spacing is written
		// in every case.
		if (side != "w:after")
		{
			if (beforeSpacing != null)
			{
				writer.WriteAttribute(new XmlAttribute2("w:before", NumberFormatting.FormatWithSpace(beforeSpacing.GetValue())));
			}
			if (beforeLines != null)
			{
				writer.WriteAttribute(new XmlAttribute2("w:beforeLines", NumberFormatting.FormatWithSpace(beforeLines.GetValue() * 0.12f)));
			}
			// An explicit 0 is written when the flag is missing or off; an enabled flag writes
			// nothing.
			if (beforeAuto == null || !beforeAuto.IsEnabled())
			{
				writer.WriteAttribute(new XmlAttribute2("w:beforeAutospacing", "0"));
			}
		}
		if (side != "w:before")
		{
			if (afterSpacing != null)
			{
				writer.WriteAttribute(new XmlAttribute2("w:after", NumberFormatting.FormatWithSpace(afterSpacing.GetValue())));
			}
			if (afterLines != null)
			{
				writer.WriteAttribute(new XmlAttribute2("w:afterLines", NumberFormatting.FormatWithSpace(afterLines.GetValue() * 0.12f)));
			}
			if (afterAuto == null || !afterAuto.IsEnabled())
			{
				writer.WriteAttribute(new XmlAttribute2("w:afterAutospacing", "0"));
			}
		}
		if (lineSpacing != null)
		{
			// At_least writes no w:line, Exact writes the stored value unchanged, and Auto or
			// NullValue scale it by 0.0956, so 240 becomes about 22.94.
			switch (lineSpacingRule)
			{
			case SpacingEnums.WlineSpacingRuleValue.At_least:
				break;
			case SpacingEnums.WlineSpacingRuleValue.Exact:
				writer.WriteAttribute(new XmlAttribute2("w:line", NumberFormatting.FormatWithSpace(lineSpacing.GetScaledValue())));
				break;
			default:
				writer.WriteAttribute(new XmlAttribute2("w:line", NumberFormatting.FormatFloat(lineSpacing.GetScaledValue() * 0.0956f)));
				break;
			}
		}
	}

	public NameValuePair2[] GetSheets()
	{
		// Always returns eight pairs, even for null fields; outside OpenXml some of the names
		// change.
		bool isOpenXml = NamespaceRegistry.Instance().GetKind() == NamespaceRegistry.NamespacesType.OpenXml;
		System.Collections.Generic.List<NameValuePair2> pairs = new System.Collections.Generic.List<NameValuePair2>();
		pairs.Add(new NameValuePair2("w:before", beforeSpacing));
		pairs.Add(new NameValuePair2((!isOpenXml) ? "beforeLines" : "w:beforeLines", beforeLines));
		pairs.Add(new NameValuePair2((!isOpenXml) ? "unknownBeforeAuto" : "beforeAutospacing", beforeAuto));
		pairs.Add(new NameValuePair2("w:after", afterSpacing));
		pairs.Add(new NameValuePair2((!isOpenXml) ? "afterLines" : "w:afterLines", afterLines));
		pairs.Add(new NameValuePair2((!isOpenXml) ? "after" : "w:afterAutospacing", afterAuto));
		pairs.Add(new NameValuePair2("w:line", lineSpacing));
		pairs.Add(NameValuePair2.FromEnum((!isOpenXml) ? "unknownLineRule" : "lineRule", lineSpacingRule));
		return pairs.ToArray();
	}

	public ChildNode2[] GetRules()
	{
		return new ChildNode2[0];
	}

	internal enum WlineSpacingRuleValue
	{
		[Description("auto")]
		Auto = 0,
		[Description("exact")]
		Exact = 1,
		[Description("atLeast")]
		At_least = 2,
		[Description("null value")]
		NullValue = 3,
	}
}
