/*
 * Models a read-only keyframes rule. The constructor passes rule type 7 to the base and starts
 * with an empty rule list, and CSSText is produced by CssSerializer on every read. The CSSText
 * setter and the three string-taking methods throw NotSupportedException, and Name can be set only
 * from inside the assembly.
 */
using System;

internal sealed class CssRuleContainer : CssRule2, ICSSKeyframesRule, ICssRule
{
	public CssRuleContainer(Operand operand, ICssRule parent) : base(operand, parent, 7)
	{
		rules = new RuleList();
	}

	public override string CSSText
	{
		get
		{
			return CssSerializer.Serialize(this);
		}
		set
		{
			throw new NotSupportedException();
		}
	}

	public string Name
	{
		get
		{
			return name;
		}
		internal set
		{
			name = value;
		}
	}

	public ICssRuleList CSSRules => rules;

	public void Rename(string value)
	{
		throw new NotSupportedException();
	}

	public void AppendRule(string value)
	{
		throw new NotSupportedException();
	}

	public ICssKeyframeRule __nc464e5e7b3d097de8cbba768(string value)
	{
		throw new NotSupportedException();
	}

	public override Type GetTargetType()
	{
		return typeof(ICSSKeyframesRule);
	}

	private string name;

	private RuleList rules;
}
