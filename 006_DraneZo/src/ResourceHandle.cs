/*
 * Groups several small, unrelated types. ResourceHandle carries a delay, an active flag and an
 * owner session, clones FlaggedDisposable values when resolving them, and drops its owner on
 * Dispose. Adler32Checksum4 keeps the two Adler-32 running sums, reads them from a buffer, updates
 * them over bytes, and exposes them, Update and Matches through numeric member ids. FlagsRecord
 * unpacks a 16-bit word into sixteen flags after a header, SectionWriter4 runs a query when an
 * element begins, and WrapperNode3 forwards tree operations to its single wrapped child.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal sealed class ResourceHandle : IDisposable
{
	private float delay;

	private bool active;

	private DocumentSession2 owner;

	/// <summary>
	/// A new handle starts bound to the given session, with zero delay and inactive.
	/// </summary>
	public ResourceHandle(DocumentSession2 session)
	{
		SetOwner(session);
		SetDelay(0);
		SetActive(false);
	}

	internal float GetDelay()
	{
		return delay;
	}

	internal void SetDelay(float value)
	{
		delay = value;
	}

	internal bool GetActive()
	{
		return active;
	}

	internal void SetActive(bool value)
	{
		active = value;
	}

	internal DocumentSession2 GetOwner()
	{
		return owner;
	}

	private void SetOwner(DocumentSession2 value)
	{
		owner = value;
	}

	public T ResolveAs<T>(T value, SvgElement element, string name)
	{
		// Only FlaggedDisposable values are cloned, so callers get their own copy. Every other
		// value, including null, is returned unchanged.
		FlaggedDisposable disposable = (object)value as FlaggedDisposable;
		if (disposable != null)
		{
			return (T)(object)disposable.Clone3();
		}

		return value;
	}

	public void Dispose()
	{
		Dispose24(true);
	}

	/// <summary>
	/// Disposing only clears the owner reference, so a second call finds no owner and does nothing.
	/// </summary>
	protected void Dispose24(bool disposing)
	{
		if (disposing && GetOwner() != null)
		{
			SetOwner(null);
		}
	}
}

/// <summary>
/// Supplies the PathList that the base aggregator fills, then wraps the filled list and its
/// transform in a SelectorQuery.
/// </summary>
internal sealed class TransformFactory2 : ListAggregator<SelectorQuery, PathList, SvgPoint>
{
	protected override PathList CreateAccumulator()
	{
		return new PathList();
	}

	protected override SelectorQuery Combine(PathList paths, Func<PathList, PathList> transform)
	{
		return new SelectorQuery(paths, transform);
	}
}

internal sealed class Adler32Checksum4 : DynamicMemberBase
{
	public int ChecksumA;

	public int ChecksumB;

	public Adler32Checksum4()
	{
		// Adler-32 starts with A at 1 and B at 0.
		Reset(this);
	}

	protected static void Reset(Adler32Checksum4 checksum)
	{
		checksum.ChecksumA = 1;
		checksum.ChecksumB = 0;
	}

	/// <summary>
	/// Reads four bytes, B's high and low bytes first and then A's, matching the big-endian layout
	/// of an Adler-32 value. Example: bytes 00 05 00 03 give B 5 and A 3.
	/// </summary>
	public static Adler32Checksum4 Read(BufferBase buffer)
	{
		Adler32Checksum4 result = new Adler32Checksum4();
		int highB = buffer.ReadByte();
		int lowB = buffer.ReadByte();
		int highA = buffer.ReadByte();
		int lowA = buffer.ReadByte();
		result.ChecksumA = (highA << 8) | lowA;
		result.ChecksumB = (highB << 8) | lowB;
		return result;
	}

	/// <summary>
	/// Each byte is added into A, and each new A is added into B, both modulo 65521, the Adler-32
	/// prime. Example: starting from A 1 and B 0, a byte of 2 makes A 3 and B 3. The sums are kept
	/// in locals and written back once, after the loop.
	/// </summary>
	public void Update(ByteBuffer buffer, int offset, int count)
	{
		int sumA = ChecksumA;
		int sumB = ChecksumB;
		int index = offset;
		int end = offset + count;
		while (index < end)
		{
			int current = index++;
			int value = buffer.data[current];
			sumA = (sumA + value) % 65521;
			sumB = (sumB + sumA) % 65521;
		}

		ChecksumA = sumA;
		ChecksumB = sumB;
	}

	public bool Matches(Adler32Checksum4 other)
	{
		// A match requires both sums to be equal.
		if (other.ChecksumA != ChecksumA)
		{
			return false;
		}

		return other.ChecksumB == ChecksumB;
	}

	/// <summary>
	/// In each numeric accessor below, ids 21680 and 21681 stand for ChecksumA and ChecksumB.
	/// Assigned doubles are truncated to int, and other ids go to the base class.
	/// </summary>
	public override double GetDoubleWithFlag(string name, int id, double value, bool flag)
	{
		if (id == 21680)
		{
			ChecksumA = (int)value;
			return value;
		}

		if (id == 21681)
		{
			ChecksumB = (int)value;
			return value;
		}

		return base.GetDoubleWithFlag(name, id, value, flag);
	}

	public override object SetObjectWithFlag(string name, int id, object value, bool flag)
	{
		if (id == 21680)
		{
			ChecksumA = StringOps.ToInt32(value);
			return value;
		}

		if (id == 21681)
		{
			ChecksumB = StringOps.ToInt32(value);
			return value;
		}

		return base.SetObjectWithFlag(name, id, value, flag);
	}

	public override object GetFlags(string name, int id, bool first, bool second, bool third)
	{
		// Ids 117802505 and 1072885311 return bindings, which Invoke routes to Update and Matches
		// respectively. The range split only narrows which ids are compared.
		if (id > 21681)
		{
			if (id == 117802505)
			{
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579566454), 117802505);
			}

			if (id == 1072885311)
			{
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579537137), 1072885311);
			}
		}
		else
		{
			if (id == 21680)
			{
				return ChecksumA;
			}

			if (id == 21681)
			{
				return ChecksumB;
			}
		}

		return base.GetFlags(name, id, first, second, third);
	}

	public override double GetNumberWithFlags(string name, int id, bool first, bool second)
	{
		if (id == 21680)
		{
			return ChecksumA;
		}

		if (id != 21681)
		{
			return base.GetNumberWithFlags(name, id, first, second);
		}

		return ChecksumB;
	}

	/// <summary>
	/// Update expects a ByteBuffer followed by offset and count, and Matches expects one
	/// Adler32Checksum4. A wrong argument type fails the cast.
	/// </summary>
	public override object Invoke(string name, int id, object[] arguments)
	{
		if (id == 117802505)
		{
			Update((ByteBuffer)arguments[0], StringOps.ToInt32(arguments[1]), StringOps.ToInt32(arguments[2]));
			return null;
		}

		if (id != 1072885311)
		{
			return base.Invoke(name, id, arguments);
		}

		return Matches((Adler32Checksum4)arguments[0]);
	}

	public override void SetHandler(DynamicArray<string> names)
	{
		// Adds two member names to the list before the base class adds its own.
		names.Add(StringDecoder2.GetString(1580596020));
		names.Add(StringDecoder2.GetString(1580596029));
		base.SetHandler(names);
	}
}

internal sealed class FlagsRecord : BinaryRecord10
{
	private bool flag0;

	private bool flag1;

	private bool flag2;

	private bool flag3;

	private bool flag4;

	private bool flag5;

	private bool flag6;

	private bool flag7;

	private bool flag8;

	private bool flag9;

	private bool flag10;

	private bool flag11;

	private bool flag12;

	private bool flag13;

	private bool flag14;

	private bool flag15;

	private FlagSet4 header = new FlagSet4();

	public FlagsRecord()
	{
	}

	protected override void ReadContent(BinaryReader reader)
	{
		// The header is read first, then a 16-bit word whose bit 0 sets flag0 and bit 15 sets
		// flag15.
		header.ReadFrom(reader);
		uint bits = reader.ReadUInt16();
		flag0 = BitHelper.IsBitSet(bits, 0);
		flag1 = BitHelper.IsBitSet(bits, 1);
		flag2 = BitHelper.IsBitSet(bits, 2);
		flag3 = BitHelper.IsBitSet(bits, 3);
		flag4 = BitHelper.IsBitSet(bits, 4);
		flag5 = BitHelper.IsBitSet(bits, 5);
		flag6 = BitHelper.IsBitSet(bits, 6);
		flag7 = BitHelper.IsBitSet(bits, 7);
		flag8 = BitHelper.IsBitSet(bits, 8);
		flag9 = BitHelper.IsBitSet(bits, 9);
		flag10 = BitHelper.IsBitSet(bits, 10);
		flag11 = BitHelper.IsBitSet(bits, 11);
		flag12 = BitHelper.IsBitSet(bits, 12);
		flag13 = BitHelper.IsBitSet(bits, 13);
		flag14 = BitHelper.IsBitSet(bits, 14);
		flag15 = BitHelper.IsBitSet(bits, 15);
	}
}

internal sealed class SectionWriter4 : CommandBase
{
	internal override string BeginElement(string name, string value)
	{
		// Selects the target and runs a query with the truncated name between two copies of the
		// same string. It then pushes a one-item list holding the current top result, cleans up,
		// and returns null.
		ApplyTarget(name);
		ExecuteQuery(StringDecoder2.GetString(1580711834) + TruncateAt(name, value) + StringDecoder2.GetString(1580711834));
		GetDepthTracker().PushResults(new List<ParseResult> { (ParseResult)GetDepthTracker().PeekResult() });
		Cleanup();
		return null;
	}

	internal override string EndElement(string name)
	{
		return null;
	}

	internal override void SetScopes(Dictionary<string, ResourceScope4> scopes)
	{
	}
}

internal sealed partial class WrapperNode3 : TreeNode4
{
	private NamedHolder<ScaledElement> child;

	internal WrapperNode3(ScaledElement element, ResourceRegistry4 registry) : this(registry)
	{
		SetChild(element);
	}

	internal override void LoadFromXml(XmlElement element)
	{
		// The first XML child is parsed into a temporary carrier, and the carrier's first item
		// becomes the wrapped child.
		ConstraintCarrier carrier = new ConstraintCarrier(context3, -1);
		new XmlReportReader(false).ProcessNode(carrier, element.FirstChild);
		SetChild(carrier[0]);
	}

	internal void SetChild(ScaledElement element)
	{
		// Goes through the context helper with an empty name, instead of assigning the field
		// directly.
		context3.contextHelper.SetReference<ScaledElement>(this, ref child, string.Empty, element);
	}

	internal override void Refresh(bool recursive = true)
	{
		// Nothing is refreshed when no child is set.
		bool hasChild = GetChild() != null;
		if (hasChild)
		{
			GetChild().Refresh(recursive);
		}
	}

	internal override TreeNode4 CreateChild(bool deep, ResourceRegistry4 registry)
	{
		EnsureValid();
		// A deep copy instantiates a new child against the given registry, while a shallow copy
		// shares the same child object.
		return new WrapperNode3(deep ? (ScaledElement)GetChild().Instantiate(true, registry, null, -1) : GetChild(), registry);
	}

	internal override void AddChild(TreeNode4 node)
	{
	}

	internal override void Accept(ContentVisitorBase visitor)
	{
		GetChild().Accept(visitor);
	}

	internal override void Reset()
	{
		// The child is reset before the base reset.
		GetChild().Reset();
		base.Reset();
	}
}
