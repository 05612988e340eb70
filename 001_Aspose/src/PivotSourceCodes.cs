/*
 * Maps identifier strings to factories and size values: a static constructor fills
 * case-insensitive tables that send many alias strings to one canonical name. The Create and
 * code-id methods resolve a name through those tables, then either build a matching object or
 * return the size stored for that canonical name. PivotCacheWriter2 serializes one pivot cache:
 * WriteRecords emits the source description (sheet, consolidation ranges, raw source bytes or
 * external connection records) followed by table or cache records, and WriteCache emits the cache
 * body and its item rows. For the sheet and consolidation paths the byte buffer is sized up front
 * by ComputeSize, so each Write helper's byte count must match what the size methods reserve.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.ExternalConnections;
using Aspose.Cells.Pivot;

internal static partial class PivotSourceCodes
{
	/// <summary>
	/// Alias to canonical record name; every canonical name also maps to itself. Keys compare
	/// ignoring case, and a later registration of the same alias replaces the earlier target.
	/// </summary>
	private static readonly IDictionary<string, string> recordNames;

	/// <summary>
	/// Alias to canonical reader name, filled the same way as recordNames but read only by
	/// CreateReaderFromName.
	/// </summary>
	private static readonly IDictionary<string, string> readerNames;

	/// <summary>
	/// Canonical name to size; CreateRecordFromName and GetCodeIdFromName reject a resolved name
	/// that has no entry here.
	/// </summary>
	private static readonly IDictionary<string, int> defaultSizes;

	/// <summary>
	/// Canonical names that TryGetCodeIdFromName accepts; a name can have a size in defaultSizes
	/// and still be refused there if it is missing from this set.
	/// </summary>
	private static readonly HashSet<string> codeIdNames;

	/// <summary>
	/// Runs once before first use; if any registration throws, for example a duplicate key in
	/// AddDefaultSize, the type fails to initialize and every later call on the class fails too.
	/// </summary>
	static PivotSourceCodes()
	{
		// All four tables use OrdinalIgnoreCase, so lookups ignore letter case but apply no
		// culture rules.
		recordNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		readerNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		defaultSizes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		codeIdNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			StringTable.Get(-301827434),
			StringTable.Get(-301827455),
			StringTable.Get(-301827332),
			StringTable.Get(-301625020),
			StringTable.Get(-301623626),
			StringTable.Get(-301623648),
			StringTable.Get(-301623662),
			StringTable.Get(-301623680),
			StringTable.Get(-301623562),
			StringTable.Get(-301793036),
			StringTable.Get(-301827345),
			StringTable.Get(-301793114),
			StringTable.Get(-301768121)
		};
		// Each call registers a canonical name plus its aliases; calls with Array.Empty register
		// only the name mapping to itself.
		AddRecordAliases(StringTable.Get(-301793054), StringTable.Get(-301792812));
		AddRecordAliases(StringTable.Get(-301827434), HyperlinkGuids.PrimaryKey, BinaryKeyProvider.Key17, BinaryKeyProvider.Key22, BinaryKeyProvider.Key19, BinaryKeyProvider.Key16, BinaryKeyProvider.Key21, BinaryKeyProvider.Key18, BinaryKeyProvider.Key20, BinaryKeyProvider.Key23);
		AddRecordAliases(StringTable.Get(-301827455), HyperlinkGuids.SecondaryKey, BinaryKeyProvider.Key26, BinaryKeyProvider.Key31, BinaryKeyProvider.Key28, BinaryKeyProvider.Key25, BinaryKeyProvider.Key30, BinaryKeyProvider.Key27, BinaryKeyProvider.Key29, BinaryKeyProvider.Key32);
		AddRecordAliases(StringTable.Get(-301827332), HyperlinkGuids.TertiaryKey, BinaryKeyProvider.Key35, BinaryKeyProvider.Key40, BinaryKeyProvider.Key37, BinaryKeyProvider.Key34, BinaryKeyProvider.Key39, BinaryKeyProvider.Key36, BinaryKeyProvider.Key38, BinaryKeyProvider.Key41);
		AddRecordAliases(StringTable.Get(-301827419), StringTable.Get(-301622156), AlgorithmOids.Oid7);
		AddRecordAliases(StringTable.Get(-301767748), StringTable.Get(-301792826));
		AddRecordAliases(StringTable.Get(-301821142), Array.Empty<object>());
		AddRecordAliases(StringTable.Get(-301625020), CipherModeOids.Mode02, CipherModeOids.Mode25, CipherModeOids.Mode03, CipherModeOids.Mode05, CipherModeOids.Mode01, CipherModeOids.Mode22, CipherModeOids.Mode28, CipherModeOids.Mode31, CipherModeOids.Mode19, CipherModeOids.Mode04);
		AddRecordAliases(StringTable.Get(-301623626), CipherModeOids.Mode07, CipherModeOids.Mode26, CipherModeOids.Mode08, CipherModeOids.Mode10, CipherModeOids.Mode06, CipherModeOids.Mode23, CipherModeOids.Mode29, CipherModeOids.Mode32, CipherModeOids.Mode20, CipherModeOids.Mode09);
		AddRecordAliases(StringTable.Get(-301623648), CipherModeOids.Mode12, CipherModeOids.Mode27, CipherModeOids.Mode13, CipherModeOids.Mode15, CipherModeOids.Mode11, CipherModeOids.Mode24, CipherModeOids.Mode30, CipherModeOids.Mode33, CipherModeOids.Mode21, CipherModeOids.Mode14);
		AddRecordAliases(StringTable.Get(-301623662), ShapeKeyProvider.Key1, ShapeKeyProvider.Key4);
		AddRecordAliases(StringTable.Get(-301623680), ShapeKeyProvider.Key2, ShapeKeyProvider.Key5);
		AddRecordAliases(StringTable.Get(-301623562), ShapeKeyProvider.Key3, ShapeKeyProvider.Key6);
		AddRecordAliases(StringTable.Get(-301793133), AlgorithmOids.Oid1);
		AddRecordAliases(StringTable.Get(-301820409), Array.Empty<object>());
		AddRecordAliases(StringTable.Get(-301623580), Array.Empty<object>());
		AddRecordAliases(StringTable.Get(-301621833), StringTable.Get(-301622202), StringTable.Get(-301621850), ChartRecordKeys.ChartKey085);
		AddRecordAliases(StringTable.Get(-301623593), StringTable.Get(-301623609));
		AddRecordAliases(StringTable.Get(-301793036), CoreMembers.Member2, CoreMembers.Member4, CoreMembers.Member1, CoreMembers.Member3);
		AddRecordAliases(StringTable.Get(-301793109), StringTable.Get(-301623762), StringTable.Get(-301844926), CoreMembers.Member5);
		AddRecordAliases(StringTable.Get(-301827345), ChartRecordKeys.ChartKey031, ChartRecordKeys.ChartKey077);
		AddRecordAliases(StringTable.Get(-301622020), StringTable.Get(-301622137), StringTable.Get(-301622036), PropertyKeys.Entry);
		AddRecordAliases(StringTable.Get(-301623779), Array.Empty<object>());
		AddRecordAliases(StringTable.Get(-301623799), Array.Empty<object>());
		AddRecordAliases(StringTable.Get(-301793114), AlgorithmOids.Oid3);
		AddRecordAliases(StringTable.Get(-301623803), Array.Empty<object>());
		AddRecordAliases(StringTable.Get(-301768082), ChartRecordKeys.ChartKey032, ChartRecordKeys.ChartKey078);
		AddRecordAliases(StringTable.Get(-301801394), StringTable.Get(-301622520), ChartRecordKeys.ChartKey033);
		AddRecordAliases(StringTable.Get(-301622222), StringTable.Get(-301801404));
		AddRecordAliases(StringTable.Get(-301801081), Array.Empty<object>());
		AddRecordAliases(StringTable.Get(-301801022), Array.Empty<object>());
		AddRecordAliases(StringTable.Get(-301623689), Array.Empty<object>());
		AddRecordAliases(StringTable.Get(-301623712), Array.Empty<object>());
		AddRecordAliases(StringTable.Get(-301768121), NamespaceConstants.SecondNamespace, NamespaceConstants.FirstNamespace);
		AddRecordAliases(StringTable.Get(-301623726), Array.Empty<object>());
		AddRecordAliases(StringTable.Get(-301795289), Array.Empty<object>());
		AddRecordAliases(StringTable.Get(-301800115), Array.Empty<object>());
		AddRecordAliases(StringTable.Get(-301794948), Array.Empty<object>());
		AddRecordAliases(StringTable.Get(-301623732), Array.Empty<object>());
		AddRecordAliases(StringTable.Get(-301623376), Array.Empty<object>());
		AddRecordAliases(StringTable.Get(-301623388), Array.Empty<object>());
		AddRecordAliases(StringTable.Get(-301623409), Array.Empty<object>());
		AddRecordAliases(StringTable.Get(-301623303), Array.Empty<object>());
		AddRecordAliases(StringTable.Get(-301793526), Array.Empty<object>());
		AddRecordAliases(StringTable.Get(-301794096), Array.Empty<object>());
		AddRecordAliases(StringTable.Get(-301794210), Array.Empty<object>());
		// These names are stored under a prefixed canonical key, with two other prefixed spellings
		// and the listed aliases mapping to it.
		AddPrefixedRecordAliases(StringTable.Get(-301777300), Array.Empty<object>());
		AddPrefixedRecordAliases(StringTable.Get(-301764672), Array.Empty<object>());
		AddPrefixedRecordAliases(StringTable.Get(-301380335), KeyDefinitions.SlotFourChildBaseOne);
		AddPrefixedRecordAliases(StringTable.Get(-301380311), ChartRecordKeys.ChartKey038, KeyDefinitions.SlotFourChildBaseTwo);
		AddPrefixedRecordAliases(StringTable.Get(-301777323), ChartRecordKeys.ChartKey039);
		AddPrefixedRecordAliases(StringTable.Get(-301380314), ChartRecordKeys.ChartKey040);
		AddPrefixedRecordAliases(StringTable.Get(-301777318), ChartRecordKeys.ChartKey041);
		AddPrefixedRecordAliases(StringTable.Get(-301426882), ChartRecordKeys.ChartKey042);
		AddPrefixedRecordAliases(StringTable.Get(-301827507), ChartRecordKeys.ChartKey043);
		AddPrefixedRecordAliases(StringTable.Get(-301827490), Array.Empty<object>());
		AddPrefixedRecordAliases(StringTable.Get(-301827165), ChartRecordKeys.ChartKey044);
		AddPrefixedRecordAliases(StringTable.Get(-301827140), Array.Empty<object>());
		AddPrefixedRecordAliases(StringTable.Get(-301624383), Array.Empty<object>());
		AddPrefixedRecordAliases(StringTable.Get(-301624544), Array.Empty<object>());
		AddPrefixedRecordAliases(StringTable.Get(-301624569), Array.Empty<object>());
		AddPrefixedRecordAliases(StringTable.Get(-301624474), Array.Empty<object>());
		AddPrefixedRecordAliases(StringTable.Get(-301624507), Array.Empty<object>());
		AddPrefixedRecordAliases(StringTable.Get(-301777005), BinaryKeyProvider.Key05);
		AddPrefixedRecordAliases(StringTable.Get(-301777344), BinaryKeyProvider.Key06);
		AddPrefixedRecordAliases(StringTable.Get(-301776975), BinaryKeyProvider.Key07);
		AddPrefixedRecordAliases(StringTable.Get(-301776990), BinaryKeyProvider.Key08);
		AddPrefixedRecordAliases(StringTable.Get(-301764851), Array.Empty<object>());
		AddPrefixedRecordAliases(StringTable.Get(-301777284), KeyDefinitions.SlotFourChildBaseFour);
		AddPrefixedRecordAliases(StringTable.Get(-301792264), KeyDefinitions.SlotFourChildBaseThree);
		AddPrefixedRecordAliases(StringTable.Get(-301765459), FontFormat.FirstKey);
		AddPrefixedRecordAliases(StringTable.Get(-301765389), FontFormat.SecondKey);
		// Reader names are kept apart from record names, so the same string may resolve
		// differently in the two tables.
		AddReaderAliases(StringTable.Get(-301627718), StringTable.Get(-301629098));
		AddReaderAliases(StringTable.Get(-301792500), Array.Empty<object>());
		AddReaderAliases(StringTable.Get(-301454110), AttributeKeyProvider.Key1, OidRegistry.RegistryOid44, OidRegistry.RegistryOid45, OidRegistry.RegistryOid46, OidRegistry.RegistryOid47, AttributeKeyProvider.Key2, OidRegistry.RegistryOid51, OidRegistry.RegistryOid52, OidRegistry.RegistryOid53, OidRegistry.RegistryOid54);
		AddReaderAliases(StringTable.Get(-301779527), StringTable.Get(-301621823));
		AddReaderAliases(StringTable.Get(-301847195), Array.Empty<object>());
		AddReaderAliases(StringTable.Get(-301847215), AttributeKeyProvider.Key3, OidRegistry.RegistryOid56, OidRegistry.RegistryOid57, OidRegistry.RegistryOid58, OidRegistry.RegistryOid59);
		AddReaderAliases(StringTable.Get(-301779965), Array.Empty<object>());
		AddReaderAliases(StringTable.Get(-301765442), StringTable.Get(-301623317), StringTable.Get(-301627627));
		AddReaderAliases(StringTable.Get(-301623335), StringTable.Get(-301623357));
		AddReaderAliases(StringTable.Get(-301792668), StringTable.Get(-301856044), StringTable.Get(-301855809), FlagMembers.Member3);
		AddReaderAliases(StringTable.Get(-301847797), StringTable.Get(-301856630), FlagMembers.Member4);
		AddReaderAliases(StringTable.Get(-301623498), Array.Empty<object>());
		AddReaderAliases(StringTable.Get(-301764787), StringTable.Get(-301623520), StringTable.Get(-301623536));
		AddReaderAliases(StringTable.Get(-301623547), Array.Empty<object>());
		AddReaderAliases(StringTable.Get(-301623440), Array.Empty<object>());
		AddReaderAliases(StringTable.Get(-301978963), ChartRecordKeys.ChartKey002);
		AddReaderAliases(StringTable.Get(-301623453), Array.Empty<object>());
		AddReaderAliases(StringTable.Get(-301623470), Array.Empty<object>());
		AddReaderAliases(StringTable.Get(-301627603), FlagMembers.Member1);
		AddReaderAliases(StringTable.Get(-301627624), FlagMembers.Member2);
		// Sizes are grouped by value; a name listed under two sizes would throw here because
		// AddDefaultSize uses Add, not the indexer.
		AddDefaultSize(64, StringTable.Get(-301793036));
		AddDefaultSize(80, StringTable.Get(-301795289));
		AddDefaultSize(128, StringTable.Get(-301827434), StringTable.Get(-301625020), StringTable.Get(-301827419), StringTable.Get(-301623662), StringTable.Get(-301793133), StringTable.Get(-301623580), StringTable.Get(-301793109), StringTable.Get(-301623779), StringTable.Get(-301623476), StringTable.Get(-301624130), StringTable.Get(-301624152), StringTable.Get(-301624166), StringTable.Get(-301793114), StringTable.Get(-301623803), StringTable.Get(-301768082), StringTable.Get(-301801394), StringTable.Get(-301622222), StringTable.Get(-301623712), StringTable.Get(-301768121), StringTable.Get(-301800115), StringTable.Get(-301794948), StringTable.Get(-301794210), StringTable.Get(-301793526), StringTable.Get(-301794096));
		AddDefaultSize(160, StringTable.Get(-301624178), StringTable.Get(-301827089));
		AddDefaultSize(192, StringTable.Get(-301793054), StringTable.Get(-301827455), StringTable.Get(-301623626), StringTable.Get(-301623680), StringTable.Get(-301827345), StringTable.Get(-301624078), StringTable.Get(-301623689), StringTable.Get(-301623726), StringTable.Get(-301623409));
		AddDefaultSize(224, StringTable.Get(-301827222), StringTable.Get(-301624094), StringTable.Get(-301827112), StringTable.Get(-301624106), StringTable.Get(-301827300));
		AddDefaultSize(256, StringTable.Get(-301827332), StringTable.Get(-301821142), StringTable.Get(-301623648), StringTable.Get(-301767748), StringTable.Get(-301623562), StringTable.Get(-301820409), StringTable.Get(-301621833), StringTable.Get(-301622020), StringTable.Get(-301623799), StringTable.Get(-301624263), StringTable.Get(-301827233), StringTable.Get(-301624283), StringTable.Get(-301827121), StringTable.Get(-301624311), StringTable.Get(-301827321), StringTable.Get(-301801081), StringTable.Get(-301801022), StringTable.Get(-301623732), StringTable.Get(-301623303), StringTable.Get(-301623593));
		AddDefaultSize(288, StringTable.Get(-301624196));
		AddDefaultSize(384, StringTable.Get(-301827252), StringTable.Get(-301624224), StringTable.Get(-301827266));
		AddDefaultSize(512, StringTable.Get(-301624236), StringTable.Get(-301827919), StringTable.Get(-301623888), StringTable.Get(-301827283), StringTable.Get(-301623376));
		AddDefaultSize(1024, StringTable.Get(-301623388));
	}

	/// <summary>
	/// Registers one size for each given name; Add throws ArgumentException on a name already
	/// present, even in different letter case.
	/// </summary>
	private static void AddDefaultSize(int size, params string[] names)
	{
		string[] array = names;
		foreach (string key in array)
		{
			defaultSizes.Add(key, size);
		}
	}

	/// <summary>
	/// The indexer overwrites, so registering an alias that is already present moves it to the new
	/// canonical name. Each alias object is turned into its key with ToString, so a null alias
	/// throws NullReferenceException.
	/// </summary>
	private static void AddRecordAliases(string name, params object[] aliases)
	{
		recordNames[name] = name;
		object[] array = aliases;
		foreach (object value in array)
		{
			recordNames[value.ToString()] = name;
		}
	}

	/// <summary>
	/// Same overwrite and ToString behaviour as AddRecordAliases, applied to readerNames.
	/// </summary>
	private static void AddReaderAliases(string name, params object[] aliases)
	{
		readerNames[name] = name;
		object[] array = aliases;
		foreach (object value in array)
		{
			readerNames[value.ToString()] = name;
		}
	}

	/// <summary>
	/// Builds the canonical key by prepending one fixed prefix, then maps two other
	/// prefix-plus-name forms and each alias to that key. Sizes and code ids for these entries are
	/// looked up under the prefixed key, not the bare name.
	/// </summary>
	private static void AddPrefixedRecordAliases(string name, params object[] aliases)
	{
		string text = StringTable.Get(-301623900) + name;
		recordNames[text] = text;
		recordNames[StringTable.Get(-301623919) + name] = text;
		recordNames[StringTable.Get(-301623923) + name] = text;
		object[] array = aliases;
		foreach (object value in array)
		{
			recordNames[value.ToString()] = text;
		}
	}

	/// <summary>
	/// Uses the identifier's string form, so an ObjectIdentifier and its text resolve the same way.
	/// </summary>
	public static KeyGeneratorBase CreateRecord(ObjectIdentifier oid)
	{
		return CreateRecordFromName(oid.GetId());
	}

	/// <summary>
	/// Two-step check: the name must resolve through GetRecordName, and the resolved name must have
	/// a size. Each failure throws EncodeException whose message includes the input name, and the
	/// second message also includes the resolved name.
	/// </summary>
	public static KeyGeneratorBase CreateRecordFromName(string name)
	{
		string text = GetRecordName(name);
		if (text == null)
		{
			throw new EncodeException(StringTable.Get(-301623815) + name + StringTable.Get(-301628255));
		}
		int num = GetDefaultSize(text);
		if (num == -1)
		{
			throw new EncodeException(StringTable.Get(-301623815) + name + StringTable.Get(-301274012) + text + StringTable.Get(-301623827));
		}
		// Only the size decides the product for most names; two special cases pick a different
		// class, while every other resolved name gets a plain KeyGeneratorBase of that size.
		if (text == StringTable.Get(-301793036))
		{
			return new KeyGenerator2(num);
		}
		if (text == StringTable.Get(-301793109) || text == StringTable.Get(-301827345))
		{
			return new RecordBaseVariant(num);
		}
		return new KeyGeneratorBase(num);
	}

	/// <summary>
	/// Resolves by the identifier's string form, as CreateRecord does.
	/// </summary>
	public static IScopeHolder CreateReader(ObjectIdentifier oid)
	{
		return CreateReaderFromName(oid.GetId());
	}

	/// <summary>
	/// Resolution goes through readerNames only; a name that resolves but matches no branch below
	/// still throws, with the resolved name in the message.
	/// </summary>
	public static IScopeHolder CreateReaderFromName(string name)
	{
		string text = GetReaderName(name);
		if (text == null)
		{
			throw new EncodeException(StringTable.Get(-301623850) + name + StringTable.Get(-301628255));
		}
		if (text == StringTable.Get(-301627718))
		{
			return new EcKeyPairGenerator();
		}
		if (text == StringTable.Get(-301792500))
		{
			return new DefaultKeyPairGenerator();
		}
		// Prefix match rather than equality, so any resolved name starting with this text reaches
		// EcKeyPairGenerator2, which receives the full resolved name. Only the two exact checks
		// above are tested before it.
		if (StringHelpers.StartsWithText(text, StringTable.Get(-301454110)))
		{
			return new EcKeyPairGenerator2(text);
		}
		if (text == StringTable.Get(-301792668))
		{
			return new SourceAdapter();
		}
		if (text == StringTable.Get(-301847797))
		{
			return new ReaderFactory2();
		}
		if (text == StringTable.Get(-301623498))
		{
			return new KeyPairGenerator3();
		}
		if (text == StringTable.Get(-301764787))
		{
			return new KeyPairGenerator4();
		}
		if (text == StringTable.Get(-301623547))
		{
			return new PivotCacheStreams();
		}
		if (text == StringTable.Get(-301623440))
		{
			return new EncryptedPackageLoader();
		}
		// Two different resolved names share one product type here.
		if (text == StringTable.Get(-301978963) || text == StringTable.Get(-301623453))
		{
			return new KeyPairGenerator5();
		}
		if (text == StringTable.Get(-301623470))
		{
			return new StreamCipherFactory();
		}
		if (text == StringTable.Get(-301627603))
		{
			return new PackageBuilder();
		}
		if (text == StringTable.Get(-301627624))
		{
			return new KeyPairGenerator6();
		}
		throw new EncodeException(StringTable.Get(-301623850) + name + StringTable.Get(-301274012) + text + StringTable.Get(-301623827));
	}

	/// <summary>
	/// Same lookup as CreateRecord but returns the stored size instead of building an object.
	/// </summary>
	internal static int GetCodeId(ObjectIdentifier oid)
	{
		return GetCodeIdFromName(oid.GetId());
	}

	/// <summary>
	/// Throws for names that do not resolve or have no size; unlike TryGetCodeIdFromName it does
	/// not consult codeIdNames.
	/// </summary>
	internal static int GetCodeIdFromName(string name)
	{
		string text = GetRecordName(name);
		if (text == null)
		{
			throw new EncodeException(StringTable.Get(-301623815) + name + StringTable.Get(-301628255));
		}
		int num = GetDefaultSize(text);
		if (num == -1)
		{
			throw new EncodeException(StringTable.Get(-301623815) + name + StringTable.Get(-301274012) + text + StringTable.Get(-301623827));
		}
		return num;
	}

	/// <summary>
	/// Non-throwing counterpart of GetCodeId.
	/// </summary>
	internal static bool TryGetCodeId(ObjectIdentifier oid, out int codeId)
	{
		return TryGetCodeIdFromName(oid.GetId(), out codeId);
	}

	/// <summary>
	/// Succeeds only when the name resolves, the result is in codeIdNames and a size is stored;
	/// otherwise codeId is -1 and false is returned.
	/// </summary>
	internal static bool TryGetCodeIdFromName(string name, out int codeId)
	{
		string text = GetRecordName(name);
		if (text != null && codeIdNames.Contains(text) && defaultSizes.TryGetValue(text, out codeId))
		{
			return true;
		}
		codeId = -1;
		return false;
	}

	/// <summary>
	/// Returns -1 for unknown names; callers treat -1 as missing, which works because every stored
	/// size is positive.
	/// </summary>
	private static int GetDefaultSize(string name)
	{
		if (!defaultSizes.TryGetValue(name, out var value))
		{
			return -1;
		}
		return value;
	}
}

/// <summary>
/// Carries a PivotWriterState through a write.
/// </summary>
internal sealed class PivotContext
{
	internal PivotWriterState State;
}

/// <summary>
/// Writes one pivot cache, using the builder's prepared source fields and the cache it was built
/// from.
/// </summary>
internal sealed class PivotCacheWriter2
{
	private PivotCacheBuilder builder;

	private PivotCache cache;

	/// <summary>
	/// Keeps the builder for its SourceFields and caches its SourceCache, which every write method
	/// reads.
	/// </summary>
	internal PivotCacheWriter2(PivotCacheBuilder source)
	{
		builder = source;
		cache = source.SourceCache;
	}

	/// <summary>
	/// Starts at 12 for the sheet-index and source-type records, each a 4-byte header plus 2-byte
	/// value. Sheet sources add the size of only the first source field, and consolidation adds
	/// ComputeSourceSize; any other source type stays at 12.
	/// </summary>
	internal int ComputeSize()
	{
		int num = 12;
		switch (cache.DataSource.GetSourceType())
		{
		case PivotTableSourceType.Sheet:
			num += builder.SourceFields[0].GetSize();
			break;
		case PivotTableSourceType.Consolidation:
			num += ComputeSourceSize();
			break;
		}
		return num;
	}

	/// <summary>
	/// Mirrors WriteSourceRecords byte for byte: 10 for the header, each source field's size, 4
	/// plus 2 per item index for each range, and for each page group 6 plus 6 plus the encoded
	/// length for each name. Example: one range with 3 indexes adds 4 + 6 = 10.
	/// </summary>
	internal int ComputeSourceSize()
	{
		int num = 10;
		PivotFieldSet fieldSet = (PivotFieldSet)cache.DataSource;
		for (int i = 0; i < builder.SourceFields.Length; i++)
		{
			num += builder.SourceFields[i].GetSize();
		}
		for (int j = 0; j < fieldSet.Ranges.Length; j++)
		{
			num += 4 + ((fieldSet.Ranges[j].ItemIndexes != null) ? (2 * fieldSet.Ranges[j].ItemIndexes.Length) : 0);
		}
		if (fieldSet.PageNames != null)
		{
			for (int k = 0; k < fieldSet.PageNames.Length; k++)
			{
				int num2 = fieldSet.PageNames[k].Length;
				num += 6;
				for (int l = 0; l < num2; l++)
				{
					num += 6 + StringCodec.GetByteCount(fieldSet.PageNames[k][l]);
				}
			}
		}
		return num;
	}

	/// <summary>
	/// A skipped cache writes nothing. Otherwise the two leading records and the source payload are
	/// built in one buffer sized by ComputeSize and written in a single call.
	/// </summary>
	internal void WriteRecords(BinaryStreamWriter writer)
	{
		if (cache.IsSkipped())
		{
			return;
		}
		byte[] array = new byte[ComputeSize()];
		int num = 0;
		num += WriteSheetIndexRecord(array, num, cache.StreamId);
		PivotTableSourceType pivotTableSourceType = cache.DataSource.GetSourceType();
		num += WriteSourceTypeRecord(array, num, pivotTableSourceType);
		// Sheet and consolidation sources continue to the table records below; every other source
		// type writes its extra data and returns without them.
		switch (pivotTableSourceType)
		{
		case PivotTableSourceType.Sheet:
			num += builder.SourceFields[0].Write(array, num);
			writer.WriteBytes(array);
			break;
		case PivotTableSourceType.Consolidation:
			num += WriteSourceRecords(array, num);
			writer.WriteBytes(array);
			break;
		default:
		{
			// Here the buffer holds only the two 6-byte records, since ComputeSize adds nothing
			// for these types.
			writer.WriteBytes(array);
			PivotSourceInfo sourceInfo = (PivotSourceInfo)cache.DataSource;
			// Stored raw source bytes take priority; only when they are absent are external
			// connection records generated.
			if (sourceInfo.SourceData != null)
			{
				writer.WriteBytes(sourceInfo.SourceData);
			}
			else
			{
				WriteExternalSource(writer);
			}
			return;
		}
		}
		// When tables use this cache, one table block is written per table; with none, a
		// standalone cache block is written instead.
		PivotCacheRefresher tables = cache.RelatedTables;
		if (tables.Count > 0)
		{
			for (int i = 0; i < tables.Count; i++)
			{
				PivotRecordWriter.WritePivotTable(writer, tables[i]);
			}
		}
		else
		{
			PivotRecordWriter.WritePivotCache(writer, cache);
		}
	}

	/// <summary>
	/// Emits the external-source record group through a BinaryRecordWriter that wraps the stream.
	/// </summary>
	private void WriteExternalSource(BinaryStreamWriter writer)
	{
		ExternalConnection externalConnection = null;
		// A connection is looked up only for External sources whose PivotSourceInfo has a
		// CacheIndex other than -1; in every other case just the unconditional records below are
		// written.
		if (cache.SourceType == PivotTableSourceType.External && cache.DataSource is PivotSourceInfo sourceInfo && sourceInfo.CacheIndex != -1)
		{
			externalConnection = cache.Owner.Parent.GetWorkbook().DataConnections.GetExternalConnectionById(sourceInfo.CacheIndex);
		}
		BinaryRecordWriter recordWriter = new BinaryRecordWriter(writer, 8224);
		if (externalConnection != null)
		{
			ExternalConnectionWriter.WriteConnectionDescriptor(recordWriter, externalConnection);
		}
		// The stream id is always written, whether or not a connection was found.
		ExternalConnectionWriter.WriteIntRecord(3, 0, cache.StreamId, recordWriter);
		ExternalConnectionWriter.WriteIntRecord(3, 52, 0, recordWriter);
		bool flag = false;
		if (externalConnection != null)
		{
			// SourceText is skipped when empty, but SourceCommand is written whenever it is
			// non-null, even if empty.
			if (!string.IsNullOrEmpty(externalConnection.SourceText))
			{
				flag = true;
				ExternalConnectionWriter.WriteStringRecord(6, 5, externalConnection.SourceText, recordWriter);
			}
			if (externalConnection.SourceCommand != null)
			{
				flag = true;
				ExternalConnectionWriter.WriteStringRecord(6, 6, externalConnection.SourceCommand, recordWriter);
			}
			// The inner 255 record is written only after at least one string record; the outer 255
			// record below is always written.
			if (flag)
			{
				ExternalConnectionWriter.WriteIntRecord(6, byte.MaxValue, 0, recordWriter);
			}
		}
		ExternalConnectionWriter.WriteIntRecord(3, byte.MaxValue, 0, recordWriter);
	}

	/// <summary>
	/// Body order is fixed: cache record, header, each page reference with its items, area list,
	/// filters and flags, then each cache field, the item rows, and a closing int of 10. Skipped
	/// caches write nothing.
	/// </summary>
	internal void WriteCache(MemoryStream stream)
	{
		if (cache.IsSkipped())
		{
			return;
		}
		BinaryStreamWriter writer = new BinaryStreamWriter(stream);
		new PivotCacheRecord(cache).Serialize(writer);
		new PivotCacheHeader(cache).Serialize(writer);
		if (cache.PageRefs != null)
		{
			foreach (PageRef pageRef in cache.PageRefs)
			{
				new CacheFieldWriter(pageRef).Serialize(writer);
				// Each shared-items group is followed directly by one frame record per item in it.
				if (pageRef.FieldItems != null)
				{
					for (int i = 0; i < pageRef.FieldItems.Count; i++)
					{
						CacheFieldItems items = pageRef.FieldItems[i];
						new SharedItemsWriter(items).Serialize(writer);
						for (int j = 0; j < items.GetItems().Count; j++)
						{
							new FrameHeaderBuilder(items.GetItems()[j]).Serialize(writer);
						}
					}
				}
				new PivotAreaListWriter(pageRef.AreaList).Serialize(writer);
				if (pageRef.AreaList.Filters != null)
				{
					for (int k = 0; k < pageRef.AreaList.Filters.Count; k++)
					{
						PivotAreaFilter pivotAreaFilter = pageRef.AreaList.Filters[k];
						new PivotAreaFilterRecord(pivotAreaFilter).Serialize(writer);
						// One 6-byte template is reused for every index; only bytes 4 and 5
						// change. The cast to ushort keeps the low 16 bits of each index.
						byte[] array = new byte[6]
						{
							245,
							0,
							2,
							0,
							0,
							0
						};
						for (int l = 0; l < pivotAreaFilter.Indexes.GetCount(); l++)
						{
							Array.Copy(BitConverter.GetBytes((ushort)pivotAreaFilter.Indexes[l]), 0, array, 4, 2);
							writer.WriteBytes(array);
						}
					}
				}
				new FlagsRecord(pageRef).Serialize(writer);
			}
		}
		if (cache.CacheFields != null)
		{
			for (int m = 0; m < cache.CacheFields.Count; m++)
			{
				CacheField field = cache.CacheFields[m];
				new CellValueWriter(builder, field).Write(writer);
			}
		}
		CacheRecordSet records = cache.GetRecords();
		WriteItemRecords(writer, records);
		writer.WriteInt(10);
	}

	/// <summary>
	/// Writes one row per record: a fixed header holding the compact fields' values, then a
	/// variable part holding the other fields' values. Null or empty record sets write nothing.
	/// </summary>
	internal void WriteItemRecords(BinaryStreamWriter writer, CacheRecordSet records)
	{
		if (records == null || records.Count == 0)
		{
			return;
		}
		int num = 0;
		CacheField[] array = new CacheField[cache.CacheFields.Count];
		int num2 = 0;
		int num3 = cache.GetFieldCount();
		// Counts header payload bytes: 1 per compact field whose flag 4 is unset, 2 if that field
		// has a large item list. Example: three fields, two compact and one of those large, gives
		// 3.
		for (int i = 0; i < num3; i++)
		{
			CacheField field = cache.CacheFields[i];
			array[i] = field;
			if (field.IsCompactStorage() && field.IsFlag4Unset())
			{
				num2++;
				if (field.IsLargeItemList())
				{
					num2++;
				}
			}
		}
		// The header is 4 bytes plus the compact payload; byte 0 is 200, byte 1 stays zero and
		// bytes 2-3 hold the payload length in the machine's byte order. The same array is reused
		// and overwritten for every row.
		byte[] array2 = new byte[4 + num2];
		Array.Copy(BitConverter.GetBytes(num2), 0, array2, 2, 2);
		array2[0] = 200;
		byte[] array3 = null;
		foreach (Operand2[] item in records)
		{
			int num4 = 0;
			num = 0;
			// First pass per row: compact fields go straight into the header, and the other fields
			// only add their size to num4 so the value buffer can be sized before writing.
			for (int j = 0; j < item.Length; j++)
			{
				if (array[j].IsCompactStorage() && array[j].IsFlag4Unset())
				{
					if (array[j].IsLargeItemList())
					{
						// Large-list fields store a 16-bit code, others one byte; offsets advance
						// by the same widths counted above, so the header is filled exactly.
						Array.Copy(BitConverter.GetBytes((ushort)item[j].GetErrorCode()), 0, array2, 4 + num, 2);
						num += 2;
					}
					else
					{
						array2[4 + num] = (byte)item[j].GetErrorCode();
						num++;
					}
					continue;
				}
				if (item[j] == null)
				{
					num4 += 4;
				}
				else
				{
					// Sizes: null 4 bytes, string 6 plus its encoded length, boolean and error 6,
					// anything else such as numbers and dates 12. Example: a string of 4 encoded
					// bytes plus a number makes 10 + 12 = 22.
					switch (item[j].GetKind())
					{
					case ValueKind7.Null:
						num4 += 4;
						break;
					case ValueKind7.String:
						num4 += 6 + StringCodec.GetByteCount(item[j].GetStringValue());
						break;
					case ValueKind7.Boolean:
						num4 += 6;
						break;
					case ValueKind7.Error:
						num4 += 6;
						break;
					default:
						num4 += 12;
						break;
					}
				}
			}
			// The header goes out before the values, so the header of each row must already be
			// filled when the second pass starts.
			writer.WriteBytes(array2);
			// The value buffer grows only when a row needs more room and is otherwise reused;
			// stale bytes past num4 are never written.
			if (array3 == null || array3.Length < num4)
			{
				array3 = new byte[num4];
			}
			num = 0;
			// Second pass writes the non-compact values in field order, skipping compact fields
			// again so the offsets match the sizes counted in the first pass.
			for (int k = 0; k < item.Length; k++)
			{
				if (array[k].IsCompactStorage() && array[k].IsFlag4Unset())
				{
					continue;
				}
				if (item[k] == null)
				{
					num += CellValueWriter.WriteMarker(array3, num);
					continue;
				}
				switch (item[k].GetKind())
				{
				case ValueKind7.Null:
					num += CellValueWriter.WriteMarker(array3, num);
					break;
				case ValueKind7.String:
					num += CellValueWriter.Write(array3, num, item[k].GetStringValue());
					break;
				case ValueKind7.DateTime:
					// Dates are written with the workbook's Date1904 setting, so the same value
					// serializes differently under the two date systems.
					num += CellValueWriter.Write(array3, num, item[k].GetNumber(), cache.Owner.Parent.GetWorkbook().Settings.Date1904);
					break;
				case ValueKind7.Boolean:
					num += CellValueWriter.Write(array3, num, item[k].IsEmpty());
					break;
				case ValueKind7.Number:
					num += CellValueWriter.Write(array3, num, item[k].GetNumber());
					break;
				case ValueKind7.Error:
					num += CellValueWriter.WriteMarker(array3, num, item[k].GetTypeCode());
					break;
				}
			}
			// Writes exactly num4 bytes, the size from the first pass, not the possibly larger
			// buffer length.
			writer.WriteBytesCount(array3, num4);
		}
	}

	/// <summary>
	/// Consolidation payload: header, every source field, one item record per range, then page
	/// names if present. Returns bytes written from the starting offset, which must equal
	/// ComputeSourceSize minus nothing, since that method reserves exactly these parts.
	/// </summary>
	internal int WriteSourceRecords(byte[] buffer, int offset)
	{
		PivotFieldSet fieldSet = (PivotFieldSet)cache.DataSource;
		int num = offset;
		offset += WriteSourceHeader(buffer, offset, fieldSet);
		for (int i = 0; i < builder.SourceFields.Length; i++)
		{
			offset += builder.SourceFields[i].Write(buffer, offset);
		}
		offset += WriteConsolidationItems(buffer, offset, fieldSet);
		if (fieldSet.PageNames != null)
		{
			offset += WriteConsolidationNames(buffer, offset, fieldSet.PageNames);
		}
		return offset - num;
	}

	internal int WriteSourceHeader(byte[] buffer, int offset, PivotFieldSet fieldSet)
	{
		// Low bits hold the page group count and bit 15 is set when HasAutoPages is true. Example:
		// 2 groups with auto pages gives 0x8002, stored as the bytes 02 80.
		short value = (short)(((fieldSet.PageNames != null) ? fieldSet.PageNames.Length : 0) | (fieldSet.HasAutoPages ? 32768 : 0));
		// Four header bytes: record byte 208, a zero, then 6 as the length of the 6-byte payload
		// that follows.
		buffer[offset++] = 208;
		buffer[offset++] = 0;
		buffer[offset++] = 6;
		buffer[offset++] = 0;
		Array.Copy(BitConverter.GetBytes((short)fieldSet.Ranges.Length), 0, buffer, offset, 2);
		Array.Copy(BitConverter.GetBytes((short)fieldSet.Ranges.Length), 0, buffer, offset + 2, 2);
		Array.Copy(BitConverter.GetBytes(value), 0, buffer, offset + 4, 2);
		return 10;
	}

	/// <summary>
	/// One record per range with byte 210, a zero, a 16-bit payload length, then each item index as
	/// 16 bits. A null index list gives a 4-byte record with length 0; 3 indexes give length 6 and
	/// 10 bytes in total.
	/// </summary>
	internal int WriteConsolidationItems(byte[] buffer, int offset, PivotFieldSet fieldSet)
	{
		int num = offset;
		for (int i = 0; i < fieldSet.Ranges.Length; i++)
		{
			buffer[offset++] = 210;
			buffer[offset++] = 0;
			if (fieldSet.Ranges[i].ItemIndexes == null)
			{
				buffer[offset++] = 0;
				buffer[offset++] = 0;
				continue;
			}
			int num2 = fieldSet.Ranges[i].ItemIndexes.Length;
			Array.Copy(BitConverter.GetBytes((short)(num2 * 2)), 0, buffer, offset, 2);
			offset += 2;
			for (int j = 0; j < num2; j++)
			{
				Array.Copy(BitConverter.GetBytes((short)fieldSet.Ranges[i].ItemIndexes[j]), 0, buffer, offset, 2);
				offset += 2;
			}
		}
		return offset - num;
	}

	/// <summary>
	/// Each page group is written as a count record followed by one string value per name, so the
	/// buffer must already have room for every name's encoded length.
	/// </summary>
	internal int WriteConsolidationNames(byte[] buffer, int offset, string[][] names)
	{
		int num = offset;
		for (int i = 0; i < names.Length; i++)
		{
			int num2 = names[i].Length;
			offset += WriteSourceIndexRecord(buffer, offset, num2);
			for (int j = 0; j < num2; j++)
			{
				offset += CellValueWriter.Write(buffer, offset, names[i][j]);
			}
		}
		return offset - num;
	}

	/// <summary>
	/// 6 bytes: record byte 209, a zero, payload length 2, then the value truncated to 16 bits.
	/// </summary>
	internal static int WriteSourceIndexRecord(byte[] buffer, int offset, int value)
	{
		buffer[offset++] = 209;
		buffer[offset++] = 0;
		buffer[offset++] = 2;
		buffer[offset++] = 0;
		Array.Copy(BitConverter.GetBytes((short)value), 0, buffer, offset, 2);
		return 6;
	}

	/// <summary>
	/// Same layout as WriteSourceIndexRecord with record byte 213; WriteRecords passes the cache's
	/// StreamId.
	/// </summary>
	internal static int WriteSheetIndexRecord(byte[] buffer, int offset, int value)
	{
		buffer[offset++] = 213;
		buffer[offset++] = 0;
		buffer[offset++] = 2;
		buffer[offset++] = 0;
		Array.Copy(BitConverter.GetBytes((short)value), 0, buffer, offset, 2);
		return 6;
	}

	/// <summary>
	/// Same 6-byte layout with record byte 227; the enum is cast to byte first, so only its low 8
	/// bits are kept.
	/// </summary>
	internal static int WriteSourceTypeRecord(byte[] buffer, int offset, PivotTableSourceType sourceType)
	{
		buffer[offset++] = 227;
		buffer[offset++] = 0;
		buffer[offset++] = 2;
		buffer[offset++] = 0;
		Array.Copy(BitConverter.GetBytes((short)(byte)sourceType), 0, buffer, offset, 2);
		return 6;
	}
}
