/*
 * Defines a set of small supporting types that share no state with one another. EndpointPair
 * copies two endpoints out of a ConnectionInfo. ObjectPools hands out its pools, whose factories
 * build pooled items tied back to the owning ObjectPools. CompressingStream pushes written bytes
 * through a Deflater into an inner stream, and its Finish must run before ReleaseCompressor.
 * SessionState forwards almost every operation to ResourceHost by key, while PldExtensions tags
 * Extension payloads with a TokenKind2 and reads that tag back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Holds two endpoints taken from a ConnectionInfo when it is built; either one can be replaced
/// later through its setter.
/// </summary>
sealed class EndpointPair
{
	Endpoint leftEndpoint;

	Endpoint rightEndpoint;

	internal EndpointPair(ConnectionInfo info)
	{
		// The left endpoint comes from gamc and the right from game, set in that order.
		SetLeftEndpoint(info.gamc());
		SetRightEndpoint(info.game());
	}

	internal Endpoint GetLeftEndpoint()
	{
		return leftEndpoint;
	}

	internal void SetLeftEndpoint(Endpoint endpoint)
	{
		leftEndpoint = endpoint;
	}

	internal Endpoint GetRightEndpoint()
	{
		return rightEndpoint;
	}

	internal void SetRightEndpoint(Endpoint endpoint)
	{
		rightEndpoint = endpoint;
	}
}

sealed partial class ObjectPools : IDisposable
{
	readonly ValueHolder2<System.Text.StringBuilder> builderPool;

	readonly ValueHolder2<PooledItem.PooledBuffer> trlPool;

	readonly ValueHolder2<PooledItem.PooledWriter> trePool;

	readonly ValueHolder2<PooledItem.PooledReader> triPool;

	readonly ValueHolder2<PooledItem.PooledCache> trkPool;

	readonly ValueHolder2<PooledItem.PooledToken> trjPool;

	readonly ValueHolder2<PooledItem.trf.PooledNested> trfhPool;

	public ValueHolder2<System.Text.StringBuilder> GetBuilderPool()
	{
		return builderPool;
	}

	public ValueHolder2<PooledItem.PooledBuffer> GetTrlPool()
	{
		return trlPool;
	}

	public ValueHolder2<PooledItem.PooledWriter> GetTrePool()
	{
		return trePool;
	}

	public ValueHolder2<PooledItem.PooledReader> GetTriPool()
	{
		return triPool;
	}

	public ValueHolder2<PooledItem.PooledCache> GetTrkPool()
	{
		return trkPool;
	}

	public ValueHolder2<PooledItem.PooledToken> GetTrjPool()
	{
		return trjPool;
	}

	public ValueHolder2<PooledItem.trf.PooledNested> GetTrfhPool()
	{
		return trfhPool;
	}

	public void Dispose()
	{
	}

	sealed partial class TrePoolFactory : ObjectPools.PoolFactoryBase<PooledItem.PooledWriter>
	{
		/// <summary>
		/// Each factory's Load builds a new item and passes it the owning ObjectPools, so every
		/// item it makes is bound to the same pools instance.
		/// </summary>
		public override PooledItem.PooledWriter Load()
		{
			return new PooledItem.PooledWriter(owner);
		}
	}

	sealed partial class TriPoolFactory : ObjectPools.PoolFactoryBase<PooledItem.PooledReader>
	{
		public override PooledItem.PooledReader Load()
		{
			return new PooledItem.PooledReader(owner);
		}
	}

	sealed partial class TrfhPoolFactory : ObjectPools.PoolFactoryBase<PooledItem.trf.PooledNested>
	{
		public override PooledItem.trf.PooledNested Load()
		{
			return new PooledItem.trf.PooledNested(owner);
		}
	}

	sealed partial class TrlPoolFactory : ObjectPools.PoolFactoryBase<PooledItem.PooledBuffer>
	{
		public override PooledItem.PooledBuffer Load()
		{
			return new PooledItem.PooledBuffer(owner);
		}
	}

	sealed partial class TrjPoolFactory : ObjectPools.PoolFactoryBase<PooledItem.PooledToken>
	{
		public override PooledItem.PooledToken Load()
		{
			return new PooledItem.PooledToken(owner);
		}
	}

	/// <summary>
	/// Base for the pool factories: subclasses supply Load, and Matches hands the check to the item
	/// itself instead of judging it here.
	/// </summary>
	abstract class PoolFactoryBase<T> : IRepository<T>
		where T : PooledItem
	{
		protected readonly ObjectPools owner;

		public abstract T Load();

		protected PoolFactoryBase(ObjectPools pools)
		{
			owner = pools;
		}

		public bool Matches(T item)
		{
			return item.__nc9e70e78b0a16b8fc1478d82();
		}
	}

	sealed partial class TrkPoolFactory : ObjectPools.PoolFactoryBase<PooledItem.PooledCache>
	{
		public override PooledItem.PooledCache Load()
		{
			return new PooledItem.PooledCache(owner);
		}
	}
}

/// <summary>
/// A list value whose elements are longs, exposed as a List&lt;long&gt; through GetIdList.
/// </summary>
sealed class IdListValue : ListValueBase
{
	public IdListValue(long value)
		: base(value)
	{
		// Both constructors call ccia(0L) after the base constructor has run.
		ccia(0L);
	}

	public IdListValue()
	{
		ccia(0L);
	}

	internal List<long> GetIdList()
	{
		return cchv;
	}

	/// <summary>
	/// Each element is read by BinaryHelper.dknw, the counterpart of the dknz call in WriteValue.
	/// </summary>
	protected override object ReadValue(System.IO.BinaryReader reader)
	{
		return BinaryHelper.dknw(reader);
	}

	/// <summary>
	/// The empty case reads no bytes and yields null, matching WriteNothing, which writes none.
	/// </summary>
	protected override object ReadNothing(System.IO.BinaryReader reader)
	{
		return null;
	}

	protected override void WriteValue(System.IO.BinaryWriter writer, object value)
	{
		// Unboxing to long throws InvalidCastException if the stored object is not a boxed long,
		// even one holding an int.
		BinaryHelper.dknz(writer, (long)value);
	}

	protected override void WriteNothing(System.IO.BinaryWriter writer, object value)
	{
	}
}

static class ScopeFactory
{
	public static System.IDisposable CreateScope(DomDocument document, bool flag)
	{
		// The delegate is looked up again on every call rather than cached here, then invoked with
		// the caller's arguments.
		System.Func<DomDocument, bool, System.IDisposable> create = Generics<System.Func<DomDocument, bool, System.IDisposable>>.cofg<int>();
		return create(document, flag);
	}
}

/// <summary>
/// A REAL32_BOX attribute carrying four floats, which are stored and returned in the order the
/// constructor receives them.
/// </summary>
sealed class RectAttribute : BaseAttribute
{
	float firstValue;

	float secondValue;

	float thirdValue;

	float fourthValue;

	public RectAttribute(Aspose.Pcl.Creader.Attr.AttrName name, float first, float second, float third, float fourth)
		: base(AttributeType.REAL32_BOX)
	{
		// The name goes into the inherited fdph field, not into a field of this class.
		fdph = name;
		firstValue = first;
		secondValue = second;
		thirdValue = third;
		fourthValue = fourth;
	}

	public float GetFirstValue()
	{
		return firstValue;
	}

	public void SetFirstValue(float value)
	{
		firstValue = value;
	}

	public float GetSecondValue()
	{
		return secondValue;
	}

	public void SetSecondValue(float value)
	{
		secondValue = value;
	}

	public float GetThirdValue()
	{
		return thirdValue;
	}

	public void SetThirdValue(float value)
	{
		thirdValue = value;
	}

	public float GetFourthValue()
	{
		return fourthValue;
	}

	public void SetFourthValue(float value)
	{
		fourthValue = value;
	}
}

/// <summary>
/// Holds a direction, an upper count and a step for a filter over Item values.
/// </summary>
sealed class BoundedSequence : FilterBase2<Item>
{
	readonly bool isAscending;

	/// <summary>
	/// This int.MaxValue default and the step default of 1 are always overwritten, because the
	/// class's only constructor assigns both fields.
	/// </summary>
	readonly int maxCount = 2147483647;

	readonly int stepSize = 1;

	internal BoundedSequence(bool ascending, int max, int step = 1)
	{
		isAscending = ascending;
		maxCount = max;
		stepSize = step;
	}

	internal bool GetIsAscending()
	{
		return isAscending;
	}

	internal int GetMaxCount()
	{
		return maxCount;
	}

	internal int GetStepSize()
	{
		return stepSize;
	}
}

/// <summary>
/// A write-only stream: reads and seeks return 0, and Length and Position always report 0, whatever
/// value was last assigned to Position.
/// </summary>
sealed class CompressingStream : Stream
{
	protected int flushMode;

	private long position;

	protected Stream innerStream;

	protected Deflater compressor = new Deflater();

	/// <summary>
	/// The literal 4192 in Write and Finish must match this array's length, or the byte counts
	/// worked out from cpdw will be wrong.
	/// </summary>
	protected byte[] outputBuffer = new byte[4192];

	private byte[] singleByte = new byte[1];

	public CompressingStream(Stream stream, int level, bool raw)
	{
		innerStream = stream;
		compressor.cpej(level, raw);
	}

	public override bool CanRead
	{
		get
		{
			return false;
		}
	}

	public override bool CanSeek
	{
		get
		{
			return false;
		}
	}

	public override bool CanWrite
	{
		get
		{
			return true;
		}
	}

	public override long Length
	{
		get
		{
			return 0;
		}
	}

	public override long Position
	{
		get
		{
			return 0;
		}
		set
		{
			position = value;
		}
	}

	/// <summary>
	/// Writing zero bytes returns before the compressor is touched.
	/// </summary>
	public override void Write(byte[] buffer, int offset, int count)
	{
		if (count == 0)
		{
			return;
		}
		// The caller's buffer, offset and count become the compressor's input window.
		compressor.cpdq = buffer;
		compressor.cpdr = offset;
		compressor.cpds = count;
		// Each pass resets the output window to the whole buffer, compresses with flushMode, and
		// writes 4192 - cpdw bytes; for example, 1000 bytes of output leave cpdw at 3192, so 1000
		// bytes are written.
		do
		{
			compressor.cpdu = outputBuffer;
			compressor.cpdv = 0;
			compressor.cpdw = 4192;
			if (compressor.cpek(flushMode) != 0)
			{
				// A nonzero result becomes an IOException whose message ends with the compressor's
				// cpdy value.
				throw new IOException(StringTable3.evnc(561092783) + compressor.cpdy);
			}
			innerStream.Write(outputBuffer, 0, 4192 - compressor.cpdw);
		} while (compressor.cpds > 0 || compressor.cpdw == 0);
	}

	public override long Seek(long offset, System.IO.SeekOrigin origin)
	{
		return 0;
	}

	public override void SetLength(long value)
	{
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		return 0;
	}

	public override void Flush()
	{
		innerStream.Flush();
	}

	public override void WriteByte(byte value)
	{
		// One reused one-element array serves every WriteByte call, so no array is created per
		// byte.
		singleByte[0] = value;
		Write(singleByte, 0, 1);
	}

	// <summary> 
	// Write any remaining output
	// </summary>
	public void Finish()
	{
		// Call this after the last Write so trailing compressed data reaches the inner stream;
		// after ReleaseCompressor the compressor is null and this would throw.
		do
		{
			compressor.cpdu = outputBuffer;
			compressor.cpdv = 0;
			compressor.cpdw = 4192;
			// Results 0 and 1 are both accepted here, and any other value throws.
			int result = compressor.cpek(4);
			if (result != 1)
			{
				if (result != 0)
				{
					throw new IOException(StringTable3.evnc(561092783) + compressor.cpdy);
				}
			}
			// Output is written only when this pass produced at least one byte.
			if (4192 - compressor.cpdw > 0)
			{
				innerStream.Write(outputBuffer, 0, 4192 - compressor.cpdw);
			}
		} while (compressor.cpds > 0 || compressor.cpdw == 0);
		Flush();
	}

	// <summary>
	// End the compressor and release it.
	// </summary>
	public void ReleaseCompressor()
	{
		// Because the field is set to null afterwards, a second call returns here and does
		// nothing.
		if (compressor == null)
		{
			return;
		}
		compressor.cpel();
		compressor.cpeq();
		compressor = null;
	}
}

/// <summary>
/// Apart from its constructors and GetInstance, each member forwards to ResourceHost under a fixed
/// key with an argument array, casting the object returned by adwz where a value is expected.
/// </summary>
sealed class SessionState
{
	/// <summary>
	/// GetInstance returns this field as it stands, so it gives null until something assigns it.
	/// </summary>
	internal static SessionState instance;

	private SourceStore sourceStore;

	private string firstText;

	private string secondText;

	private int firstCount;

	private int secondCount;

	private readonly List<string> names;

	public SessionState()
	{
		// Fields are filled before Initialize runs, so Initialize sees them already set.
		InitializeFields(ref sourceStore, ref firstCount, ref secondCount, ref names);
		Initialize();
	}

	/// <summary>
	/// As a static constructor, this runs once, before the type is first used.
	/// </summary>
	static SessionState()
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "M-+\"g>$G)C", null);
	}

	public static SessionState GetInstance()
	{
		return SessionState.instance;
	}

	static void Register(SessionState state)
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "aB2\\Q>$G)F", new object[1] { state });
	}

	internal bool Matches(string first, string second)
	{
		return (bool)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "!a&]5>$G)E", new object[3] { this, first, second });
	}

	internal static Result CreateWmc()
	{
		return (Result)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "Y#nq7>$G)>", null);
	}

	internal static bool CheckFlag()
	{
		return (bool)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "Uf^l->$G)=", null);
	}

	internal static Result CreateWmcFrom(Source source)
	{
		return (Result)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "4'5`n>$G)0", new object[1] { source });
	}

	internal static Result CreateDefaultWmc()
	{
		return (Result)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "/Qc7`>$G)=", null);
	}

	internal static void InitializeStatics()
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), ">?G-9>$G)F", null);
	}

	internal decimal GetDecimalA()
	{
		return (decimal)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "Slf6'>$G)/", new object[1] { this });
	}

	internal decimal GetDecimalB()
	{
		return (decimal)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "V-$u.>$G)2", new object[1] { this });
	}

	internal void Reset()
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "r)d30>$G)L", new object[1] { this });
	}

	static bool IsValid(Token token)
	{
		return (bool)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "Dcg7M>$G)4", new object[1] { token });
	}

	internal string GetText()
	{
		return (string)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "'3JLF>$G)3", new object[1] { this });
	}

	internal Provider GetProvider()
	{
		return (Provider)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "TNGH)>$G)6", new object[1] { this });
	}

	internal static void InitializeConstants()
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "\"^##8>$G)F", null);
	}

	/// <summary>
	/// The ref values are boxed into an array that the callee may replace entries in.
	/// </summary>
	static void InitializeFields(ref SourceStore store, ref int first, ref int second, ref List<string> list)
	{
		object[] args = new object[4] { store, first, second, list };
		try
		{
			ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "I99`[>$G*:", args);
		}
		finally
		{
			store = (SourceStore)args[0];
			first = (int)args[1];
			second = (int)args[2];
			list = (List<string>)args[3];
		}
	}

	void Initialize()
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "86B,&>$G*?", new object[1] { this });
	}
}

static class PldExtensions
{
	/// <summary>
	/// Both creators wrap the path in a KindedPayload and build an Extension payload with the given
	/// rectangle and a false flag; they differ only in the kind they set.
	/// </summary>
	internal static Payload CreateKindOne(string path, int left, int top, int width, int height)
	{
		KindedPayload obj = new KindedPayload(TokenKind2.KindOne, path);
		Payload result = new Payload(PayloadKind.Extension, obj, left, top, width, height, false);
		return result;
	}

	internal static Payload CreateKindTwo(string path, int left, int top, int width, int height)
	{
		KindedPayload obj = new KindedPayload(TokenKind2.KindTwo, path);
		Payload result = new Payload(PayloadKind.Extension, obj, left, top, width, height, false);
		return result;
	}

	/// <summary>
	/// Returns Unknown unless the payload is Extension kind and its eacl is a KindedPayload; a
	/// payload from CreateKindTwo returns KindTwo.
	/// </summary>
	public static TokenKind2 GetPldKind(this Payload payload)
	{
		KindedPayload kinded = payload.eacl as KindedPayload;
		if (payload.eacm != PayloadKind.Extension || kinded == null)
		{
			return TokenKind2.Unknown;
		}
		return kinded.GetKind();
	}

	sealed class KindedPayload : Payload.PayloadBase
	{
		private TokenKind2 kind;

		public KindedPayload(TokenKind2 kind, object value)
			: base(value)
		{
			SetKind(kind);
		}

		public TokenKind2 GetKind()
		{
			return kind;
		}

		void SetKind(TokenKind2 value)
		{
			kind = value;
		}

		/// <summary>
		/// Lets a caller write var (kind, value) = item; the value comes from the base class's
		/// eaea.
		/// </summary>
		public void Deconstruct(out TokenKind2 kindValue, out object value)
		{
			kindValue = GetKind();
			value = eaea();
		}
	}
}
