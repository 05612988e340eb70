/*
 * The exception BinaryPatcher throws for bad record lengths, a ParseException whose constructors
 * all pass their arguments to the base.
 */
#nullable disable
using System;

[Serializable]
internal sealed class PatchException : ParseException
{
    public PatchException()
        : base()
    {
    }

    public PatchException(string message)
        : base(message)
    {
    }

    public PatchException(string message, Exception inner)
        : base(message, inner)
    {
    }

    private PatchException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(info, context)
    {
    }
}
