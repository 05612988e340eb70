/*
 * Checks a value against an expected byte signature and builds tags from lists of values. Verify
 * screens the value for nulls, lazily builds a shared transform from the stored modulus and public
 * exponent 65537, encrypts the value with a nonce, and compares the result byte by byte.
 * ComputeTag joins each value's bytes and reads a payload from them using a key and a seed. The
 * transform is created once under a lock and then reused by every later Verify call.
 */
using System;
using System.IO;

internal static class SignatureVerifier
{
	private static FallbackTransform transform;

	private static bool initialized;

	private static readonly BigNumber PublicExponent = BigNumber.ValueOf(65537uL);

	private static readonly byte[] Modulus = SignatureVerifier.GetModulus();

	private static readonly object SyncRoot = new object();

	/// <summary>
	/// Double-checked locking: the unlocked read skips the lock once setup is done, and the second
	/// check inside stops two threads that both saw false from building the transform twice.
	/// </summary>
	private static void EnsureInitialized()
	{
		bool flag = SignatureVerifier.initialized;
		if (!flag)
		{
			object obj = SignatureVerifier.SyncRoot;
			lock (obj)
			{
				bool flag2 = SignatureVerifier.initialized;
				if (!flag2)
				{
					BigNumber modulus = new BigNumber(1, SignatureVerifier.Modulus);
					FlaggedPair keyParameters = new FlaggedPair(false, modulus, SignatureVerifier.PublicExponent);
					SignatureVerifier.transform = new FallbackTransform(true, keyParameters, false);
					SignatureVerifier.initialized = true;
				}
			}
		}
	}

	private static byte[] GetModulus()
	{
		// Public key modulus (placeholder).
		return new byte[256];
	}

	/// <summary>
	/// A null expected array returns false before the value is inspected. A value that is null, or
	/// holds a null inside any nested collection, is handled by mode: 1 throws
	/// ArgumentNullException, 2 throws NullReferenceException, 0 returns false, and any other mode
	/// throws ArgumentOutOfRangeException. Mode is read only in that case.
	/// </summary>
	public static bool Verify(object value, byte[] expected, ulong nonce, int mode)
	{
		bool flag = expected == null;
		bool result;
		if (flag)
		{
			result = false;
		}
		else
		{
			bool flag2 = SignatureVerifier.ContainsNullOrEmpty(value);
			if (flag2)
			{
				bool flag3 = mode == 1;
				if (flag3)
				{
					throw new ArgumentNullException(StringTable.GetString2(-231418136));
				}
				bool flag4 = mode == 2;
				if (flag4)
				{
					throw new NullReferenceException(StringTable.GetString2(-231418136));
				}
				bool flag5 = mode == 0;
				if (!flag5)
				{
					throw new ArgumentOutOfRangeException(StringTable.GetString2(-231418116));
				}
				result = false;
			}
			else
			{
				SignatureVerifier.EnsureInitialized();
				byte[] array = ValueToBytes.EncryptValue(value, nonce, SignatureVerifier.transform, null);
				result = SignatureVerifier.BytesEqual(expected, array);
			}
		}
		return result;
	}

	/// <summary>
	/// Returns false on a length mismatch, and otherwise stops at the first differing byte. Both
	/// arrays must be non-null.
	/// </summary>
	private static bool BytesEqual(byte[] left, byte[] right)
	{
		bool flag = left.Length != right.Length;
		bool result;
		if (flag)
		{
			result = false;
		}
		else
		{
			for (int i = 0; i < left.Length; i++)
			{
				bool flag2 = left[i] != right[i];
				if (flag2)
				{
					return false;
				}
			}
			result = true;
		}
		return result;
	}

	public static byte[] ComputeTag(object[] values, byte[] key, ulong seed)
	{
		bool flag = values == null;
		if (flag)
		{
			throw new ArgumentNullException(StringTable.GetString2(-231418165));
		}
		bool flag2 = key == null;
		if (flag2)
		{
			throw new ArgumentNullException(StringTable.GetString2(-231418146));
		}
		byte[] array;
		byte[] array3;
		// Values are written in order with no separators, so the tag depends on both the bytes and
		// their sequence.
		using (MemoryStream memoryStream = new MemoryStream())
		{
			foreach (object item in values)
			{
				array = ValueToBytes.ToBytes(item);
				memoryStream.Write(array, 0, array.Length);
			}
			array3 = memoryStream.ToArray();
		}
		XorPayloadReader reader = new XorPayloadReader(array3, (long)seed);
		return reader.ReadPayload(key);
	}

	/// <summary>
	/// Strings are treated as leaves even though they are enumerable. Other collections are
	/// searched recursively, so a list holding a null anywhere, even one level down, returns true.
	/// </summary>
	internal static bool ContainsNullOrEmpty(object value)
	{
		bool flag = value == null;
		bool result;
		if (flag)
		{
			result = true;
		}
		else
		{
			bool flag2 = value is string;
			if (!flag2)
			{
				System.Collections.IEnumerable enumerable = value as System.Collections.IEnumerable;
				bool flag3 = enumerable != null;
				if (flag3)
				{
					foreach (object item in enumerable)
					{
						bool flag4 = SignatureVerifier.ContainsNullOrEmpty(item);
						if (flag4)
						{
							return true;
						}
					}
				}
				result = false;
			}
			else
			{
				result = false;
			}
		}
		return result;
	}
}
