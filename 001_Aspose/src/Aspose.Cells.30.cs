/*
 * Holds three separate internals. TextBody keeps a reference string plus three lazily created
 * parts and an entry list, and copies and compares them part by part. CommentRecord packs a string
 * into a binary record. EcSigner feeds message bytes into a digest stream, then either turns the
 * digest into a fixed-length signature made of two halves through an inner signer, or checks such
 * a signature. Configure must run first, because Buffer and TryWrite depend on the direction it
 * sets.
 */
using System;
using System.Collections;
using Org.BouncyCastle.Math;

internal sealed class TextBody
{
	internal string reference;

	[FieldFlag]
	private object owner;

	private TextEffects header;

	private LightingSettings trailer;

	internal ArrayList entries;

	private TextInsets body;

	internal TextBody(object owner)
	{
		this.owner = owner;
	}

	internal TextEffects GetHeader()
	{
		return header;
	}

	/// <summary>
	/// The Get accessors may return null, while the Ensure accessors create the part on first use,
	/// so code that writes into a part should call the Ensure form.
	/// </summary>
	internal TextEffects EnsureHeader()
	{
		if (header == null)
		{
			header = new TextEffects();
		}
		return header;
	}

	internal LightingSettings GetTrailer()
	{
		return trailer;
	}

	internal LightingSettings EnsureTrailer()
	{
		if (trailer == null)
		{
			trailer = new LightingSettings();
		}
		return trailer;
	}

	internal TextInsets GetBody()
	{
		return body;
	}

	internal TextInsets EnsureBody()
	{
		if (body == null)
		{
			body = new TextInsets();
		}
		return body;
	}

	internal void CopyFrom(TextBody other)
	{
		// When the source has a reference, only that string is taken and this body's own parts
		// stay as they were. Otherwise each non-null part is deep-copied through its CopyFrom, and
		// the entries go into a new list that holds the same element objects.
		reference = other.reference;
		if (reference == null)
		{
			if (other.body != null)
			{
				body = new TextInsets();
				EnsureBody().CopyFrom(other.body);
			}
			if (other.trailer != null)
			{
				trailer = new LightingSettings();
				trailer.CopyFrom(other.trailer);
			}
			if (other.header != null)
			{
				header = new TextEffects();
				header.CopyFrom(other.header);
			}
			if (other.entries != null)
			{
				entries = new ArrayList();
				entries.AddRange(other.entries);
			}
		}
	}

	/// <summary>
	/// Two parts match when both are null, or when both exist and compare equal; one null and one
	/// set fails. Entries are compared by count only, so lists of equal length with different items
	/// still match. The reference string is not compared.
	/// </summary>
	internal bool Matches(TextBody other)
	{
		if (body != null || other.body != null)
		{
			if (body != null && other.body != null)
			{
				if (!body.IsEquivalentTo(other.body))
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		if (trailer != null || other.trailer != null)
		{
			if (trailer != null && other.trailer != null)
			{
				if (!trailer.IsEqualTo(other.trailer))
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		if (header != null || other.header != null)
		{
			if (header != null && other.header != null)
			{
				if (!header.IsEqualTo(other.header))
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		if (entries != null || other.entries != null)
		{
			if (entries != null && other.entries != null)
			{
				if (entries.Count != other.entries.Count)
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		return true;
	}
}
internal sealed class CommentRecord : RecordBase
{
	internal CommentRecord(string text)
	{
		recordType = 661;
		int length = text.Length;
		// The buffer is 4 bytes plus 2 per character, so text "abc" gives 10 bytes. A null text
		// fails above when its Length is read.
		byte[] array = new byte[4 + length * 2];
		int offset = 0;
		offset = BinaryRecordCodec.WriteNullableString(array, offset, text);
		data = array;
	}
}
internal sealed class EcSigner : IBinaryChannel
{
	private readonly IEncodedInteger signer;

	private readonly IByteStream digestStream;

	private readonly int fieldSize;

	private bool forSigning;

	public string Label()
	{
		return digestStream.ReadText() + StringTable.Get(-301793090) + signer.Text();
	}

	public EcSigner(IEncodedInteger signer, IByteStream digestStream)
	{
		this.signer = signer ?? throw new ArgumentNullException(StringTable.Get(-301856369));
		this.digestStream = digestStream ?? throw new ArgumentNullException(StringTable.Get(-301856380));
		fieldSize = digestStream.Position();
	}

	public void Configure(bool forSigning, CipherParameters parameters)
	{
		this.forSigning = forSigning;
		// The key's flag must agree with the direction: signing needs it set, and verifying needs
		// it clear.
		FlagOperand flagOperand = (FlagOperand)KeyConverter2.Convert(parameters);
		if (forSigning && !flagOperand.GetFlag())
		{
			throw new CustomException(StringTable.Get(-301844683));
		}
		if (!forSigning && flagOperand.GetFlag())
		{
			throw new CustomException(StringTable.Get(-301844727));
		}
		Flush();
		signer.Configure(forSigning, parameters);
	}

	public void WriteByte(byte value)
	{
		digestStream.WriteByte(value);
	}

	public void WriteBytes(byte[] buffer, int offset, int count)
	{
		digestStream.WriteBytes(buffer, offset, count);
	}

	/// <summary>
	/// The signature length is two field-sized halves, so a fieldSize of 32 gives 64.
	/// </summary>
	public int Position()
	{
		return fieldSize * 2;
	}

	public byte[] Buffer()
	{
		if (!forSigning)
		{
			throw new InvalidOperationException(StringTable.Get(-301856271));
		}
		byte[] digest = BinaryHelper.Finish(digestStream);
		try
		{
			// Finish runs outside the try, so its errors pass through unwrapped. Errors from Split
			// or from encoding are rethrown as DataFormatException with the same message.
			BigInteger[] array = signer.Split(digest);
			int num = fieldSize;
			byte[] array2 = new byte[num * 2];
			// array[1] fills the first half and array[0] the second. With a fieldSize of 32, bytes
			// 0-31 hold array[1] and bytes 32-63 hold array[0], which matches how TryWrite reads
			// them back.
			BigIntegerGenerator.ToBytesInto(array[1], array2, 0, num);
			BigIntegerGenerator.ToBytesInto(array[0], array2, num, num);
			return array2;
		}
		catch (Exception exception)
		{
			throw new DataFormatException(exception.Message, exception);
		}
	}

	public bool TryWrite(byte[] signature)
	{
		if (forSigning)
		{
			throw new InvalidOperationException(StringTable.Get(-301856460));
		}
		byte[] digest = BinaryHelper.Finish(digestStream);
		int num;
		BigInteger r;
		BigInteger s;
		try
		{
			num = fieldSize;
			// Both halves are read as unsigned magnitudes in the order Buffer writes them: r from
			// the second half, s from the first. A signature shorter than two halves throws here
			// and is rewrapped.
			r = new BigInteger(1, signature, num, num);
			s = new BigInteger(1, signature, 0, num);
		}
		catch (Exception innerException)
		{
			throw new DataFormatException(StringTable.Get(-301856400), innerException);
		}
		return signer.Verify(digest, r, s);
	}

	public void Flush()
	{
		digestStream.Flush();
	}
}
