/// <summary>
/// Holds a rule list and a context in readonly fields. Instances are made only through Create,
/// which calls the private constructor that fixes the base kind to 1.
/// </summary>
internal sealed class ValueBinding3 : KindedElement
{
	public static ValueBinding3 Create(RuleList2 source, Context3 context)
	{
		return new ValueBinding3(source, context);
	}

	private ValueBinding3(RuleList2 source, Context3 context) : base((DescriptorKind)1)
	{
		this.source = source;
		this.context = context;
	}

	internal Context3 GetContext()
	{
		return context;
	}

	internal RuleList2 GetSource()
	{
		return source;
	}

	private readonly RuleList2 source;

	private readonly Context3 context;
}
