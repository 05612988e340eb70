/*
 * Serializable exception deriving from ProcessingException7, with the usual four constructors
 * (including the protected deserialization one), each forwarding to the base.
 */
using System;
using System.Runtime.Serialization;

#nullable disable
[Serializable]
internal sealed class DocumentException : ProcessingException7
{
  public DocumentException()
  {
  }

  public DocumentException(string message)
    : base(message)
  {
  }

  public DocumentException(string message, Exception innerException)
    : base(message, innerException)
  {
  }

  protected DocumentException(SerializationInfo info, StreamingContext context)
    : base(info, context)
  {
  }
}
