/// <summary>
/// One process-wide instance holding two one-element int arrays whose values every caller shares.
/// </summary>
internal sealed class SharedCounters
{

	internal int[] indices = new int[1];
	internal int[] offsets = new int[1];

	private SharedCounters()
		{
		}

	private static readonly SharedCounters instance = new SharedCounters();

	public static SharedCounters GetInstance()
		{
			return instance;
		}
}
