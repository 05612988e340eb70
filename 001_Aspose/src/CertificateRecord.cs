/*
 * Pairs a target block with a relative flag and defines equality over both: the targets must match
 * under IsSameAs and the flags must be equal.
 */
using System;

internal sealed class CertificateRecord
{
	private readonly bool isRelative;

	private readonly BodyBlock target;

	public CertificateRecord(PublicKeyInfo2 keyInfo, BodyBlock target)
	{
		if (keyInfo == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301743209));
		}
		this.isRelative = keyInfo.upk();
		this.target = (target ?? throw new ArgumentNullException(StringTable.xjd(-301743220)));
	}

	public CertificateRecord(bool isRelative, BodyBlock target)
	{
		this.isRelative = isRelative;
		this.target = (target ?? throw new ArgumentNullException(StringTable.xjd(-301743111)));
	}

	public bool IsRelative()
	{
		return this.isRelative;
	}

	public BodyBlock Target()
	{
		return this.target;
	}

	public BinaryObject ToKey()
	{
		return CertificateRecord.KeyOf(this);
	}

	public override int GetHashCode()
	{
		int hash = this.Target().GetHashCode();
		bool flag = !this.IsRelative();
		int result;
		if (flag)
		{
			// Complementing the hash keeps records that differ only in the flag from sharing the
			// target's hash.
			result = ~hash;
		}
		else
		{
			result = hash;
		}
		return result;
	}

	public override bool Equals(object obj)
	{
		CertificateRecord other = obj as CertificateRecord;
		return other != null && this.Target().IsSameAs(other.Target()) && this.IsRelative() == other.IsRelative();
	}

	public static BinaryObject KeyOf(CertificateRecord record)
	{
		// The key depends only on the target, so two records that differ only in the flag give
		// keys from the same source.
		return CompositeKey3.KeyFromSource(record.Target());
	}
}
