/// <summary>
/// An ActionBase3 whose name is a string-table entry, whose one action passes itself to cqmx, and
/// whose two change handlers do nothing.
/// </summary>
internal sealed class DefaultBehavior : ActionBase3
{
	public override string __n515fe23f9c07c9aa8e58173e()
	{
		return StringTable5.Lookup(-844729540);
	}

	public override void __n212dd62aac8a6522608bf533()
	{
		cqmx(this);
	}

	public override void __ncd0261c9c5fa7ac89fd0507a(ChangeArgs args)
	{
	}

	public override void __n323a1c18ff666efbdd35f39f(ChangeArgs args)
	{
	}
}
