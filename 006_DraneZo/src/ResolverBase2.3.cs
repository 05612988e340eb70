/// <summary>
/// Abstract factory creating an ITaskExecutor from a CodeEntry.
/// </summary>
internal abstract class ResolverBase2
{
	internal abstract ITaskExecutor CreateRunner(CodeEntry value);
}
