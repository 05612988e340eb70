/*
 * Collects content for an export. The Add methods route single items and collections through
 * ConversionHelpers into one of two WritableContent lists, parts are appended one by one with a
 * hook per part, and byte blobs are kept by ObjectIdentifier. A format resolver, the random source
 * given at construction and two plain flags make up the rest of the instance state. Each static
 * SettingKey string is computed once in the static initializer by calling ausi on a key from
 * another type. The option-map builders and BuildLayout are virtual and build their results only
 * from their arguments.
 */
using System;
using System.Collections.Generic;

internal abstract class ExportContextBase
{
	internal bool IsDirty;

	internal bool IsReadOnly;

	/// <summary>
	/// Receives the CertificateWrapper2 and DataSource items, single or in collections.
	/// </summary>
	internal List<WritableContent> PrimaryItems = new List<WritableContent>();

	/// <summary>
	/// Receives CellReference2 and ShapeItem items and identifier/content pairs.
	/// </summary>
	internal List<WritableContent> SecondaryItems = new List<WritableContent>();

	internal List<BindingSource> Parts = new List<BindingSource>();

	/// <summary>
	/// Keyed by ObjectIdentifier here; GetBlobMap hands callers a copy keyed by string.
	/// </summary>
	internal Dictionary<ObjectIdentifier, byte[]> BlobMap = new Dictionary<ObjectIdentifier, byte[]>();

	/// <summary>
	/// Starts as the shared FormatRegistry instance; SetFormat replaces it and rejects null.
	/// </summary>
	internal IResolver Format = FormatRegistry.Instance;

	protected readonly RandomSource3 Provider;

	public static readonly string SettingKey01 = Defaults.busj.ausi();

	public static readonly string SettingKey02 = CoreMembers.bzrx.ausi();

	public static readonly string SettingKey03 = BinaryKeyProvider.bmmw.ausi();

	public static readonly string SettingKey04 = BinaryKeyProvider.bmmt.ausi();

	public static readonly string SettingKey05 = BinaryKeyProvider.bmmu.ausi();

	public static readonly string SettingKey06 = BinaryKeyProvider.bmmv.ausi();

	public static readonly string SettingKey07 = BinaryKeyProvider.bmmx.ausi();

	public static readonly string SettingKey08 = BinaryKeyProvider.bmmy.ausi();

	public static readonly string SettingKey09 = BinaryKeyProvider.bmmz.ausi();

	public static readonly string SettingKey10 = BinaryKeyProvider.bmna.ausi();

	public static readonly string SettingKey11 = BinaryKeyProvider.bmnb.ausi();

	public static readonly string SettingKey12 = BinaryKeyProvider.bmnc.ausi();

	public static readonly string SettingKey13 = BinaryKeyProvider.bmnd.ausi();

	public static readonly string SettingKey14 = BinaryKeyProvider.bmne.ausi();

	public static readonly string SettingKey15 = ChartRecordKeys.mix.ausi();

	public static readonly string SettingKey16 = PropertyKeys.bysa.ausi();

	public static readonly string SettingKey17 = ShapeKeyTree.SecondGroupSecondKey.ausi();

	public static readonly string SettingKey18 = ShapeKeyTree.SecondGroupFirstKey.ausi();

	public static readonly string SettingKey19 = ShapeKeyTree.SecondGroupThirdKey.ausi();

	public static readonly string SettingKey20 = WellKnownNames.Name53.ausi();

	public static readonly string SettingKey21 = ChartRecordKeys.ChartKey002.ausi();

	public static readonly string SettingKey22 = AttributeKeyProvider.aawz.ausi();

	public static readonly string SettingKey23 = AttributeKeyProvider.aavm.ausi();

	public static readonly string SettingKey24 = ChartRecordKeys.ChartKey011.ausi();

	public static readonly string SettingKey25 = PropertyKeys.bysl.ausi();

	public static readonly string SettingKey26 = PropertyKeys.bysm.ausi();

	public static readonly string SettingKey27 = FontFormat.bybz.ausi();

	public static readonly string SettingKey28 = FontFormat.byca.ausi();

	protected ExportContextBase()
		: this(QueryFactory.Create())
	{
	}

	protected ExportContextBase(RandomSource3 provider)
	{
		// A null provider throws ArgumentNullException, so Provider is never null once
		// construction succeeds.
		Provider = provider ?? throw new ArgumentNullException(StringTable.xjd(-301764722));
	}

	/// <summary>
	/// The identifier key is present only when identifier is non-null, so readers of the map must
	/// check for it. The data is cloned, so later changes to the caller's array do not reach the
	/// map, and a null data array throws NullReferenceException.
	/// </summary>
	protected internal virtual IDictionary<AttributeId, object> BuildOptionMap(ObjectIdentifier identifier, FunctionWrapper function, byte[] data)
	{
		Dictionary<AttributeId, object> dictionary = new Dictionary<AttributeId, object>();
		if (identifier != null)
		{
			dictionary[AttributeId.Identifier] = identifier;
		}
		dictionary[AttributeId.Function] = function;
		dictionary[AttributeId.Value] = data.Clone();
		return dictionary;
	}

