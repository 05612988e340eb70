/// <summary>
/// Base for commands tied to a signature slot and a resource name, both fixed at construction.
/// </summary>
internal abstract class OperationBase : CommandBase
{
	protected readonly SignatureSlot owner;

	protected readonly string resourceName;

	protected OperationBase(SignatureSlot owner, string resourceName)
	{
		this.owner = owner;
		this.resourceName = resourceName;
	}

	public abstract void Run();
}
