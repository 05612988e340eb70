/// <summary>
/// On Execute, passes the segments of the context, read as a StringList, to GetState().bcpu.
/// </summary>
internal sealed class SyncStateHandler : GuardedOperation
{
	protected override void Execute()
	{
		StringList list = GetContext() as StringList;
		GetState().bcpu(list.GetSegments());
	}
}
