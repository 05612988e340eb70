/*
 * Defines a serializable exception that carries a short code stored in one byte. Every public
 * constructor funnels into the four-argument one, which builds the message from the code and
 * optional text and then rejects codes bhlv refuses. The code survives serialization under one
 * StringTable key, written by GetObjectData and read back by the serialization constructor.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ShortCodeException : BaseError
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected readonly byte ErrorCode;

	public ShortCodeException(short code)
		: this(code, null, null)
	{
	}

	public ShortCodeException(short code, string message)
		: this(code, message, null)
	{
	}

	public ShortCodeException(short code, Exception innerException)
		: this(code, null, innerException)
	{
	}

	public ShortCodeException(short code, string message, Exception innerException)
		: base(BuildMessage(code, message), innerException)
	{
		// The base constructor has already run by the time this check happens.
		if (!BinaryHelper3.bhlv(code))
		{
			throw new ArgumentOutOfRangeException(StringTable.xjd(-301648803));
		}
		// The byte cast keeps only the low eight bits of the code.
		ErrorCode = (byte)code;
	}

	protected ShortCodeException(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		ErrorCode = info.GetByte(StringTable.xjd(-301648822));
	}

	private static string BuildMessage(short code, string message)
	{
		string text = CodeFormatter.bgpx(code);
		if (message != null)
		{
			// A StringTable separator goes between the formatted code and the message.
			text = text + StringTable.xjd(-301374025) + message;
		}
		return text;
	}

	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		base.GetObjectData(info, context);
		info.AddValue(StringTable.xjd(-301648822), ErrorCode);
	}

	public short GetErrorCode()
	{
		return ErrorCode;
	}
}
