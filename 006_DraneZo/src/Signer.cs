/*
 * Checks whether expected bytes match what Codec2 encodes for a value under a shared
 * SecureContext, and hashes serialized objects. Verify rejects null expected bytes and handles
 * nested nulls by mode before the context is built once and the value is encoded. ComputeHash
 * concatenates each object's bytes and hands them with c to SignedBlob.
 */
using System;
using System.Collections;
using System.IO;

internal static partial class Signer
{
	private static SecureContext context;

	private static bool initialized = false;

	private static readonly ByteBlock publicExponent = ByteBlock.FromUInt64(65537UL);

	private static readonly byte[] modulus = Signer.ReadModulus();

	private static readonly object syncRoot = new object();

	/// <summary>
	/// Double-checked locking: the outer check skips the monitor once set, and the inner one stops
	/// two threads that both saw false from building the context twice.
	/// </summary>
	private static void EnsureInitialized()
	{
		if (Signer.initialized)
		{
			return;
		}

		object obj = Signer.syncRoot;
		bool lockTaken = false;
		try
		{
			global::System.Threading.Monitor.Enter(obj, ref lockTaken);

			if (Signer.initialized)
			{
				return;
			}

			ByteBlock a = new ByteBlock(1, Signer.modulus);
			// The key pairs the stored modulus bytes with the fixed exponent 65537.
			RulePair b = new RulePair(false, a, Signer.publicExponent);
			Signer.context = new SecureContext(true, b, false);

			Signer.initialized = true;
		}
		finally
		{
			if (lockTaken)
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}
	}

	public static bool Verify(object a, byte[] b, ulong c, int d)
	{
		if (b == null)
		{
			return false;
		}

		if (Signer.ContainsNull(a))
		{
			// d picks the reaction to a nested null: 0 returns false, 1 and 2 throw different
			// exception types, and any other value throws out-of-range.
			switch (d)
			{
			case 0:

				return false;

			case 1:
			{
				ArgumentNullException ex = new ArgumentNullException(StringDecoder2.GetString(1580704460));

				throw ex;
			}
			case 2:
			{
				NullReferenceException ex2 = new NullReferenceException(StringDecoder2.GetString(1580704460));

				throw ex2;
			}
			default:
			{
				ArgumentOutOfRangeException ex3 = new ArgumentOutOfRangeException(StringDecoder2.GetString(1580704448));

				throw ex3;
			}
			}
		}

		Signer.EnsureInitialized();

		byte[] byteArrary = Codec2.Encode(a, c, Signer.context, null);

		return Signer.BytesEqual(b, byteArrary);
	}

	/// <summary>
	/// Unequal lengths fail at once; otherwise the loop stops at the first differing byte.
	/// </summary>
	private static bool BytesEqual(byte[] a, byte[] b)
	{
		if (a.Length != b.Length)
		{
			return false;
		}

		for (int i = 0; i < a.Length; i++)
		{
			if (a[i] != b[i])
			{
				return false;
			}
		}

		return true;
	}

	public static byte[] ComputeHash(object[] a, byte[] b, ulong c)
	{
		if (a == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580704489));
		}

		if (b == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580704482));
		}

		byte[] inArr;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			object[] array = a;

			int j = 0;
			while (j < array.Length)
			{
				byte[] buffer = Codec2.ToBytes(array[j]);

				memoryStream.Write(buffer, 0, buffer.Length);

				j++;
			}

			inArr = memoryStream.ToArray();
		}

		return new SignedBlob(inArr, (long)c).Compute(b);
	}

	/// <summary>
	/// Strings are not walked as sequences of characters. Other enumerables are searched
	/// recursively, so a list holding an array with a null element counts as containing null.
	/// </summary>
	internal static bool ContainsNull(object a)
	{
		if (a == null)
		{
			return true;
		}

		if (!(a is string))
		{
			IEnumerable enumerable = a as IEnumerable;
			if (enumerable != null)
			{
				foreach (object current in enumerable)
				{
					if (Signer.ContainsNull(current))
					{
						return true;
					}
				}
			}
		}

		return false;
	}
}
