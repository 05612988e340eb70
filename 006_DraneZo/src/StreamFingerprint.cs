/*
 * Identifies a stream's content by its length and a hex string of its hash, and keeps the stream
 * so that equal fingerprints can be confirmed byte by byte. Equality compares the hash, then the
 * length, and only then rereads both streams. The hash code uses only the hash and the length, so
 * it agrees with Equals. The stream must support seeking.
 */
using System;
using System.IO;
using System.Text;

internal class StreamFingerprint
{
	private readonly int length;
	
	private readonly string hash;
	
	private Stream stream;

	public StreamFingerprint(Stream  a)
	{
		a.Seek(0, SeekOrigin.Begin);
		
		length = (int) a.Length;

		hash = ComputeHash(a);

		stream = a;
	}

	public bool IsSameContent(StreamFingerprint  a)
	{
		if(ReferenceEquals(null, a))
			return false;
		
		if(ReferenceEquals(this, a))
			return true;
		
		return object.Equals(a.hash, hash) && a.length == length && ContentEquals(a.stream, stream);
	}

	public override bool Equals(object  a)
	{
		if(ReferenceEquals(null, a)) 
			return false;
		
		if(ReferenceEquals(this, a)) 
			return true;
		
		// The exact type check means a subclass instance never equals a StreamFingerprint.
		if(a.GetType() != typeof(StreamFingerprint)) 
			return false;

		return IsSameContent((StreamFingerprint) a);
	}

	public override int GetHashCode()
	{
		int  a = hash != null ? hash.GetHashCode() : 0;
		int  a2 = (a * 397) ^ length;

		return a2;
	}

	public  static bool operator ==(StreamFingerprint  a, StreamFingerprint  b)
	{
		// Going through object.Equals makes two nulls equal and a single null unequal.
		return object.Equals(a, b);
	}

	public static bool operator !=(StreamFingerprint  a, StreamFingerprint  b)
	{
		return !object.Equals(a, b);
	}

	protected string ComputeHash(Stream  a)
	{
		StreamHasher  a2 = new StreamHasher();

		byte[] a3 = a2.ComputeHash(a);
		
		// Rewinds after hashing so that later reads start at the beginning.
		a.Seek(0, SeekOrigin.Begin);
		
		StringBuilder  a4 = new StringBuilder();
		
		for (int i = 0 ; i < a3.Length; i++)
		{
			a4.Append(a3[i].ToString(StringTable5.Lookup(-844750718)));
		}

		return a4.ToString();
	}

	protected bool ContentEquals(Stream  a, Stream  b)
	{
		a.Seek(0, SeekOrigin.Begin);
		
		b.Seek(0, SeekOrigin.Begin);

		// Counts 8-byte blocks, rounded up, so a 20-byte stream gives 3 blocks.
		int  a3 = (int) Math.Ceiling(a.Length / 8.0);

		byte[] a2;
		
		a2 = new byte[8];

		byte[] a4;
		
		a4 = new byte[8];
		
		int  a5 = 0;
		for (; a5 < a3; a5++)
		{
			a.Read(a2, 0, 8);
			
			b.Read(a4, 0, 8);

			if(BitConverter.ToInt64(a2, 0) != BitConverter.ToInt64(a4, 0))
				return false;
		}

		for (; a5 < a.Length; a5++)
		{
			if(a.ReadByte() != b.ReadByte())
				return false;
		}

		return true;
	}
}