	/// <summary>
	/// Same as BuildOptionMap with SecondFunction added; both function entries are stored even when
	/// null.
	/// </summary>
	internal virtual IDictionary<AttributeId, object> BuildOptionMapWithPair(ObjectIdentifier identifier, FunctionWrapper function, FunctionWrapper secondFunction, byte[] data)
	{
		Dictionary<AttributeId, object> dictionary = new Dictionary<AttributeId, object>();
		if (identifier != null)
		{
			dictionary[AttributeId.Identifier] = identifier;
		}
		dictionary[AttributeId.Function] = function;
		dictionary[AttributeId.SecondFunction] = secondFunction;
		dictionary[AttributeId.Value] = data.Clone();
		return dictionary;
	}

	/// <summary>
	/// A null entries gives null; otherwise entries is cast to a read-only collection of
	/// WritableContent and grouped by ElementGroup.FromCollection.
	/// </summary>
	protected internal virtual Chain BuildLayout(KeyedEntries entries)
	{
		if (entries != null)
		{
			return ElementGroup.FromCollection((IReadOnlyCollection<WritableContent>)entries);
		}
		return null;
	}

	public void AddTextItem(CertificateWrapper2 item)
	{
		ConversionHelpers.AddAtwItem(PrimaryItems, item);
	}

	public void AddByteItems(IMatchEnumerable<CertificateWrapper2> items)
	{
		ConversionHelpers.AddAqfCollection(PrimaryItems, items);
	}

	public void AddByteItem(DataSource item)
	{
		ConversionHelpers.AddAzxItem(PrimaryItems, item);
	}

	public void AddByteItems(IMatchEnumerable<DataSource> items)
	{
		ConversionHelpers.AddAqfCollection(PrimaryItems, items);
	}

	public void AddImageItem(CellReference2 item)
	{
		ConversionHelpers.AddAqfItem(SecondaryItems, item);
	}

	public void AddByteItems(IMatchEnumerable<CellReference2> items)
	{
		ConversionHelpers.AddAqfCollection(SecondaryItems, items);
	}

	public void AddShapeItem(ShapeItem item)
	{
		ConversionHelpers.AddKclItem(SecondaryItems, item);
	}

	public void AddKeyedItem(ObjectIdentifier identifier, WritableContent content)
	{
		ConversionHelpers.AddKclFromPair(SecondaryItems, identifier, content);
	}

	public void AddByteItems(IMatchEnumerable<ShapeItem> items)
	{
		ConversionHelpers.AddAqfCollection(SecondaryItems, items);
	}

	public void AddKeyedItems(ObjectIdentifier identifier, IMatchEnumerable<WritableContent> contents)
	{
		ConversionHelpers.AddKclFromPairs(SecondaryItems, identifier, contents);
	}

	/// <summary>
	/// Each part is added to Parts before OnPartAdded runs, so an override already finds it in the
	/// list.
	/// </summary>
	public void AddParts(PartCollection parts)
	{
		foreach (BindingSource item in parts.badj())
		{
			Parts.Add(item);
			OnPartAdded(item);
		}
	}

	public IResolver GetFormat()
	{
		return Format;
	}

	public void SetFormat(IResolver resolver)
	{
		Format = resolver ?? throw new ArgumentNullException(StringTable.xjd(-301764613));
	}

	/// <summary>
	/// Builds a new dictionary on every call, with case-insensitive keys from aush(). Two
	/// identifiers whose strings differ only in case make Add throw ArgumentException. The byte
	/// arrays put in it are the same instances held in BlobMap.
	/// </summary>
	public IDictionary<string, byte[]> GetBlobMap()
	{
		Dictionary<string, byte[]> dictionary = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
		foreach (KeyValuePair<ObjectIdentifier, byte[]> item in BlobMap)
		{
			dictionary.Add(item.Key.aush(), item.Value);
		}
		return dictionary;
	}

	public bool GetDirtyFlag()
	{
		return IsDirty;
	}

	public void SetDirtyFlag(bool value)
	{
		IsDirty = value;
	}

	public bool GetReadOnlyFlag()
	{
		return IsReadOnly;
	}

	public void SetReadOnlyFlag(bool value)
	{
		IsReadOnly = value;
	}

	/// <summary>
	/// Does nothing in this class; AddParts calls it once per part.
	/// </summary>
	internal virtual void OnPartAdded(BindingSource part)
	{
	}

	internal static ByteSource WrapByteContent(DataSource content)
	{
		return ConversionHelpers.WrapAzx(content);
	}

	internal static ByteSource WrapBytes(byte[] data)
	{
		return ConversionHelpers.WrapBytes(data);
	}
}
