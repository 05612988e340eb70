/*
 * A ReaderException3 subtype whose empty, message and serialization constructors only pass their
 * arguments to the base.
 */
using System.Runtime.Serialization;

internal sealed class ProcessingException3 : ReaderException3
{
    public ProcessingException3()
    {
    }

    public ProcessingException3(string message) : base(message)
    {
    }

    private ProcessingException3(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
