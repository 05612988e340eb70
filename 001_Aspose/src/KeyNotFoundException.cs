/*
 * A serializable exception with the usual constructors. The protected SerializationInfo
 * constructor lets the base class restore its message and inner exception during deserialization.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal class KeyNotFoundException : Exception
   {
   	public KeyNotFoundException()
   	{
   	}

   	public KeyNotFoundException(string message)
   		: base(message)
   	{
   	}

   	public KeyNotFoundException(string message, Exception innerException)
   		: base(message, innerException)
   	{
   	}

   	protected KeyNotFoundException(SerializationInfo info, StreamingContext context)
   		: base(info, context)
   	{
   	}
   }
