/// <summary>
/// Registers with its owner after the base attach logic runs, unregisters after the base detach
/// logic runs, and reports a fixed priority of 42.
/// </summary>
internal sealed class AttachableItem : AttachableBase
{
	internal override void OnAttached()
	{
		base.OnAttached();
		GetOwner().Register(this);
	}

	internal override void OnDetached()
	{
		base.OnDetached();
		GetOwner().Unregister(this);
	}

	public override string GetTypeName()
	{
		return StringDecoder2.GetString(1580672034);
	}

	public override int GetPriority()
	{
		return 42;
	}
}
