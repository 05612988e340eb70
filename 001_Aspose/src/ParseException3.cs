/*
 * IOException subtype that adds no members. Its four constructors forward a message, an inner
 * exception or serialization data to the base.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

[global::System.Serializable]
internal sealed class ParseException3 : IOException
{
	public ParseException3()
	{
	}

	public ParseException3(string message)
		: base(message)
	{
	}

	public ParseException3(string message, Exception inner)
		: base(message, inner)
	{
	}

	private ParseException3(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}
