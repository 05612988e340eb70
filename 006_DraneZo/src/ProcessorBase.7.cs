/// <summary>
/// Attachable root that subclasses extend to process a given input.
/// </summary>
internal abstract class ProcessorBase : IAttachableRoot
{
	internal abstract void Process(IProcessInput input);
}
