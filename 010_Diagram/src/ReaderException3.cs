/*
 * Exception type with the four common constructors, including the protected serialization one that
 * forwards SerializationInfo to System.Exception.
 */
using System.Runtime.Serialization;
internal class ReaderException3 : System.Exception
{
    public ReaderException3()
    {
    }
    public ReaderException3(string message) : base(message)
    {
    }
    public ReaderException3(string message, System.Exception innerException) : base(message, innerException)
    {
    }
    protected ReaderException3(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
