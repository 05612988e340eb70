/*
 * An exception that carries an integer error code next to its message; the code is -1 unless a
 * constructor sets it. GetObjectData stores the code under one key from StringTable, and the
 * serialization constructor reads it back under the same key.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class CodedException : RenderException2
{

	#region Fields

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	protected readonly int ErrorCode = -1;

	#endregion




	#region Constructors

	public CodedException() { }

	public CodedException(string message) : base(message) { }

	public CodedException(string message, System.Exception innerException) : base(message, innerException) { }

	public CodedException(string message, System.Exception innerException, int ps) : base(message, innerException)
	{
		// -1 is the lowest accepted code; a lower code throws ArgumentException before anything is
		// stored.
		if (ps < -1)
		{
			throw new ArgumentException(StringTable.GetString(-301841618), StringTable.GetString(-301841647));
		}
		ErrorCode = ps;
	}

	protected CodedException(SerializationInfo info, StreamingContext context) : base(info, context)
	{
		// This key must match the one used in GetObjectData, or GetInt32 finds no value when
		// deserializing.
		ErrorCode = info.GetInt32(StringTable.GetString(-301273720));
	}


	#endregion

	#region Public methods

	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		base.GetObjectData(info, context);

		info.AddValue(StringTable.GetString(-301273720), ErrorCode);
	}

	#endregion

	public int GetErrorCode()
	{
		return ErrorCode;
	}
}
