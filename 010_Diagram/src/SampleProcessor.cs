/// <summary>
/// Abstract range processor whose subclasses consume an array of samples and report a count.
/// </summary>
internal abstract class SampleProcessor : RangeProcessorBase
{
	public SampleProcessor(DualStack stack, RangeList ranges)
		: base(stack, ranges)
	{
	}

	public abstract void Process(double[] samples);

	public abstract int GetCount();
}
