/// <summary>
/// Hands each float array to a HueColorMapper built on a BisectionSolver, passing null as the
/// second argument.
/// </summary>
internal sealed class PostProcessor
{
	private ColorOperation operation;

	private IVectorMath mapper;

	public PostProcessor()
	{
		operation = new BisectionSolver();
		mapper = new HueColorMapper(operation);
	}

	public void Process(float[] values)
	{
		mapper.Apply(values, null);
	}
}
