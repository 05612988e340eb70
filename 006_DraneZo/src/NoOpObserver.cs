/// <summary>
/// An event sink whose two handlers ignore their argument and return.
/// </summary>
internal struct NoOpObserver : IEventSink2
{
    public void __n44c8de9c461add7557e5ee1b(
        uai a)
    {
    }

    public void __n7049bfce13e6ef3dd7985765(
        lse a)
    {
    }
}
