/// <summary>
/// Processor whose end handler does nothing beyond what its base provides.
/// </summary>
internal class SectionElement : ProcessorBase
{
	public SectionElement(ParentContext parent, DisposableBase owner) : base(parent, owner)
	{
	}

	[ConditionalWrite(true)]
	protected override void OnEnd()
	{
	}
}
