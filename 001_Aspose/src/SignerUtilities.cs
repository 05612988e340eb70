/*
 * Maps algorithm names and object identifiers to canonical mechanism names, sorts mechanisms into
 * four type families, and builds the parameter objects and generators that go with each. The
 * static constructor fills three case-insensitive tables: algorithms (alias or identifier to
 * mechanism), algorithmTypes (mechanism to family) and oids (mechanism back to ObjectIdentifier).
 * The family predicates and HasFamily read the first two tables in sequence, and
 * CreateTransformForMode picks a parameter type by family. The CreateCharTransform overloads all
 * funnel into CreateNamedCharTransformWithFlag. ValidateLength and ValidateBlockSizes bound counts
 * read from encoded parameters.
 */
using System;
using System.Collections.Generic;

internal static partial class SignerUtilities
{
	/// <summary>
	/// Alias table: many keys, including several ObjectIdentifier.Identifier() strings, share one
	/// mechanism value, so a mechanism can be looked up by any of its spellings.
	/// </summary>
	private static readonly IDictionary<string, string> algorithms;

	/// <summary>
	/// Maps a mechanism to one of four type strings, which select the family predicate and the
	/// generator class in CreateGenerator.
	/// </summary>
	private static readonly IDictionary<string, string> algorithmTypes;

	/// <summary>
	/// Reverse table from a mechanism name to its ObjectIdentifier.
	/// </summary>
	private static readonly IDictionary<string, ObjectIdentifier> oids;

	/// <summary>
	/// Upper bound on the block size accepted by ValidateBlockSizes; it is set to 1024 below.
	/// </summary>
	private static readonly int maxBlockSize;

