/*
 * Exception type derived from RenderException2 that offers the four standard constructors,
 * including the serialization one, each passing its arguments straight to the base.
 */
using System;

[Serializable]
internal class ExceptionBase : RenderException2
{
    public ExceptionBase()
    {
    }

    public ExceptionBase(string info)
        : base(info)
    {
    }

    public ExceptionBase(string info, Exception ex)
        : base(info, ex)
    {
    }

    protected ExceptionBase(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(info, context)
    {
    }
}
