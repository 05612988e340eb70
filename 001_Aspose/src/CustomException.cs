/*
 * Exception type with the usual four constructors, each passing its arguments straight to
 * ExceptionBase.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class CustomException : ExceptionBase
{
    public CustomException()
    {
    }

    public CustomException(string message) : base(message)
    {
    }

    public CustomException(string message, Exception innerException) : base(message, innerException)
    {
    }

    /// <summary>
    /// Lets binary serialization rebuild the exception from SerializationInfo.
    /// </summary>
    private CustomException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