	static SignerUtilities()
	{
		// OrdinalIgnoreCase on all three tables makes lookups ignore letter case, so callers need
		// not normalise names.
		algorithms = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		algorithmTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		oids = new Dictionary<string, ObjectIdentifier>(StringComparer.OrdinalIgnoreCase);
		maxBlockSize = 1024;
		// Each group of assignments gives one mechanism several keys: literal names plus the
		// Identifier() of a matching ObjectIdentifier. Indexer assignment overwrites, so a
		// repeated key would keep only its last value.
		algorithms[StringTable.Get(-301603980)] = StringTable.Get(-301604007);
		algorithms[StringTable.Get(-301604018)] = StringTable.Get(-301604685);
		algorithms[StringTable.Get(-301427457)] = StringTable.Get(-301604685);
		algorithms[ChartRecordKeys.ChartKey028.Identifier()] = StringTable.Get(-301604685);
		algorithms[StringTable.Get(-301604704)] = StringTable.Get(-301604723);
		algorithms[ChartRecordKeys.ChartKey021.Identifier()] = StringTable.Get(-301604723);
		algorithms[StringTable.Get(-301604630)] = StringTable.Get(-301604649);
		algorithms[ChartRecordKeys.ChartKey022.Identifier()] = StringTable.Get(-301604649);
		algorithms[StringTable.Get(-301604804)] = StringTable.Get(-301604839);
		algorithms[ChartRecordKeys.ChartKey023.Identifier()] = StringTable.Get(-301604839);
		algorithms[StringTable.Get(-301604858)] = StringTable.Get(-301604765);
		algorithms[ChartRecordKeys.ChartKey024.Identifier()] = StringTable.Get(-301604765);
		algorithms[StringTable.Get(-301623045)] = StringTable.Get(-301604792);
		algorithms[StringTable.Get(-301604437)] = StringTable.Get(-301604792);
		algorithms[StringTable.Get(-301623069)] = StringTable.Get(-301604792);
		algorithms[StringTable.Get(-301604462)] = StringTable.Get(-301604792);
		algorithms[ChartRecordKeys.ChartKey025.Identifier()] = StringTable.Get(-301604792);
		algorithms[StringTable.Get(-301623089)] = StringTable.Get(-301604355);
		algorithms[StringTable.Get(-301604392)] = StringTable.Get(-301604355);
		algorithms[StringTable.Get(-301623241)] = StringTable.Get(-301604355);
		algorithms[StringTable.Get(-301604409)] = StringTable.Get(-301604355);
		algorithms[ChartRecordKeys.ChartKey026.Identifier()] = StringTable.Get(-301604355);
		// The value stored here is the same string used as the composite type, and it is
		// registered below as a mechanism whose type is itself.
		algorithms[StringTable.Get(-301846509)] = StringTable.Get(-301604574);
		// The ChartFormat2 identifiers map to mechanisms that literal names further down also
		// reach. Unlike the other identifier keys, they get no reverse entry in oids.
		algorithms[ChartFormat2.FormatKey1.Identifier()] = StringTable.Get(-301604579);
		algorithms[ChartFormat2.FormatKey2.Identifier()] = StringTable.Get(-301604489);
		algorithms[ChartFormat2.FormatKey3.Identifier()] = StringTable.Get(-301604535);
		algorithms[ChartFormat2.FormatKey4.Identifier()] = StringTable.Get(-301603165);
		algorithms[ChartFormat2.FormatKey5.Identifier()] = StringTable.Get(-301603077);
		algorithms[ChartFormat2.FormatKey6.Identifier()] = StringTable.Get(-301603117);
		algorithms[StringTable.Get(-301622447)] = StringTable.Get(-301603285);
		algorithms[StringTable.Get(-301622409)] = StringTable.Get(-301603285);
		algorithms[StringTable.Get(-301603308)] = StringTable.Get(-301603285);
		algorithms[ChartRecordKeys.ChartKey151.Identifier()] = StringTable.Get(-301603285);
		algorithms[StringTable.Get(-301623137)] = StringTable.Get(-301603211);
		algorithms[StringTable.Get(-301623108)] = StringTable.Get(-301603211);
		algorithms[StringTable.Get(-301603241)] = StringTable.Get(-301603211);
		algorithms[ChartRecordKeys.ChartKey152.Identifier()] = StringTable.Get(-301603211);
		algorithms[StringTable.Get(-301602895)] = StringTable.Get(-301602922);
		algorithms[StringTable.Get(-301623180)] = StringTable.Get(-301602922);
		algorithms[StringTable.Get(-301602839)] = StringTable.Get(-301602922);
		algorithms[StringTable.Get(-301623277)] = StringTable.Get(-301602922);
		algorithms[StringTable.Get(-301602867)] = StringTable.Get(-301602922);
		algorithms[StringTable.Get(-301603040)] = StringTable.Get(-301602922);
		algorithms[ChartRecordKeys.ChartKey153.Identifier()] = StringTable.Get(-301602922);
		algorithms[StringTable.Get(-301602952)] = StringTable.Get(-301602979);
		algorithms[StringTable.Get(-301622813)] = StringTable.Get(-301602979);
		algorithms[StringTable.Get(-301603664)] = StringTable.Get(-301602979);
		algorithms[StringTable.Get(-301622902)] = StringTable.Get(-301602979);
		algorithms[StringTable.Get(-301603692)] = StringTable.Get(-301602979);
		algorithms[StringTable.Get(-301603601)] = StringTable.Get(-301602979);
		algorithms[ChartRecordKeys.ChartKey154.Identifier()] = StringTable.Get(-301602979);
		algorithms[StringTable.Get(-301623013)] = StringTable.Get(-301603641);
		algorithms[StringTable.Get(-301622843)] = StringTable.Get(-301603641);
		algorithms[StringTable.Get(-301603804)] = StringTable.Get(-301603641);
		algorithms[ChartRecordKeys.ChartKey155.Identifier()] = StringTable.Get(-301603641);
		algorithms[StringTable.Get(-301622951)] = StringTable.Get(-301603719);
		algorithms[StringTable.Get(-301622918)] = StringTable.Get(-301603719);
		algorithms[StringTable.Get(-301603745)] = StringTable.Get(-301603719);
		algorithms[ChartRecordKeys.ChartKey156.Identifier()] = StringTable.Get(-301603719);
		algorithms[StringTable.Get(-301621604)] = StringTable.Get(-301604579);
		algorithms[StringTable.Get(-301621575)] = StringTable.Get(-301604579);
		algorithms[StringTable.Get(-301621520)] = StringTable.Get(-301604579);
		algorithms[StringTable.Get(-301621715)] = StringTable.Get(-301604489);
		algorithms[StringTable.Get(-301621558)] = StringTable.Get(-301604489);
		algorithms[StringTable.Get(-301621759)] = StringTable.Get(-301604489);
		algorithms[StringTable.Get(-301621314)] = StringTable.Get(-301604535);
		algorithms[StringTable.Get(-301621669)] = StringTable.Get(-301604535);
		algorithms[StringTable.Get(-301621358)] = StringTable.Get(-301604535);
		algorithms[StringTable.Get(-301621300)] = StringTable.Get(-301603165);
		algorithms[StringTable.Get(-301621260)] = StringTable.Get(-301603165);
		algorithms[StringTable.Get(-301621379)] = StringTable.Get(-301603077);
		algorithms[StringTable.Get(-301621467)] = StringTable.Get(-301603077);
		algorithms[StringTable.Get(-301622098)] = StringTable.Get(-301603117);
		algorithms[StringTable.Get(-301621418)] = StringTable.Get(-301603117);
		algorithms[StringTable.Get(-301603395)] = StringTable.Get(-301603419);
		algorithms[StringTable.Get(-301603449)] = StringTable.Get(-301603419);
		algorithms[StringTable.Get(-301603357)] = StringTable.Get(-301603384);
		algorithms[StringTable.Get(-301603537)] = StringTable.Get(-301603384);
		algorithms[StringTable.Get(-301604107)] = StringTable.Get(-301603576);
		algorithms[StringTable.Get(-301603471)] = StringTable.Get(-301603576);
		algorithms[CoreMembers.SchemeKey.Identifier()] = StringTable.Get(-301603576);
		algorithms[StringTable.Get(-301603494)] = StringTable.Get(-301603518);
		algorithms[StringTable.Get(-301598039)] = StringTable.Get(-301603518);
		algorithms[BinaryKeyProvider.SchemeKey04.Identifier()] = StringTable.Get(-301603518);
		algorithms[StringTable.Get(-301598064)] = StringTable.Get(-301597960);
		algorithms[StringTable.Get(-301597977)] = StringTable.Get(-301597960);
		algorithms[BinaryKeyProvider.SchemeKey01.Identifier()] = StringTable.Get(-301597960);
		algorithms[StringTable.Get(-301598002)] = StringTable.Get(-301598154);
		algorithms[StringTable.Get(-301598179)] = StringTable.Get(-301598154);
		algorithms[BinaryKeyProvider.SchemeKey02.Identifier()] = StringTable.Get(-301598154);
		algorithms[StringTable.Get(-301598204)] = StringTable.Get(-301598100);
		algorithms[StringTable.Get(-301598133)] = StringTable.Get(-301598100);
		algorithms[BinaryKeyProvider.SchemeKey03.Identifier()] = StringTable.Get(-301598100);
		// From here on, each ShapeKeyTree identifier pairs with a single literal name, and the
		// last four names map to mechanisms that no identifier reaches.
		algorithms[StringTable.Get(-301597774)] = StringTable.Get(-301597793);
		algorithms[ShapeKeyTree.SecondGroupSecondKey.Identifier()] = StringTable.Get(-301597793);
		algorithms[StringTable.Get(-301597820)] = StringTable.Get(-301597727);
		algorithms[ShapeKeyTree.SecondGroupFirstKey.Identifier()] = StringTable.Get(-301597727);
		algorithms[StringTable.Get(-301597746)] = StringTable.Get(-301597909);
		algorithms[ShapeKeyTree.SecondGroupThirdKey.Identifier()] = StringTable.Get(-301597909);
		algorithms[StringTable.Get(-301597936)] = StringTable.Get(-301597831);
		algorithms[StringTable.Get(-301622001)] = StringTable.Get(-301597854);
		algorithms[StringTable.Get(-301621914)] = StringTable.Get(-301598535);
		algorithms[StringTable.Get(-301624643)] = StringTable.Get(-301598576);
		// Every mechanism stored as a value above gets a type here, so for names registered in
		// this constructor HasFamily reduces to a key check on algorithms. Seven mechanisms fall
		// in the family tested by IsPrimaryFamily, one in IsSecondaryFamily, three in
		// IsTertiaryFamily and the rest in IsCompositeFamily.
		algorithmTypes[StringTable.Get(-301604007)] = StringTable.Get(-301598481);
		algorithmTypes[StringTable.Get(-301604685)] = StringTable.Get(-301598503);
		algorithmTypes[StringTable.Get(-301604723)] = StringTable.Get(-301598481);
		algorithmTypes[StringTable.Get(-301604649)] = StringTable.Get(-301598481);
		algorithmTypes[StringTable.Get(-301604839)] = StringTable.Get(-301598481);
		algorithmTypes[StringTable.Get(-301604765)] = StringTable.Get(-301598481);
		algorithmTypes[StringTable.Get(-301604792)] = StringTable.Get(-301598481);
		algorithmTypes[StringTable.Get(-301604355)] = StringTable.Get(-301598481);
		algorithmTypes[StringTable.Get(-301604574)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301603285)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301603211)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301602922)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301602979)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301603641)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301603719)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301604579)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301604489)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301604535)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301603165)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301603077)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301603117)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301603419)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301603384)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301603576)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301603518)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301597960)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301598154)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301598100)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301597793)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301597727)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301597909)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301597831)] = StringTable.Get(-301604574);
		algorithmTypes[StringTable.Get(-301597854)] = StringTable.Get(-301598517);
		algorithmTypes[StringTable.Get(-301598535)] = StringTable.Get(-301598517);
		algorithmTypes[StringTable.Get(-301598576)] = StringTable.Get(-301598517);
		// For each ObjectIdentifier used as a key in algorithms, except the ChartFormat2 ones,
		// this maps the mechanism back to that same object. ChartKey027 and the schemes accepted
		// by CreateEnvelopeTransform appear in neither table.
		oids[StringTable.Get(-301604723)] = ChartRecordKeys.ChartKey021;
		oids[StringTable.Get(-301604649)] = ChartRecordKeys.ChartKey022;
		oids[StringTable.Get(-301604839)] = ChartRecordKeys.ChartKey023;
		oids[StringTable.Get(-301604765)] = ChartRecordKeys.ChartKey024;
		oids[StringTable.Get(-301604792)] = ChartRecordKeys.ChartKey025;
		oids[StringTable.Get(-301604355)] = ChartRecordKeys.ChartKey026;
		oids[StringTable.Get(-301603285)] = ChartRecordKeys.ChartKey151;
		oids[StringTable.Get(-301603211)] = ChartRecordKeys.ChartKey152;
		oids[StringTable.Get(-301602922)] = ChartRecordKeys.ChartKey153;
		oids[StringTable.Get(-301602979)] = ChartRecordKeys.ChartKey154;
		oids[StringTable.Get(-301603641)] = ChartRecordKeys.ChartKey155;
		oids[StringTable.Get(-301603719)] = ChartRecordKeys.ChartKey156;
		oids[StringTable.Get(-301603576)] = CoreMembers.SchemeKey;
		oids[StringTable.Get(-301603518)] = BinaryKeyProvider.SchemeKey04;
		oids[StringTable.Get(-301597960)] = BinaryKeyProvider.SchemeKey01;
		oids[StringTable.Get(-301598154)] = BinaryKeyProvider.SchemeKey02;
		oids[StringTable.Get(-301598100)] = BinaryKeyProvider.SchemeKey03;
		oids[StringTable.Get(-301597793)] = ShapeKeyTree.SecondGroupSecondKey;
		oids[StringTable.Get(-301597727)] = ShapeKeyTree.SecondGroupFirstKey;
		oids[StringTable.Get(-301597909)] = ShapeKeyTree.SecondGroupThirdKey;
		oids[StringTable.Get(-301604685)] = ChartRecordKeys.ChartKey028;
	}

	/// <summary>
	/// Selects the generator by exact, case-sensitive comparison of the type string, unlike the
	/// case-insensitive tables, then initialises it with key, salt and iterations before returning
	/// it. The tertiary type's generator is built without the digest, and any other type throws
	/// ArgumentException naming it.
	/// </summary>
	private static Encodings CreateGenerator(string type, IByteStream digest, byte[] key, byte[] salt, int iterations)
	{
		Encodings generator;
		if (type.Equals(StringTable.Get(-301598481)))
		{
			generator = new EcbCipher(digest);
		}
		else if (type.Equals(StringTable.Get(-301598503)))
		{
			generator = new CounterModeDeriver(digest);
		}
		else if (type.Equals(StringTable.Get(-301604574)))
		{
			generator = new CfbCipher(digest);
		}
		else
		{
			if (!type.Equals(StringTable.Get(-301598517)))
			{
				throw new ArgumentException(StringTable.Get(-301598523) + type, StringTable.Get(-301598676));
			}
			generator = new KeyStreamCipher();
		}
		generator.ProcessBlocks(key, salt, iterations);
		return generator;
	}

	/// <summary>
	/// Two-step lookup: name to mechanism, then mechanism to type. A name missing from either table
	/// gives false rather than an error, and the next three predicates repeat this pattern, each
	/// comparing with a different type string.
	/// </summary>
	public static bool IsCompositeFamily(string algorithm)
	{
		if (!algorithms.TryGetValue(algorithm, out var mechanism))
		{
			return false;
		}
		if (!algorithmTypes.TryGetValue(mechanism, out var type))
		{
			return false;
		}
		return StringTable.Get(-301604574).Equals(type);
	}

	public static bool IsPrimaryFamily(string algorithm)
	{
		if (!algorithms.TryGetValue(algorithm, out var mechanism))
		{
			return false;
		}
		if (!algorithmTypes.TryGetValue(mechanism, out var type))
		{
			return false;
		}
		return StringTable.Get(-301598481).Equals(type);
	}

	public static bool IsSecondaryFamily(string algorithm)
	{
		if (!algorithms.TryGetValue(algorithm, out var mechanism))
		{
			return false;
		}
		if (!algorithmTypes.TryGetValue(mechanism, out var type))
		{
			return false;
		}
		return StringTable.Get(-301598503).Equals(type);
	}

	public static bool IsTertiaryFamily(string algorithm)
	{
		if (!algorithms.TryGetValue(algorithm, out var mechanism))
		{
			return false;
		}
		if (!algorithmTypes.TryGetValue(mechanism, out var type))
		{
			return false;
		}
		return StringTable.Get(-301598517).Equals(type);
	}

	/// <summary>
	/// True when the name maps to a mechanism that has a type, whatever its family.
	/// </summary>
	public static bool HasFamily(string algorithm)
	{
		if (!algorithms.TryGetValue(algorithm, out var mechanism))
		{
			return false;
		}
		return algorithmTypes.ContainsKey(mechanism);
	}

	public static WritableContent CreateTransform(ObjectIdentifier algorithm, byte[] salt, int iterations)
	{
		return CreateTransformForMode(algorithm.Identifier(), salt, iterations);
	}

	/// <summary>
	/// The composite family gets EcPublicKey2 with iterations passed through CmsCodec.CheckLength,
	/// and the secondary family gets RangeReference3. Everything else, including unregistered
	/// names, gets KeyedAlgorithmPair.
	/// </summary>
	public static WritableContent CreateTransformForMode(string algorithm, byte[] salt, int iterations)
	{
		if (IsCompositeFamily(algorithm))
		{
			return new EcPublicKey2(salt, CmsCodec.CheckLength(iterations));
		}
		if (IsSecondaryFamily(algorithm))
		{
			return new RangeReference3(salt, iterations);
		}
		return new KeyedAlgorithmPair(salt, iterations);
	}

	/// <summary>
	/// Accepts only BinaryKeyProvider schemes 05 through 10 as encryptionAlgorithm; anything else
	/// throws ArgumentException with the algorithm's text appended. For an accepted scheme, a fresh
	/// 16-byte IV is drawn from random and carried inside the scheme value. Salt, iterations and
	/// keyAlgorithm go into the key-derivation part tagged with ChartKey027, and the two halves are
	/// returned as a PolicyPair.
	/// </summary>
	public static WritableContent CreateEnvelopeTransform(ObjectIdentifier encryptionAlgorithm, ObjectIdentifier keyAlgorithm, byte[] salt, int iterations, RandomSource3 random)
	{
		byte[] iv;
		ValueWrapper2 encryptionScheme;
		if (BinaryKeyProvider.SchemeKey05.IsSameAs((BinaryObject)encryptionAlgorithm) || BinaryKeyProvider.SchemeKey07.IsSameAs((BinaryObject)encryptionAlgorithm) || BinaryKeyProvider.SchemeKey09.IsSameAs((BinaryObject)encryptionAlgorithm) || BinaryKeyProvider.SchemeKey06.IsSameAs((BinaryObject)encryptionAlgorithm) || BinaryKeyProvider.SchemeKey08.IsSameAs((BinaryObject)encryptionAlgorithm) || BinaryKeyProvider.SchemeKey10.IsSameAs((BinaryObject)encryptionAlgorithm))
		{
			iv = new byte[16];
			random.NextBytes(iv);
			encryptionScheme = new ValueWrapper2(encryptionAlgorithm, new BigIntegerValue(iv));
		}
		else
		{
			throw new ArgumentException(StringTable.Get(-301598695) + ((encryptionAlgorithm != null) ? encryptionAlgorithm.ToString() : null));
		}
		RangeReference3 parameters = new RangeReference3(salt, iterations, new FunctionWrapper(keyAlgorithm, ByteBufferFactory.Instance));
		FirstPolicy inner = new FirstPolicy(ChartRecordKeys.ChartKey027, parameters);
		return new PolicyPair(inner, encryptionScheme);
	}

	/// <summary>
	/// This and the next four overloads only normalise their input to a name, a flag and a
	/// parameter object. ObjectIdentifier overloads use Identifier(), FunctionWrapper overloads use
	/// the expression's identifier with the parent as parameters, and overloads without a flag pass
	/// false.
	/// </summary>
	public static CipherParameters CreateCharTransform(ObjectIdentifier algorithm, char[] password, WritableContent parameters)
	{
		return CreateNamedCharTransformWithFlag(algorithm.Identifier(), password, false, parameters);
	}

	public static CipherParameters CreateCharTransformWithFlag(ObjectIdentifier algorithm, char[] password, bool wrongPkcs12Zero, WritableContent parameters)
	{
		return CreateNamedCharTransformWithFlag(algorithm.Identifier(), password, wrongPkcs12Zero, parameters);
	}

	public static CipherParameters CreateParameterCharTransform(FunctionWrapper algorithm, char[] password)
	{
		return CreateNamedCharTransformWithFlag(algorithm.GetExpression().Identifier(), password, false, algorithm.GetParent());
	}

	public static CipherParameters CreateParameterCharTransformWithFlag(FunctionWrapper algorithm, char[] password, bool wrongPkcs12Zero)
	{
		return CreateNamedCharTransformWithFlag(algorithm.GetExpression().Identifier(), password, wrongPkcs12Zero, algorithm.GetParent());
	}

	public static CipherParameters CreateNamedCharTransform(string algorithm, char[] password, WritableContent parameters)
	{
		return CreateNamedCharTransformWithFlag(algorithm, password, false, parameters);
	}

	public static object ResolveParameters(ObjectIdentifier algorithm)
	{
		return ResolveParametersByName(algorithm.Identifier());
	}

	/// <summary>
	/// For the secondary family, the parameters are decoded from the wrapper's parent as a
	/// PolicyPair and built from the second part's expression; every other name goes to
	/// ResolveParametersByName.
	/// </summary>
	public static object ResolveKeyParameters(FunctionWrapper algorithm)
	{
		string name = algorithm.GetExpression().Identifier();
		if (IsSecondaryFamily(name))
		{
			return PartFactory.Create(PolicyPair.FromObject(algorithm.GetParent().Open()).GetSecond().GetExpression());
		}
		return ResolveParametersByName(name);
	}

	/// <summary>
	/// The count must convert to int and be positive. The upper bound comes from
	/// CipherModes.GetInt(LookupString15, 5000000); when that call returns 5000000, a count of
	/// 5000000 passes and 5000001 throws with both numbers in the message.
	/// </summary>
	internal static int ValidateLength(Asn1Integer count)
	{
		if (!count.TryGetInt32(out var value) || value <= 0)
		{
			throw new ArgumentException(StringTable.Get(-301598407));
		}
		int limit = CipherModes.GetInt(CipherModes.LookupString15, 5000000);
		if (value > limit)
		{
			throw new ArgumentException(StringTable.Get(-301598433) + value + StringTable.Get(-301598341) + limit);
		}
		return value;
	}

	/// <summary>
	/// Both values must convert to positive ints, blockSize may not exceed maxBlockSize, and cost
	/// times blockSize times 128 may not exceed the limit from CipherModes.GetInt(LookupString16,
	/// 1073741824).
	/// </summary>
	internal static void ValidateBlockSizes(FormatSet parameters)
	{
		if (!parameters.Secondary().TryGetInt32(out var cost) || cost <= 0 || !parameters.Tertiary().TryGetInt32(out var blockSize) || blockSize <= 0)
		{
			throw new ArgumentOutOfRangeException(StringTable.Get(-301598355), StringTable.Get(-301598374));
		}
		if (blockSize > maxBlockSize)
		{
			throw new ArgumentOutOfRangeException(StringTable.Get(-301596998), string.Format(StringTable.Get(-301597001), blockSize, maxBlockSize));
		}
		int limit = CipherModes.GetInt(CipherModes.LookupString16, 1073741824);
		// blockSize * 128 stays within int because blockSize is at most 1024 by now, and the
		// product with cost is taken in long so that large costs cannot overflow. With a limit of
		// 1073741824 and blockSize 8, cost 1048576 gives exactly the limit and passes, while cost
		// 2097152 gives 2147483648 and throws.
		if ((long)cost * (long)(blockSize * 128) > limit)
		{
			throw new ArgumentOutOfRangeException(string.Format(StringTable.Get(-301597056), limit));
		}
	}

	/// <summary>
	/// Applies only to algorithm names ending in one of two suffixes; others are returned
	/// unchanged. A CipherKeyParameters wrapper is rebuilt around the adjusted inner parameters
	/// with its IV kept, recursing until a ByteBuffer9 is reached. That key's bytes are set to odd
	/// parity and wrapped in a new ByteBuffer9, and any other parameter type fails the cast.
	/// </summary>
	private static CipherParameters AdjustKeyParity(string algorithm, CipherParameters parameters)
	{
		if (!StringHelpers.EndsWithText(algorithm, StringTable.Get(-301598226)) && !StringHelpers.EndsWithText(algorithm, StringTable.Get(-301598248)))
		{
			return parameters;
		}
		if (parameters is CipherKeyParameters)
		{
			CipherKeyParameters keyParameters = (CipherKeyParameters)parameters;
			return new CipherKeyParameters(AdjustKeyParity(algorithm, keyParameters.GetParameters()), keyParameters.GetIV());
		}
		byte[] key = ((ByteBuffer9)parameters).GetKey();
		KeyParameterBase.SetOddParity(key);
		return new ByteBuffer9(key);
	}
}
