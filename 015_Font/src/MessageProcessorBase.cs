/*
 * Base for processors that walk an encoded byte segment: the constructor gives each instance its
 * own operand stack and helper objects, and Process asks the subclass for a cursor, then hands
 * each position to HandleMessage until MoveNext returns false. Any exception raised during the
 * walk comes out as a CharStringException with the original inside. Features that are not
 * supported are reported once per processor type and message, through a static dictionary shared
 * by all instances.
 */
using System;
using System.Collections.Generic;
using Aspose.Font.Cff.CharStrings;
using Aspose.Font.Cff.Dicts;
using Aspose.Font.Cff.Items;
using Aspose.Font.Sources;
using Aspose.Font.Type1;

internal abstract class MessageProcessorBase : CharStringContext
{
	public delegate void CompletionCallback();

	/// <summary>
	/// Keys are the processor's full type name followed by the message, so each pair is reported
	/// once for as long as this static field lives, whatever the number of instances.
	/// </summary>
	private static Dictionary<string, string> reportedMessages = new Dictionary<string, string>();

	protected ant Writer;

	protected np Resolver;

	protected CacheHolder Cache;

	protected OperandStack Buffer;

	protected afc Logger;

	protected DiagnosticLog Settings;

	private ArgumentReader handler;

	/// <summary>
	/// The lock object belongs to the instance; the static dictionary is locked on itself so that
	/// two instances cannot add to it at the same time.
	/// </summary>
	private object syncRoot;

	[System.Runtime.CompilerServices.SpecialName]
	public ant GetWriter()
	{
		return Writer;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public np GetResolver()
	{
		return Resolver;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public CacheHolder GetCache()
	{
		return Cache;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public OperandStack GetBuffer()
	{
		return Buffer;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public afc GetLogger()
	{
		return Logger;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public DiagnosticLog GetSettings()
	{
		return Settings;
	}

	public ArgumentReader GetHandler()
	{
		return handler;
	}

	public void SetHandler(ArgumentReader value)
	{
		handler = value;
	}

	public void Process(ByteSegment binaryReader)
	{
		IndexCursor cursor = null;
		try
		{
			// The cursor comes from the subclass; everything thrown by CreateMessage, MoveNext or
			// HandleMessage is wrapped as "invalid charstring".
			for (cursor = CreateMessage(binaryReader); cursor.MoveNext(); )
			{
				HandleMessage(cursor);
			}
		}
		catch (Exception innerException)
		{
			throw new CharStringException("invalid charstring", innerException);
		}
	}

	/// <summary>
	/// Double-checked: the unlocked lookup skips the lock once a key is recorded, and the second
	/// lookup under the lock stops two threads that both missed from adding the same key, which Add
	/// would reject. For example, RecordProcessor with "hint" uses the key "RecordProcessorhint".
	/// </summary>
	protected void LogOnce(string what)
	{
		string key = GetType().FullName + what;
		if (!reportedMessages.ContainsKey(key))
		{
			lock (reportedMessages)
			{
				if (!reportedMessages.ContainsKey(key))
				{
					reportedMessages.Add(key, what);
					Settings.fdt($"{what} is not supported by this processor, operation is ignored");
				}
			}
		}
	}

	public MessageProcessorBase()
	{
		syncRoot = new object();
		Buffer = new OperandStack();
		Writer = new ant();
		Resolver = new np();
		Cache = new CacheHolder();
		Logger = new afc();
		// Settings is not created here but taken from the primary provider of
		// ErrorLogger.Instance().
		Settings = ErrorLogger.Instance().GetPrimaryProvider().GetSettings();
	}

	/// <summary>
	/// Called once per Process call to wrap the bytes in a cursor.
	/// </summary>
	protected abstract IndexCursor CreateMessage(ByteSegment binaryReader);

	/// <summary>
	/// Called once for each position at which MoveNext has returned true.
	/// </summary>
	protected abstract void HandleMessage(IndexCursor cs);
}
