/// <summary>
/// Holds a producer together with its arguments so the call can run later, and repeatedly, with the
/// same argument array.
/// </summary>
internal sealed class ArgumentInvoker2
{
    public delegate ByteArrayStream[] Producer(params object[] args);

    private readonly object[] arguments;

    private readonly Producer producer;

    public ArgumentInvoker2(Producer producer, params object[] arguments)
    {
        this.producer = producer;
        this.arguments = arguments;
    }

    public ByteArrayStream[] Execute()
    {
        // The stored array is passed as-is, so changes to its elements are seen by later calls.
        return producer(arguments);
    }
}
