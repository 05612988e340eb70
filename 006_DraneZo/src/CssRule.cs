/// <summary>
/// Abstract base for a style-sheet rule that holds its parent sheet, an optional parent rule and a
/// fixed rule type code. Two rules are equal when they have the same type and the same CSSText. The
/// constructor casts the parent sheet to Operand, so it must be that type or null. SetParents can
/// later point both parent links elsewhere.
/// </summary>
internal abstract class CssRule : BrushBase4, ICssRule, IValueHolder7<CssRule>, System.ICloneable
{
	private Operand styleSheet;

	private ICssRule ownerRule;

	private readonly short ruleType;

	public abstract string CSSText { get; set; }

	public short Type => ruleType;

	protected CssRule(ICssStyleSheet parent, ICssRule parentRule, short type)
	{
		styleSheet = (Operand)parent;
		ownerRule = parentRule;
		ruleType = type;
	}

	internal Operand GetStyleSheet()
	{
		return styleSheet;
	}

	public ICssStyleSheet ParentStyleSheet => styleSheet;

	public ICssRule ParentRule => ownerRule;

	protected bool SameContent(CssRule rule)
	{
		// object.Equals is used so that two rules whose CSSText is null still count as the same
		// content.
		if (object.Equals(CSSText, rule.CSSText))
		{
			return ruleType == rule.ruleType;
		}
		return false;
	}

	public override int GetHashCode()
	{
		// The text hash, or 0 when CSSText is null, is multiplied by 397 and XORed with the type,
		// so rules equal under Equals get the same hash.
		return (CSSText?.GetHashCode() ?? 0) * 397 ^ ruleType.GetHashCode();
	}

	object System.ICloneable.Clone()
	{
		return this.GetValue();
	}

	/// <summary>
	/// MemberwiseClone makes a shallow copy, so the clone shares the parent sheet and parent rule
	/// until SetParents is called on it.
	/// </summary>
	public virtual CssRule GetValue()
	{
		return (CssRule)MemberwiseClone();
	}

	public static bool operator ==(CssRule a, CssRule b)
	{
		return object.Equals(a, b);
	}

	public static bool operator !=(CssRule a, CssRule b)
	{
		return !object.Equals(a, b);
	}

	public override bool Equals(object obj)
	{
		CssRule other = obj as CssRule;
		if ((object)other != null)
		{
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			if (other.Type != Type)
			{
				return false;
			}
			return SameContent(other);
		}
		return false;
	}

	public override System.Type ParentRuleType()
	{
		return typeof(ICssRule);
	}

	internal void SetParents(Operand parent, ICssRule parentRule)
	{
		styleSheet = parent;
		ownerRule = parentRule;
	}
}
