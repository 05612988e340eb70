/*
 * Pairs a one-byte kind with a byte payload. WriteTo emits a length, the kind byte and the
 * payload. Equality and hashing use the kind together with the payload contents.
 */
using System.IO;

internal class TaggedPayload2
{
	private readonly aq kind;

	private readonly bool extendedLength;

	protected readonly byte[] data;

	protected internal TaggedPayload2(aq c, byte[] e) : this(c, false, e)
	{
	}

	protected internal TaggedPayload2(aq c, bool e, byte[] g)
	{
		this.kind = c;
		this.extendedLength = e;
		this.data = g;
	}

	internal byte[] GetRawData()
	{
		return this.data;
	}

	public virtual aq GetKind()
	{
		return this.kind;
	}

	public virtual byte[] GetPackedData()
	{
		return ArrayCopier.acrp(this.data);
	}

	public virtual void WriteTo(Stream c)
	{
		// The length counts the kind byte too, so a 4-byte payload writes 5. extendedLength is
		// passed through to hou.biyj.
		hou.biyj(c, (long)(1 + this.data.Length), this.extendedLength);
		c.WriteByte((byte)this.kind);
		c.Write(this.data, 0, this.data.Length);
	}

	public override bool Equals(object c)
	{
		TaggedPayload2 other = c as TaggedPayload2;
		return other != null && this.kind == other.kind && ArrayCopier.acro(this.data, other.data);
	}

	public override int GetHashCode()
	{
		return this.kind.GetHashCode() ^ ArrayCopier.acro(this.data);
	}
}
