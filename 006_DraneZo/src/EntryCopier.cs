/// <summary>
/// Copies each key and value of the context's EntryTable11 into the state through bcry, in the
/// table's enumeration order.
/// </summary>
internal sealed class EntryCopier : GuardedOperation
{
    protected override void Execute()
    {
        foreach (EntryTable11.TableEntry item in (GetContext() as EntryTable11).Entries())
        {
            GetState().bcry(item.GetKey(), item.GetValue());
        }
    }
}
