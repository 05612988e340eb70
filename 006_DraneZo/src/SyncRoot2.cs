/// <summary>
/// Holds one shared object exposed for use as a lock target.
/// </summary>
internal static class SyncRoot2
{
	public static readonly object Lock = new object();
}
