internal sealed class AttributeHandler : AttributeHandlerBase
{
	public override bool ApplyAttribute(AttributeContext context, AttributeSet attributes)
	{
		attributes.Add(AttributeFlag.Highlight);
		return false;
	}

	/// <summary>
	/// Clearing removes every flag in the set, not only Highlight.
	/// </summary>
	public override bool ClearAttribute(AttributeContext context, AttributeSet attributes)
	{
		attributes.Clear();
		return false;
	}
}
