/*
 * An IOException subtype raised for malformed archive data, with the usual message and
 * inner-exception constructors plus the protected one that restores state from SerializationInfo.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

[Serializable]
internal class ArchiveFormatException : IOException
{
  public ArchiveFormatException()
  {
  }

  public ArchiveFormatException(string message) : base(message)
  {
  }

  public ArchiveFormatException(string message, Exception innerException) : base(message, innerException)
  {
  }

  protected ArchiveFormatException(SerializationInfo info, StreamingContext context) : base(info, context)
  {
  }
}
