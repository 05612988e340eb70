/*
 * Builds a report element from named attributes read off its dvit collection at construction. It
 * keeps three optional names and an integer weight, and it registers itself with its parent rule
 * group when the second name is present. CheckEligibility later filters the node against three
 * switches using those stored values.
 */
using System;

internal sealed class FieldNodeBase : ReportElement
{
	private string primaryName;

	private string secondaryName;

	private string tertiaryName;

	private int weight;

	private LimitedRuleGroup ruleGroup;

	public FieldNodeBase(ReportElement parent, StringTable10 table, string name)
		: base(parent, table, name)
	{
		if (base.dvit[StringDecoder2.GetString(1580716958)] != null)
		{
			secondaryName = base.dvit[StringDecoder2.GetString(1580716958)] as string;
		}
		// The parent must be a LimitedRuleGroup, or this cast throws InvalidCastException.
		ruleGroup = (LimitedRuleGroup)(object)parent;
		if (secondaryName != null)
		{
			ruleGroup.AddRule(this);
		}
		// Weight stays 0 unless the attribute exists and ParseIntegerRounded does not return
		// int.MinValue for it.
		if (base.dvit.Contains(StringDecoder2.GetString(1580694903)) && ValueConverter5.ParseIntegerRounded(base.dvit[StringDecoder2.GetString(1580694903)] as string) != int.MinValue)
		{
			weight = Convert.ToInt32(base.dvit[StringDecoder2.GetString(1580694903)]);
		}
		if (base.dvit.Contains(StringDecoder2.GetString(1580716657)))
		{
			tertiaryName = base.dvit[StringDecoder2.GetString(1580716657)] as string;
		}
		if (base.dvit.Contains(StringDecoder2.GetString(1580694892)))
		{
			primaryName = base.dvit[StringDecoder2.GetString(1580694892)] as string;
		}
	}

	public override void EmitEnd()
	{
		LoadBindings(this);
	}

	public override void __n50b323796cabb963a867b9cc(LayoutNode6 painter)
	{
		Painter = painter;
	}

	public string GetPrimaryName()
	{
		return primaryName;
	}

	public string GetSecondaryName()
	{
		return secondaryName;
	}

	public override string ElementName()
	{
		return StringDecoder2.GetString(1580716633);
	}

	public string GetTertiaryName()
	{
		return tertiaryName;
	}

	public int GetWeight()
	{
		return weight;
	}

	/// <summary>
	/// Each switch chooses which value is rejected. With secondOption true, a weight of 94 or 55
	/// fails; with it false, only 38 fails, so weight 38 passes when secondOption is true. The
	/// first and third switches do the same for the tertiary and primary names against fixed
	/// strings. Any one rejection returns false.
	/// </summary>
	public bool CheckEligibility(bool firstOption, bool secondOption, bool thirdOption)
	{
		if (secondOption)
		{
			if (weight == 94)
			{
				return false;
			}
			if (weight == 55)
			{
				return false;
			}
		}
		else if (weight == 38)
		{
			return false;
		}
		if (firstOption)
		{
			if (tertiaryName == StringDecoder2.GetString(1580684365))
			{
				return false;
			}
		}
		else if (tertiaryName == StringDecoder2.GetString(1580684358))
		{
			return false;
		}
		if (thirdOption)
		{
			if (primaryName == StringDecoder2.GetString(1580684379))
			{
				return false;
			}
		}
		else if (primaryName == StringDecoder2.GetString(1580684396))
		{
			return false;
		}
		return true;
	}
}
