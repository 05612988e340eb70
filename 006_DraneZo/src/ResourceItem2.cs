/// <summary>
/// End-tag token that takes its owning OutlineTree from the scope on Initialize. Validation reports
/// a missing or empty name attribute and, under strict options only, a null target; name and target
/// are registered with the handlers either way. Only one looked-up attribute name is value-checked,
/// and the sort order is 70.
/// </summary>
internal sealed class ResourceItem2 : EndTagToken
{
	protected OutlineTree Owner;

	public override void Initialize(ChainedScope scope)
	{
		base.Initialize(scope);
		Owner = scope.GetJat();
	}

	public OutlineTree GetOwner()
	{
		return Owner;
	}

	internal override void ValidateName()
	{
		if (string.IsNullOrEmpty(GetNameAttribute()))
		{
			ReportMissing(StringTable5.Lookup(-844729556));
		}
		GetHandlers().RegisterName(this);
	}

	internal override void ValidateTarget()
	{
		if (Target == null && GetOptions().IsStrict())
		{
			ReportError(StringTable5.Lookup(-843834086));
		}
		GetHandlers().RegisterTarget(this);
	}

	internal override void CheckAttribute(IRange range, string name, string value)
	{
		if (StringTable5.Lookup(-844714396).Equals(name) && !IsValidValue(name, value))
		{
			ReportInvalidAttribute(range, name, value);
		}
	}

	public override string GetKind()
	{
		return StringTable5.Lookup(-844729979);
	}

	public override int GetSortOrder()
	{
		return 70;
	}
}
