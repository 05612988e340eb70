/*
 * Maps group parameter sets from DhGroups to the codes 256 to 260, and reads and writes parameters
 * as two unsigned big integers, modulus then prime. ReadParameters first looks for a code among
 * the five coded groups and checks it against the session's allowed list. Failing that, it
 * searches a wider thirteen-entry table or builds new parameters, then asks the header to accept
 * them. WriteParameters resolves a reference back to parameters and writes the two values in the
 * same order that ReadParameters reads them.
 */
namespace Aspose.Cells;

using System;
using System.IO;
using Org.BouncyCastle.Math;

internal abstract class CurveRegistry4
{
	protected CurveRegistry4()
	{
	}

	public static ObjectReference CreateParameters(ReadContext context, int code)
	{
		// A negative code, or one whose extended value is below 1, yields null instead of a
		// reference.
		if (code < 0 || CharacterTables.GetExtendedValue(code) < 1)
		{
			return null;
		}
		bool compressed = BinaryHelper3.IsCompressed(context);
		return new ObjectReference(code, compressed);
	}

	public static PrimeGroupParameters2 ResolveCurve(ObjectReference reference)
	{
		// A non-negative index means a coded group; otherwise the reference carries its parameters
		// directly.
		int index = reference.GetIndex();
		if (index >= 0)
		{
			return GetNamedCurve(index);
		}
		return reference.GetTarget();
	}

	public static PrimeGroupParameters2 GetNamedCurve(int code)
	{
		return code switch
		{
			256 => DhGroups.AltGroup224, 
			257 => DhGroups.AltGroup256, 
			258 => DhGroups.AltGroup304, 
			259 => DhGroups.AltGroup352, 
			260 => DhGroups.AltGroup400, 
			_ => null, 
		};
	}

	public static int IsPointCompressed(int keyType)
	{
		if (IsAllowedKeyType(keyType))
		{
			return 1;
		}
		return 0;
	}

	public static bool IsAllowedKeyType(int keyType)
	{
		// Only key types 3, 5, 7, 9, 11 and 14 (after GetKeyType) are allowed. IsPointCompressed
		// turns this result into 1 or 0.
		switch (BinaryHelper3.GetKeyType(keyType))
		{
		case 3:
		case 5:
		case 7:
		case 9:
		case 11:
		case 14:
			return true;
		default:
			return false;
		}
	}

	public static int FindCurveCode(BigInteger modulus, BigInteger prime)
	{
		// The codes are tried in ascending order, and the first group whose modulus and prime both
		// match wins.
		int[] codes = new int[5] { 256, 257, 258, 259, 260 };
		foreach (int code in codes)
		{
			PrimeGroupParameters2 group = GetNamedCurve(code);
			if (group != null && group.GetModulus().Equals(modulus) && group.GetPrime().Equals(prime))
			{
				return code;
			}
		}
		return -1;
	}

	public static PrimeGroupParameters2 FindCurve(BigInteger modulus, BigInteger prime)
	{
		// The coded AltGroup sets come first in this table, so they are matched before the other
		// groups.
		PrimeGroupParameters2[] groups = new PrimeGroupParameters2[13]
		{
			DhGroups.AltGroup224, DhGroups.AltGroup256, DhGroups.AltGroup304, DhGroups.AltGroup352, DhGroups.AltGroup400, DhGroups.Group200, DhGroups.Group224, DhGroups.Group256, DhGroups.Group304, DhGroups.Group352,
			DhGroups.Group400, DhGroups.DefaultGroupC, DhGroups.DefaultGroupD
		};
		foreach (PrimeGroupParameters2 group in groups)
		{
			if (group != null && group.GetModulus().Equals(modulus) && group.GetPrime().Equals(prime))
			{
				return group;
			}
		}
		return null;
	}

	public static ObjectReference ReadParameters(ReadContext context, Header5 header, Stream input)
	{
		BigInteger modulus = ReadBigInteger(input);
		BigInteger prime = ReadBigInteger(input);
		int code = FindCurveCode(modulus, prime);
		if (code < 0)
		{
			PrimeGroupParameters2 group = FindCurve(modulus, prime);
			if (group == null)
			{
				// Values found in neither table become new parameters, with null and 0 for the two
				// remaining arguments.
				group = new PrimeGroupParameters2(modulus, null, prime, 0);
			}
			if (!header.AcceptsGroup(group))
			{
				// A group the header rejects raises ShortCodeException(71).
				throw new ShortCodeException(71);
			}
			return new ObjectReference(group);
		}
		int[] allowed = context.GetSession().GetAllowedGroups();
		// A null allowed list places no restriction. Otherwise the code must appear in the list,
		// or ShortCodeException(47) is thrown.
		if (allowed == null || ArrayCopier.Contains(allowed, code))
		{
			return new ObjectReference(code, false);
		}
		throw new ShortCodeException(47);
	}

	public static BigInteger ReadBigInteger(Stream input)
	{
		// Sign 1 makes the bytes read a non-negative magnitude.
		return new BigInteger(1, BinaryHelper3.ReadVector(input, 1));
	}

	public static void WriteParameters(ObjectReference reference, Stream output)
	{
		PrimeGroupParameters2 group = ResolveCurve(reference);
		WriteBigInteger(group.GetModulus(), output);
		WriteBigInteger(group.GetPrime(), output);
	}

	public static void WriteBigInteger(BigInteger value, Stream output)
	{
		BinaryHelper3.WriteVector(BigIntegerGenerator.ToByteArray(value), output);
	}
}
