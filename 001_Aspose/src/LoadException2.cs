/*
 * An IOException subtype with four constructors, each passing its arguments straight to
 * IOException, including the protected serialization constructor.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

[Serializable]
class LoadException2 : IOException
{
    public LoadException2()
    {
    }
    public LoadException2(string message)
        : base(message)
    {
    }
    public LoadException2(string message, Exception inner)
        : base(message, inner)
    {
    }
    protected LoadException2(SerializationInfo info, StreamingContext context)
        : base(info, context)
    { }
}
