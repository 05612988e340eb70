/*
 * Meters document output by size. Scope factories are registered by delegate type in
 * TypeRegistry7, and each captures its arguments in a small action object whose Run forwards to a
 * handler on HookHandlers. The handlers first decide whether a call is tracked, using registry
 * probes, caller validation and exclusion lists. They then convert byte counts to megabytes and
 * report sizes and unit counts to MetricsAccumulator. All handlers share weak-reference lists
 * guarded by syncRoot and a thread-static permission, and the registry is only populated once
 * GetInstance has run the constructor. Sizes up to 20 MB carry no extra units; each further
 * started 20 MB adds one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

internal sealed class DocumentMonitor
{
	/// <summary>
	/// One entry per root session: a weak reference to the session, the megabytes accumulated for
	/// it, and a flag that TrackWrite sets after it subtracts that stored size from a write, so the
	/// subtraction happens once. TrackStream and TrackContextLength create entries with the flag
	/// false, and every scan removes dead references.
	/// </summary>
	private static readonly List<Triple2<WeakReference, decimal, bool>> trackedContexts = new List<Triple2<WeakReference, decimal, bool>>();

	/// <summary>
	/// Pairs of weak references added by TrackNode: a print session and the settings object passed
	/// with it. TrackDocuments finds the session here and passes the second object to shouldTrack
	/// as the owner.
	/// </summary>
	private static List<Pair2<WeakReference, WeakReference>> trackedNodes = new List<Pair2<WeakReference, WeakReference>>();

	/// <summary>
	/// Streams marked by TrackFlags. When TrackWrite meets a marked stream it removes the mark and
	/// skips the write, so each mark exempts exactly one write.
	/// </summary>
	private static readonly List<WeakReference> excludedStreams = new List<WeakReference>();

	/// <summary>
	/// Objects added by TrackFlagBuffer and removed by UntrackId. Context-length, count, text and
	/// stream tracking all return early when their key object is in this list.
	/// </summary>
	private static readonly List<WeakReference> excludedObjects = new List<WeakReference>();

	/// <summary>
	/// The permission claimed on this thread by SetThreadFlag and released by ClearThreadFlag.
	/// ValidateCaller passes it to PermissionTable2.IsPermitted.
	/// </summary>
	[ThreadStatic]
	private static Permission currentPermission;

	private static DocumentMonitor instance;

	/// <summary>
	/// Guards all four lists and the one-time creation of the singleton.
	/// </summary>
	private static object syncRoot = new object();

	/// <summary>
	/// 1024 × 1024. Because the division is done in decimal, fractions survive: 3145728 bytes gives
	/// exactly 3, and a single byte gives a small positive value that still passes the
	/// greater-than-zero checks.
	/// </summary>
	private const decimal BytesPerMegabyte = 1048576m;

	/// <summary>
	/// Every delegate below is bound to HookHandlers.Instance, so the nested action classes can
	/// reach handler methods through static fields without holding a HookHandlers reference.
	/// </summary>
	private static readonly Action<Pair2<Permission, bool>> setThreadFlag = new Action<Pair2<Permission, bool>>(HookHandlers.Instance.SetThreadFlag);

	private static readonly Action<Pair2<Permission, bool>> clearThreadFlag = new Action<Pair2<Permission, bool>>(HookHandlers.Instance.ClearThreadFlag);

	private static readonly Action<Pair2<object, bool>> validateCaller = new Action<Pair2<object, bool>>(HookHandlers.Instance.ValidateCaller);

	/// <summary>
	/// Tries up to `attempts` times, sleeping `delay` milliseconds before each retry but not before
	/// the first try. Only ErrorCodeException3 is swallowed; any other exception propagates. If
	/// every attempt fails it returns string.Empty. With (3, 5000) the worst case sleeps 10 seconds
	/// before giving up.
	/// </summary>
	private static readonly Func<int, int, string> readLicenseKey = new Func<int, int, string>(delegate(int attempts, int delay)
	{
		for (int i = 0; i < attempts; i++)
		{
			try
			{
				if (i > 0)
				{
					Thread.Sleep(delay);
				}
				return rwr.exwc().exwo();
			}
			catch (ErrorCodeException3)
			{
			}
		}
		return string.Empty;
	});

	private static Func<object, DomDocument, bool> shouldTrack = new Func<object, DomDocument, bool>(HookHandlers.Instance.ShouldTrack);

	private static readonly Action<DomDocument, Stream> trackDocument = new Action<DomDocument, Stream>(HookHandlers.Instance.TrackDocument);

	private static readonly Action<DomDocument[], Stream, IPrintSession> trackDocuments = new Action<DomDocument[], Stream, IPrintSession>(HookHandlers.Instance.TrackDocuments);

	private static readonly Action<DomDocument[], Stream> trackWrite = new Action<DomDocument[], Stream>(HookHandlers.Instance.TrackWrite);

	private static readonly Action<DomDocument, DocumentSession2, Stream> trackLength = new Action<DomDocument, DocumentSession2, Stream>(HookHandlers.Instance.TrackLength);

	private static readonly Action<DomDocument, DocumentSession2, byte[]> trackBytes = new Action<DomDocument, DocumentSession2, byte[]>(HookHandlers.Instance.TrackBytes);

	private static readonly Action<DocumentSession2, Quadruple<ResponseWrapper, Url, MediaType, byte[]>> trackSettings = new Action<DocumentSession2, Quadruple<ResponseWrapper, Url, MediaType, byte[]>>(HookHandlers.Instance.TrackSettings);

	private static readonly Action<DomDocument, DocumentSession2, long> trackContextLength = new Action<DomDocument, DocumentSession2, long>(HookHandlers.Instance.TrackContextLength);

	private static readonly Action<object, object, int> trackCount = new Action<object, object, int>(HookHandlers.Instance.TrackCount);

	private static readonly Action<object, object, string> trackText = new Action<object, object, string>(HookHandlers.Instance.TrackText);

	private static readonly Action<DomDocument, DocumentSession2, Stream> trackStream = new Action<DomDocument, DocumentSession2, Stream>(HookHandlers.Instance.TrackStream);

	/// <summary>
	/// Counts started 20 MB blocks beyond the first 20 MB. For example, 20 gives 0, 20.5 gives
	/// ceil(0.5/20) = 1, and 45 gives ceil(25/20) = 2.
	/// </summary>
	private static readonly Func<decimal, long> extraUnits = new Func<decimal, long>(delegate(decimal megabytes)
	{
		if (megabytes <= 20m)
		{
			return 0L;
		}
		return (long)Math.Ceiling((megabytes - 20m) / 20m);
	});

	private static readonly Action<Pair2<bool, uint[]>, object> trackFlagBuffer = new Action<Pair2<bool, uint[]>, object>(HookHandlers.Instance.TrackFlagBuffer);

	private static readonly Action<uint, object> untrackId = new Action<uint, object>(HookHandlers.Instance.UntrackId);

	private static readonly Action<bool, bool, Stream> trackFlags = new Action<bool, bool, Stream>(HookHandlers.Instance.TrackFlags);

	private static readonly Action<IPrintSession, DisposableBase2> trackNode = new Action<IPrintSession, DisposableBase2>(HookHandlers.Instance.TrackNode);

	private static readonly Action<bool, int, DocumentSession2> trackFlagContext = new Action<bool, int, DocumentSession2>(HookHandlers.Instance.TrackFlagContext);

	/// <summary>
	/// Resets the constructing thread's permission and registers one scope factory per delegate
	/// signature. The `??=` caches each delegate in a HookHandlers static field, so it is built
	/// only once. The last two registrations share the type Func&lt;Pair2&lt;Permission, bool&gt;,
	/// IDisposable&gt;: one wraps ScopeThreadFlag, which calls SetThreadFlag, and the other wraps
	/// FlagAction, which calls ClearThreadFlag.
	/// </summary>
	private DocumentMonitor()
	{
		currentPermission = Permission.None;
		Func<DomDocument, Stream, IDisposable> obj = (
			DocumentMonitor.HookHandlers.openDocumentStream ??= new Func<DomDocument, Stream, IDisposable>(DocumentMonitor.HookHandlers.Instance.ScopeDocumentStream));
		TypeRegistry7<Func<DomDocument, Stream, IDisposable>>.Register(obj);
		Func<DomDocument, Stream, IPrintSession, IDisposable> obj2 = (
			DocumentMonitor.HookHandlers.openDocumentStreamAudit ??= new Func<DomDocument, Stream, IPrintSession, IDisposable>(DocumentMonitor.HookHandlers.Instance.ScopeDocumentStreamAudit));
		TypeRegistry7<Func<DomDocument, Stream, IPrintSession, IDisposable>>.Register(obj2);
		// The list is stored by reference and only copied to an array when Run executes, so its
		// contents at that time are what get metered.
		TypeRegistry7<Func<List<DomDocument>, Stream, IPrintSession, IDisposable>>.Register(HookHandlers.openDocumentsAudit ??= new Func<List<DomDocument>, Stream, IPrintSession, IDisposable>(delegate(
			List<DomDocument> a, Stream b, IPrintSession c)
		{
			DocumentsBatchAction action = new DocumentsBatchAction();
			action.Documents = a;
			action.Stream = b;
			action.Audit = c;
			return Disposables.CreateScope(action.Run);
		}));
		// ScopeContextStream's action calls trackLength, which adds the stream's length to the
		// root session's total; its boolean argument is not stored.
		TypeRegistry7<Func<DomDocument, DocumentSession2, Stream, bool, IDisposable>>.Register(HookHandlers.openContext ?? (HookHandlers.openContext = new Func<DomDocument, DocumentSession2, Stream, bool, IDisposable>(HookHandlers.Instance.ScopeContextStream)));
		TypeRegistry7<Func<DomDocument, StreamWriter, IDisposable>>.Register(DocumentMonitor.HookHandlers.openWriter ??= new Func<DomDocument, StreamWriter, IDisposable>(DocumentMonitor.HookHandlers.Instance.ScopeWriter));
		TypeRegistry7<Func<bool, bool, Stream, IDisposable>>.Register(DocumentMonitor.HookHandlers.openFlagStream ??= new Func<bool, bool, Stream, IDisposable>(DocumentMonitor.HookHandlers.Instance.ScopeFlags));
		TypeRegistry7<Func<IPrintSession, DisposableBase2, IDisposable>>.Register(HookHandlers.openNodeSettings ?? (HookHandlers.openNodeSettings = new Func<IPrintSession, DisposableBase2, IDisposable>(HookHandlers.Instance.ScopeNode)));
		TypeRegistry7<Func<DomDocument, DocumentSession2, byte[], IDisposable>>.Register(DocumentMonitor.HookHandlers.openContextBytes ??= new Func<DomDocument, DocumentSession2, byte[], IDisposable>(DocumentMonitor.HookHandlers.Instance.ScopeBytes));
		TypeRegistry7<Func<DomDocument, DocumentSession2, long, IDisposable>>.Register(HookHandlers.openContextLength ?? (HookHandlers.openContextLength = new Func<DomDocument, DocumentSession2, long, IDisposable>(HookHandlers.Instance.ScopeLength)));
		TypeRegistry7<Func<object, object, string, IDisposable>>.Register(HookHandlers.openTextLog ?? (HookHandlers.openTextLog = new Func<object, object, string, IDisposable>(HookHandlers.Instance.ScopeText)));
		TypeRegistry7<Func<object, object, int, IDisposable>>.Register(HookHandlers.openCountLog ?? (HookHandlers.openCountLog = new Func<object, object, int, IDisposable>(HookHandlers.Instance.ScopeCount)));
		TypeRegistry7<Func<DocumentSession2, Quadruple<ResponseWrapper, Url, MediaType, byte[]>, IDisposable>>.Register(HookHandlers.openSettingsBytes ?? (HookHandlers.openSettingsBytes = new Func<DocumentSession2, Quadruple<ResponseWrapper, Url, MediaType, byte[]>, IDisposable>(HookHandlers.Instance.ScopeSettings)));
		// Same signature as the factory registered just above, but this one wraps
		// ScopeDocumentsAudit, whose action calls trackStream and so replaces the root session's
		// size rather than adding to it.
		TypeRegistry7<Func<DomDocument, DocumentSession2, Stream, bool, IDisposable>>.Register(DocumentMonitor.HookHandlers.openContextStream ??= new Func<DomDocument, DocumentSession2, Stream, bool, IDisposable>(DocumentMonitor.HookHandlers.Instance.ScopeDocumentsAudit));
		TypeRegistry7<Func<Pair2<bool, uint[]>, object, IDisposable>>.Register(DocumentMonitor.HookHandlers.openFlagBuffer ??= new Func<Pair2<bool, uint[]>, object, IDisposable>(DocumentMonitor.HookHandlers.Instance.ScopeFlagBuffer));
		TypeRegistry7<Func<Pair2<uint, object>, IDisposable>>.Register(HookHandlers.openIdBuffer ?? (HookHandlers.openIdBuffer = new Func<Pair2<uint, object>, IDisposable>(HookHandlers.Instance.ScopeIdBuffer)));
		// FlagObjectAction runs validateCaller on the pair, so after Run the caller reads the
		// verdict from the pair's second value.
		TypeRegistry7<Func<Pair2<object, bool>, IDisposable>>.Register(new Func<Pair2<object, bool>, IDisposable>(delegate(
			Pair2<object, bool> a)
		{
			FlagObjectAction action = new FlagObjectAction();
			action.flagObject = a;
			return Disposables.CreateScope(action.Run);
		}));
		TypeRegistry7<Func<bool, int, DocumentSession2, IDisposable>>.Register(DocumentMonitor.HookHandlers.openFlagCountContext ??= new Func<bool, int, DocumentSession2, IDisposable>(DocumentMonitor.HookHandlers.Instance.ScopeFlagCountContext));
		TypeRegistry7<Func<Pair2<Permission, bool>, IDisposable>>.Register(HookHandlers.openThreadFlag ?? (HookHandlers.openThreadFlag = new Func<Pair2<Permission, bool>, IDisposable>(HookHandlers.Instance.ScopeThreadFlag)));
		TypeRegistry7<Func<Pair2<Permission, bool>, IDisposable>>.Register(new Func<Pair2<Permission, bool>, IDisposable>(delegate(
			Pair2<Permission, bool> a)
		{
			FlagAction action = new FlagAction();
			action.flag = a;
			return Disposables.CreateScope(action.Run);
		}));
	}

	/// <summary>
	/// Double-checked creation. The `ref flag` form of Monitor.Enter records whether the lock was
	/// actually taken, so the finally block exits only a lock this call holds.
	/// </summary>
	internal static DocumentMonitor GetInstance()
	{
		if (instance == null)
		{
			object obj = syncRoot;
			bool flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				// Rechecked under the lock because another thread may have created the instance
				// between the outer check and acquiring the lock.
				if (instance == null)
				{
					instance = new DocumentMonitor();
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
		}
		return instance;
	}

	/// <summary>
	/// Returns zero without reading any state.
	/// </summary>
	internal ulong GetDefaultSize()
	{
		return 0uL;
	}

	/// <summary>
	/// Captures its arguments so that Run, the callback handed to Disposables.CreateScope, can pass
	/// them to trackStream. The other action classes follow the same pattern with their own target
	/// delegates.
	/// </summary>
	private sealed class ContextStreamAction
	{
		public DomDocument Document;

		public DocumentSession2 Context;

		public Stream Stream;

		internal void Run()
		{
			trackStream(Document, Context, Stream);
		}
	}

	/// <summary>
	/// Releases the thread permission through clearThreadFlag, which only acts if the pair records
	/// that SetThreadFlag claimed it.
	/// </summary>
	private sealed class FlagAction
	{
		public Pair2<Permission, bool> flag;

		internal void Run()
		{
			clearThreadFlag(flag);
		}
	}

	private sealed class DocumentStreamAction
	{
		public DomDocument Document;

		public Stream Stream;

		internal void Run()
		{
			trackDocument(Document, Stream);
		}
	}

	private sealed class DocumentLengthAction
	{
		public DomDocument Document;

		public DocumentSession2 Context;

		public long Length;

		internal void Run()
		{
			trackContextLength(Document, Context, Length);
		}
	}

	private sealed class ObjectCountAction
	{
		public object First;

		public object Second;

		public int Count;

		internal void Run()
		{
			trackCount(First, Second, Count);
		}
	}

	/// <summary>
	/// Splits the pair into id and value for untrackId, which removes the value from
	/// excludedObjects.
	/// </summary>
	private sealed class IdValueAction
	{
		public Pair2<uint, object> Pair;

		internal void Run()
		{
			untrackId(Pair.GetFirst(), Pair.GetSecond());
		}
	}

	private sealed class DocumentBytesAction
	{
		public DomDocument Document;

		public DocumentSession2 Context;

		public byte[] Bytes;

		internal void Run()
		{
			trackBytes(Document, Context, Bytes);
		}
	}

	/// <summary>
	/// Calls setThreadFlag, which claims the thread permission only when none is held and records
	/// the outcome in the pair.
	/// </summary>
	private sealed class ThreadFlagAction
	{
		public Pair2<Permission, bool> flag;

		internal void Run()
		{
			setThreadFlag(flag);
		}
	}

	/// <summary>
	/// Calls trackLength, which adds the stream's current length to the root session's running
	/// total.
	/// </summary>
	private sealed class ContextStreamCloseAction
	{
		public DomDocument Document;

		public DocumentSession2 Context;

		public Stream Stream;

		internal void Run()
		{
			trackLength(Document, Context, Stream);
		}
	}

	/// <summary>
	/// Holds the handler implementations together with the cached factory delegates the constructor
	/// registers. Instance is the single object that all bound delegates target.
	/// </summary>
	[Serializable]
	private sealed class HookHandlers
	{
		public static Func<DomDocument, Stream, IDisposable> openDocumentStream;

		public static Func<DomDocument, Stream, IPrintSession, IDisposable> openDocumentStreamAudit;

		public static Func<List<DomDocument>, Stream, IPrintSession, IDisposable> openDocumentsAudit;

		public static Func<DomDocument, DocumentSession2, Stream, bool, IDisposable> openContext;

		public static Func<DomDocument, StreamWriter, IDisposable> openWriter;

		public static Func<bool, bool, Stream, IDisposable> openFlagStream;

		public static Func<IPrintSession, DisposableBase2, IDisposable> openNodeSettings;

		public static Func<DomDocument, DocumentSession2, byte[], IDisposable> openContextBytes;

		public static Func<DomDocument, DocumentSession2, long, IDisposable> openContextLength;

		public static Func<object, object, string, IDisposable> openTextLog;

		public static Func<object, object, int, IDisposable> openCountLog;

		public static Func<DocumentSession2, Quadruple<ResponseWrapper, Url, MediaType, byte[]>, IDisposable> openSettingsBytes;

		public static Func<DomDocument, DocumentSession2, Stream, bool, IDisposable> openContextStream;

		public static Func<Pair2<bool, uint[]>, object, IDisposable> openFlagBuffer;

		public static Func<Pair2<uint, object>, IDisposable> openIdBuffer;

		public static Func<Pair2<object, bool>, IDisposable> openObjectFlag;

		public static Func<bool, int, DocumentSession2, IDisposable> openFlagCountContext;

		public static Func<Pair2<Permission, bool>, IDisposable> openThreadFlag;

		public static Func<Pair2<Permission, bool>, IDisposable> openThreadFlagCopy;

		/// <summary>
		/// Lazily created wrapper around ProbeInt that ShouldTrack uses for its hash-code probes.
		/// </summary>
		public static Func<int, bool> intGate;

		public static readonly HookHandlers Instance = new HookHandlers();

		internal IDisposable ScopeDocumentStream(DomDocument document, Stream stream)
		{
			DocumentStreamAction action = new DocumentStreamAction();
			action.Document = document;
			action.Stream = stream;
			return Disposables.CreateScope(action.Run);
		}

		/// <summary>
		/// The audit session is kept so that TrackDocuments can find the owner registered for it in
		/// trackedNodes.
		/// </summary>
		internal IDisposable ScopeDocumentStreamAudit(DomDocument document, Stream stream, IPrintSession audit)
		{
			DocumentsStreamAction action = new DocumentsStreamAction();
			action.Document = document;
			action.Stream = stream;
			action.Audit = audit;
			return Disposables.CreateScope(action.Run);
		}

		internal IDisposable ScopeContextStream(DomDocument document, DocumentSession2 context, Stream stream, bool flag)
		{
			ContextStreamCloseAction action = new ContextStreamCloseAction();
			action.Document = document;
			action.Context = context;
			action.Stream = stream;
			return Disposables.CreateScope(action.Run);
		}

		internal IDisposable ScopeWriter(DomDocument document, StreamWriter writer)
		{
			DocumentWriterAction action = new DocumentWriterAction();
			action.Document = document;
			action.Writer = writer;
			return Disposables.CreateScope(action.Run);
		}

		internal IDisposable ScopeFlags(bool first, bool second, Stream stream)
		{
			FlagStreamAction action = new FlagStreamAction();
			action.flag = first;
			action.flagSecond = second;
			action.Stream = stream;
			return Disposables.CreateScope(action.Run);
		}

		internal IDisposable ScopeNode(IPrintSession node, DisposableBase2 settings)
		{
			NodeSettingsAction action = new NodeSettingsAction();
			action.Node = node;
			action.Settings = settings;
			return Disposables.CreateScope(action.Run);
		}

		internal IDisposable ScopeBytes(DomDocument document, DocumentSession2 context, byte[] bytes)
		{
			DocumentBytesAction action = new DocumentBytesAction();
			action.Document = document;
			action.Context = context;
			action.Bytes = bytes;
			return Disposables.CreateScope(action.Run);
		}

		internal IDisposable ScopeLength(DomDocument document, DocumentSession2 context, long length)
		{
			DocumentLengthAction action = new DocumentLengthAction();
			action.Document = document;
			action.Context = context;
			action.Length = length;
			return Disposables.CreateScope(action.Run);
		}

		internal IDisposable ScopeText(object first, object second, string text)
		{
			TextLogAction action = new TextLogAction();
			action.First = first;
			action.Second = second;
			action.Text = text;
			return Disposables.CreateScope(action.Run);
		}

		internal IDisposable ScopeCount(object first, object second, int count)
		{
			ObjectCountAction action = new ObjectCountAction();
			action.First = first;
			action.Second = second;
			action.Count = count;
			return Disposables.CreateScope(action.Run);
		}

		internal IDisposable ScopeSettings(DocumentSession2 context, Quadruple<ResponseWrapper, Url, MediaType, byte[]> settings)
		{
			SettingsBytesAction action = new SettingsBytesAction();
			action.Context = context;
			action.Settings = settings;
			return Disposables.CreateScope(action.Run);
		}

		internal IDisposable ScopeDocumentsAudit(DomDocument document, DocumentSession2 context, Stream stream, bool flag)
		{
			ContextStreamAction action = new ContextStreamAction();
			action.Document = document;
			action.Context = context;
			action.Stream = stream;
			return Disposables.CreateScope(action.Run);
		}

		internal IDisposable ScopeFlagBuffer(Pair2<bool, uint[]> flagBuffer, object buffer)
		{
			FlagBufferAction action = new FlagBufferAction();
			action.flagBuffer = flagBuffer;
			action.buffer = buffer;
			return Disposables.CreateScope(action.Run);
		}

		internal IDisposable ScopeIdBuffer(Pair2<uint, object> pair)
		{
			IdValueAction action = new IdValueAction();
			action.Pair = pair;
			return Disposables.CreateScope(action.Run);
		}

		internal IDisposable ScopeFlagCountContext(bool flag, int count, DocumentSession2 context)
		{
			FlagCountContextAction action = new FlagCountContextAction();
			action.Flag = flag;
			action.Count = count;
			action.Context = context;
			return Disposables.CreateScope(action.Run);
		}

		internal IDisposable ScopeThreadFlag(Pair2<Permission, bool> flag)
		{
			ThreadFlagAction action = new ThreadFlagAction();
			action.flag = flag;
			return Disposables.CreateScope(action.Run);
		}

		/// <summary>
		/// Claims the permission only if this thread holds none, and records in the pair's second
		/// value whether this call made the claim. For nested scopes with permissions A and then B,
		/// the outer call stores A and gets true; the inner call gets false and leaves A in place.
		/// </summary>
		internal void SetThreadFlag(Pair2<Permission, bool> flag)
		{
			if (currentPermission == Permission.None)
			{
				currentPermission = flag.GetFirst();
				flag.SetSecond(true);
				return;
			}
			flag.SetSecond(false);
		}

		/// <summary>
		/// Resets only when the matching SetThreadFlag made the claim, so closing an inner nested
		/// scope leaves the outer scope's permission intact.
		/// </summary>
		internal void ClearThreadFlag(Pair2<Permission, bool> flag)
		{
			if (flag.GetSecond())
			{
				currentPermission = Permission.None;
			}
		}

		/// <summary>
		/// Writes the verdict into the pair's second value on every path. When the mode is not
		/// Metered the result is false; otherwise the key is read with retries and checked against
		/// a fixed set of values, then against the permission table for this thread's permission.
		/// </summary>
		internal void ValidateCaller(Pair2<object, bool> result)
		{
			if (rwr.exwg() != aat.Metered)
			{
				result.SetSecond(false);
				return;
			}
			string key = readLicenseKey(3, 5000);
			// A key equal to any of these eight fixed values is accepted without consulting the
			// permission table.
			if (key == Resources2.Base64Strings.GetQuaternaryText() || key == Resources2.Base64Strings.GetSecondaryText() || key == StringDecoder2.GetString(1580323104) || key == StringDecoder2.GetString(1580323294) || key == StringDecoder2.GetString(1580475977) || key == StringDecoder2.GetString(1580476013) || key == StringDecoder2.GetString(1580475960) || key == StringDecoder2.GetString(1580476122))
			{
				result.SetSecond(true);
				return;
			}
			result.SetSecond(PermissionTable2.IsPermitted(key, currentPermission));
		}

		/// <summary>
		/// Returns false as soon as any probe flags the document, its context, the registered
		/// document check or the owner. Only when none do does it return the ValidateCaller
		/// verdict.
		/// </summary>
		internal bool ShouldTrack(object owner, DomDocument document)
		{
			Func<int, bool> probe = intGate ??= new Func<int, bool>(Instance.ProbeInt);
			Pair2<DomDocument, bool> documentCheck = new Pair2<DomDocument, bool>(document, false);
			// The registered Pair2<DomDocument, bool> handler receives the pair. Its second value
			// is read after the using block ends, so a value set while the scope is disposed is
			// also seen.
			using (TypeRegistry7<Func<Pair2<DomDocument, bool>, IDisposable>>.Get()(documentCheck))
			{
				if (document != null)
				{
					// document.Context is cast directly to DocumentSession2, so a document whose
					// context is another type throws here instead of being skipped.
					if (probe(document.GetHashCode()) || probe(((DocumentSession2)document.Context).GetHashCode()))
					{
						return false;
					}
				}
			}
			if (documentCheck.GetSecond())
			{
				return false;
			}
			if (owner != null && probe(owner.GetHashCode()))
			{
				return false;
			}
			// The initial true is always overwritten, because ValidateCaller sets the second value
			// on every path.
			Pair2<object, bool> result = new Pair2<object, bool>(document, true);
			validateCaller(result);
			return result.GetSecond();
		}

		/// <summary>
		/// Passes the value to whatever handler is registered for Pair2&lt;int, bool&gt; and
		/// returns the flag it leaves set, which is false unless the handler or its disposal
		/// changes it.
		/// </summary>
		internal bool ProbeInt(int value)
		{
			Pair2<int, bool> check = new Pair2<int, bool>(value, false);
			using (TypeRegistry7<Func<Pair2<int, bool>, IDisposable>>.Get()(check))
			{
			}
			return check.GetSecond();
		}

		/// <summary>
		/// Treats a single document as a one-element batch, so all size accounting happens in
		/// TrackWrite.
		/// </summary>
		internal void TrackDocument(DomDocument document, Stream stream)
		{
			if (!shouldTrack(null, document))
			{
				return;
			}
			trackWrite(new DomDocument[] { document }, stream);
		}

		/// <summary>
		/// Tracks only when the audit session appears in trackedNodes with a live owner that
		/// shouldTrack accepts. shouldTrack is called while holding syncRoot. The list is scanned
		/// from the end, so when several entries match, the oldest one's result wins. If the list
		/// has any entries, audit must not be null.
		/// </summary>
		internal void TrackDocuments(DomDocument[] documents, Stream stream, IPrintSession audit)
		{
			bool track = false;
			lock (syncRoot)
			{
				for (int i = trackedNodes.Count - 1; i >= 0; i--)
				{
					Pair2<WeakReference, WeakReference> entry = trackedNodes[i];
					// Removes an entry once either weak reference has died, even though TrackNode
					// prunes only on the first.
					if (entry.GetFirst().IsAlive && entry.GetSecond().IsAlive)
					{
						if (audit.Equals(entry.GetFirst().Target))
						{
							object owner = entry.GetSecond().Target;
							if (owner != null)
							{
								track = shouldTrack(owner, null);
							}
						}
					}
					else
					{
						trackedNodes.RemoveAt(i);
					}
				}
				if (!track)
				{
					return;
				}
			}
			// Called after the lock is released; TrackWrite takes the lock again on its own.
			trackWrite(documents, stream);
		}

		/// <summary>
		/// Reports the write's size minus any size already recorded for the documents' root
		/// sessions, so output already counted through a context is not charged twice. A session
		/// seen here for the first time also reports one count.
		/// </summary>
		internal void TrackWrite(DomDocument[] documents, Stream stream)
		{
			OffsetStream offsetStream = stream as OffsetStream;
			// For an OffsetStream only its window is measured, not the whole underlying stream.
			long length = offsetStream != null ? offsetStream.GetWindowLength() : stream.Length;
			decimal megabytes = length / BytesPerMegabyte;
			// Checked before the exclusion scan, so a zero-length write does not use up a stream's
			// mark.
			if (megabytes <= decimal.Zero)
			{
				return;
			}
			lock (syncRoot)
			{
				for (int i = excludedStreams.Count - 1; i >= 0; i--)
				{
					WeakReference reference = excludedStreams[i];
					if (reference.IsAlive)
					{
						if (stream.Equals(reference.Target))
						{
							excludedStreams.RemoveAt(i);
							return;
						}
					}
					else
					{
						excludedStreams.RemoveAt(i);
					}
				}
				bool found = false;
				foreach (DomDocument document in documents)
				{
					DocumentSession2 session = (DocumentSession2)document.Context;
					// Sizes are kept per root session, so nested sessions are walked up to the top
					// before lookup.
					while (session.GetParentSession() != null)
					{
						session = session.GetParentSession();
					}
					for (int j = trackedContexts.Count - 1; j >= 0; j--)
					{
						Triple2<WeakReference, decimal, bool> entry = trackedContexts[j];
						if (entry.GetFirst().IsAlive)
						{
							if (session.Equals(entry.GetFirst().Target))
							{
								found = true;
								// Example: the root session stored 5 MB with the flag false and
								// this write is 8 MB. The write reports 3 MB and sets the flag, so
								// a second 8 MB write reports all 8.
								if (!entry.GetThird())
								{
									megabytes -= entry.GetSecond();
									entry.SetThird(true);
								}
							}
						}
						else
						{
							trackedContexts.RemoveAt(j);
						}
					}
					if (!found)
					{
						MetricsAccumulator.enjl().__n0370aed6616fe0e193b9399e(1L);
						// The new entry starts at zero with the flag already set, so later writes
						// for this session are never reduced by it.
						trackedContexts.Add(new Triple2<WeakReference, decimal, bool>(new WeakReference(session, false), decimal.Zero, true));
					}
				}
			}
			// A write fully covered by stored sizes reports nothing; the remainder can also go
			// negative and is then dropped.
			if (megabytes > decimal.Zero)
			{
				MetricsAccumulator.enjl().__ncd18f9f9d044be80beaa932c(megabytes);
			}
		}

		/// <summary>
		/// Forwards the stream's current length to TrackContextLength.
		/// </summary>
		internal void TrackLength(DomDocument document, DocumentSession2 context, Stream stream)
		{
			trackContextLength(document, context, stream.Length);
		}

		internal void TrackBytes(DomDocument document, DocumentSession2 context, byte[] bytes)
		{
			trackContextLength(document, context, bytes.Length);
		}

		/// <summary>
		/// Fills the URL, media type and bytes of the quadruple from the response, using an empty
		/// array when there is no content, so the caller sees the filled values. It then meters
		/// those bytes against the session's active document.
		/// </summary>
		internal void TrackSettings(DocumentSession2 context, Quadruple<ResponseWrapper, Url, MediaType, byte[]> settings)
		{
			settings.SetSecond(settings.GetFirst().GetRequest().aoyh());
			settings.SetThird(settings.GetFirst().GetData().dhng().chdt());
			settings.SetFourth(settings.GetFirst().GetContent() != null ? settings.GetFirst().GetContent().bfbn() : new byte[0]);
			trackBytes(context.ActiveDocument, context, settings.GetFourth());
		}

		/// <summary>
		/// Adds the length to the root session's running total and reports it. Extra units are
		/// charged only for the 20 MB blocks newly crossed by this addition.
		/// </summary>
		internal void TrackContextLength(DomDocument document, DocumentSession2 context, long length)
		{
			if (!shouldTrack(null, document))
			{
				return;
			}
			decimal megabytes = length / BytesPerMegabyte;
			if (megabytes <= decimal.Zero)
			{
				return;
			}
			while (context.GetParentSession() != null)
			{
				context = context.GetParentSession();
			}
			decimal previous = default(decimal);
			lock (syncRoot)
			{
				// Only a live excluded entry equal to the root session causes a return; dead
				// entries are removed along the way.
				for (int i = excludedObjects.Count - 1; i >= 0; i--)
				{
					WeakReference reference = excludedObjects[i];
					if (reference.IsAlive)
					{
						if (!context.Equals(reference.Target))
						{
							continue;
						}
						return;
					}
					excludedObjects.RemoveAt(i);
				}
				bool found = false;
				for (int j = trackedContexts.Count - 1; j >= 0; j--)
				{
					Triple2<WeakReference, decimal, bool> entry = trackedContexts[j];
					if (entry.GetFirst().IsAlive)
					{
						if (context.Equals(entry.GetFirst().Target))
						{
							// Keeps the total from before this addition so that only newly crossed
							// blocks are charged below.
							previous = entry.GetSecond();
							entry.SetSecond(entry.GetSecond() + megabytes);
							found = true;
						}
					}
					else
					{
						trackedContexts.RemoveAt(j);
					}
				}
				if (!found)
				{
					MetricsAccumulator.enjl().__n0370aed6616fe0e193b9399e(1L);
					// A first sighting reports one count and starts the entry at this size, with
					// previous left at zero.
					trackedContexts.Add(new Triple2<WeakReference, decimal, bool>(new WeakReference(context, false), megabytes, false));
				}
			}
			MetricsAccumulator.enjl().__ncd18f9f9d044be80beaa932c(megabytes);
			// Example: previous 15 and adding 30 gives 45. extraUnits(45) = 2 and extraUnits(15) =
			// 0, so 2 units are reported. Adding 3 more to 45 gives 48, still 2 blocks, so nothing
			// more is charged.
			if (previous + megabytes <= 20m)
			{
				return;
			}
			long before = extraUnits(previous);
			long units = extraUnits(previous + megabytes) - before;
			if (units > 0L)
			{
				MetricsAccumulator.enjl().__n0370aed6616fe0e193b9399e(units);
			}
		}

		/// <summary>
		/// Skips when `second` is in excludedObjects; otherwise every call reports exactly one
		/// count. `second` must not be null while that list has live entries.
		/// </summary>
		internal void TrackCount(object first, object second, int count)
		{
			if (!shouldTrack(null, null))
			{
				return;
			}
			lock (syncRoot)
			{
				for (int i = excludedObjects.Count - 1; i >= 0; i--)
				{
					WeakReference reference = excludedObjects[i];
					if (reference.IsAlive)
					{
						if (second.Equals(reference.Target))
						{
							return;
						}
					}
					else
					{
						excludedObjects.RemoveAt(i);
					}
				}
			}
			MetricsAccumulator.enjl().__n0370aed6616fe0e193b9399e(1L);
		}

		/// <summary>
		/// Measures the text as UTF-8, reports the size, and then charges one unit fewer than
		/// extraUnits gives.
		/// </summary>
		internal void TrackText(object first, object second, string text)
		{
			if (!shouldTrack(null, null))
			{
				return;
			}
			lock (syncRoot)
			{
				for (int i = excludedObjects.Count - 1; i >= 0; i--)
				{
					WeakReference reference = excludedObjects[i];
					if (reference.IsAlive)
					{
						if (second.Equals(reference.Target))
						{
							return;
						}
					}
					else
					{
						excludedObjects.RemoveAt(i);
					}
				}
			}
			decimal megabytes = Encoding.UTF8.GetByteCount(text) / BytesPerMegabyte;
			if (megabytes <= decimal.Zero)
			{
				return;
			}
			MetricsAccumulator.enjl().__ncd18f9f9d044be80beaa932c(megabytes);
			if (megabytes <= 20m)
			{
				return;
			}
			// Example: 50 MB gives ceil(30/20) = 2, minus 1 leaves 1 unit; 25 MB gives 1 − 1 = 0,
			// so nothing is reported.
			long units = extraUnits(megabytes) - 1L;
			if (units > 0L)
			{
				MetricsAccumulator.enjl().__n0370aed6616fe0e193b9399e(units);
			}
		}

		/// <summary>
		/// Meters only root sessions. It overwrites the session's stored size with the stream's
		/// length and clears its flag, so the next TrackWrite subtracts this size once.
		/// </summary>
		internal void TrackStream(DomDocument document, DocumentSession2 context, Stream stream)
		{
			if (!shouldTrack(null, document))
			{
				return;
			}
			if (context.GetParentSession() != null)
			{
				return;
			}
			decimal megabytes = stream.Length / BytesPerMegabyte;
			// Clamps a negative length to zero; a zero-length stream still reaches the count
			// below.
			if (megabytes < decimal.Zero)
			{
				megabytes = default(decimal);
			}
			lock (syncRoot)
			{
				for (int i = excludedObjects.Count - 1; i >= 0; i--)
				{
					WeakReference reference = excludedObjects[i];
					if (reference.IsAlive)
					{
						if (context.Equals(reference.Target))
						{
							return;
						}
					}
					else
					{
						excludedObjects.RemoveAt(i);
					}
				}
				bool found = false;
				for (int j = trackedContexts.Count - 1; j >= 0; j--)
				{
					Triple2<WeakReference, decimal, bool> entry = trackedContexts[j];
					if (entry.GetFirst().IsAlive)
					{
						if (context.Equals(entry.GetFirst().Target))
						{
							entry.SetSecond(megabytes);
							entry.SetThird(false);
							found = true;
						}
					}
					else
					{
						trackedContexts.RemoveAt(j);
					}
				}
				if (!found)
				{
					// Unlike the other handlers, adding a new entry here reports no separate
					// first-sighting count, because the count below always includes one.
					trackedContexts.Add(new Triple2<WeakReference, decimal, bool>(new WeakReference(context, false), megabytes, false));
				}
			}
			MetricsAccumulator.enjl().__ncd18f9f9d044be80beaa932c(megabytes);
			// One count plus extra blocks. Example: 45 MB reports 1 + 2 = 3, and 10 MB reports 1.
			MetricsAccumulator.enjl().__n0370aed6616fe0e193b9399e(1L + extraUnits(megabytes));
		}

		/// <summary>
		/// Sets the pair's first value to true when the buffer is newly added to excludedObjects,
		/// and false when a live equal entry already exists, in which case nothing is added.
		/// </summary>
		internal void TrackFlagBuffer(Pair2<bool, uint[]> flagBuffer, object buffer)
		{
			flagBuffer.SetFirst(true);
			lock (syncRoot)
			{
				for (int i = excludedObjects.Count - 1; i >= 0; i--)
				{
					WeakReference reference = excludedObjects[i];
					if (reference.IsAlive)
					{
						if (buffer.Equals(reference.Target))
						{
							flagBuffer.SetFirst(false);
							return;
						}
					}
					else
					{
						excludedObjects.RemoveAt(i);
					}
				}
				excludedObjects.Add(new WeakReference(buffer, false));
			}
		}

		/// <summary>
		/// Removes every live entry equal to `value` together with any dead ones. The scan runs
		/// backward, so removals do not shift entries still to be visited.
		/// </summary>
		internal void UntrackId(uint id, object value)
		{
			lock (syncRoot)
			{
				for (int i = excludedObjects.Count - 1; i >= 0; i--)
				{
					WeakReference reference = excludedObjects[i];
					if (reference.IsAlive)
					{
						if (value.Equals(reference.Target))
						{
							excludedObjects.RemoveAt(i);
						}
					}
					else
					{
						excludedObjects.RemoveAt(i);
					}
				}
			}
		}

		/// <summary>
		/// Prunes dead marks and then adds this stream. Adding the same stream twice leaves two
		/// marks, which exempts two writes.
		/// </summary>
		internal void TrackFlags(bool first, bool second, Stream stream)
		{
			lock (syncRoot)
			{
				for (int i = excludedStreams.Count - 1; i >= 0; i--)
				{
					if (!excludedStreams[i].IsAlive)
					{
						excludedStreams.RemoveAt(i);
					}
				}
				excludedStreams.Add(new WeakReference(stream, false));
			}
		}

		/// <summary>
		/// Prunes only entries whose print session has died before appending the new pair;
		/// duplicate pairs are not checked for.
		/// </summary>
		internal void TrackNode(IPrintSession node, DisposableBase2 settings)
		{
			lock (syncRoot)
			{
				for (int i = trackedNodes.Count - 1; i >= 0; i--)
				{
					if (!trackedNodes[i].GetFirst().IsAlive)
					{
						trackedNodes.RemoveAt(i);
					}
				}
				trackedNodes.Add(new Pair2<WeakReference, WeakReference>(new WeakReference(node, false), new WeakReference(settings, false)));
			}
		}

		/// <summary>
		/// Ensures the session has an entry, creating one at zero megabytes with the flag false;
		/// existing entries are left unchanged.
		/// </summary>
		internal void TrackFlagContext(bool flag, int count, DocumentSession2 context)
		{
			lock (syncRoot)
			{
				bool found = false;
				for (int i = trackedContexts.Count - 1; i >= 0; i--)
				{
					Triple2<WeakReference, decimal, bool> entry = trackedContexts[i];
					if (entry.GetFirst().IsAlive)
					{
						if (context.Equals(entry.GetFirst().Target))
						{
							found = true;
						}
					}
					else
					{
						trackedContexts.RemoveAt(i);
					}
				}
				if (found)
				{
					return;
				}
				trackedContexts.Add(new Triple2<WeakReference, decimal, bool>(new WeakReference(context, false), decimal.Zero, false));
			}
		}
	}

	private sealed class FlagBufferAction
	{
		public Pair2<bool, uint[]> flagBuffer;

		public object buffer;

		internal void Run()
		{
			trackFlagBuffer(flagBuffer, buffer);
		}
	}

	private sealed class TextLogAction
	{
		public object First;

		public object Second;

		public string Text;

		internal void Run()
		{
			trackText(First, Second, Text);
		}
	}

	private sealed class NodeSettingsAction
	{
		public IPrintSession Node;

		public DisposableBase2 Settings;

		internal void Run()
		{
			trackNode(Node, Settings);
		}
	}

	private sealed class FlagStreamAction
	{
		public bool flag;

		public bool flagSecond;

		public Stream Stream;

		internal void Run()
		{
			trackFlags(flag, flagSecond, Stream);
		}
	}

	private sealed class FlagObjectAction
	{
		public Pair2<object, bool> flagObject;

		internal void Run()
		{
			validateCaller(flagObject);
		}
	}

	private sealed class FlagCountContextAction
	{
		public bool Flag;

		public int Count;

		public DocumentSession2 Context;

		internal void Run()
		{
			trackFlagContext(Flag, Count, Context);
		}
	}

	private sealed class SettingsBytesAction
	{
		public DocumentSession2 Context;

		public Quadruple<ResponseWrapper, Url, MediaType, byte[]> Settings;

		internal void Run()
		{
			trackSettings(Context, Settings);
		}
	}

	private sealed class DocumentsStreamAction
	{
		public DomDocument Document;

		public Stream Stream;

		public IPrintSession Audit;

		internal void Run()
		{
			trackDocuments(new DomDocument[] { Document }, Stream, Audit);
		}
	}

	private sealed class DocumentsBatchAction
	{
		public List<DomDocument> Documents;

		public Stream Stream;

		public IPrintSession Audit;

		internal void Run()
		{
			// Copies the list at this moment, so the handler sees a fixed array even if the list
			// changes afterward.
			trackDocuments(Documents.ToArray(), Stream, Audit);
		}
	}

	private sealed class DocumentWriterAction
	{
		public DomDocument Document;

		public StreamWriter Writer;

		internal void Run()
		{
			// Meters the writer's underlying stream. Text still buffered in the writer is not
			// included in the stream's length unless it has already been flushed.
			trackDocument(Document, Writer.BaseStream);
		}
	}
}
