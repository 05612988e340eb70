/*
 * Two parts make up this code: paired static lookup tables that translate several enumerations to
 * ObjectIdentifier values taken from ChartFormat2 and back, and ProtoRecord, a record read tag by
 * tag from a RecordReader4 that can also report its encoded size. The static constructor fills
 * every table once, on first use of EnumMappings. ProtoRecord.ParseFrom runs the read loop,
 * handing nested parts to ColumnRangeRecord2 and KeyedRecordReader, while the static MergeFrom
 * stores one keyed pair into Entries. SerializedSize and ComputeSerializedSize share a cached
 * total, so the sum is built once per instance and reused afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps one forward and one reverse dictionary per enumeration; each reverse entry must mirror a
/// forward entry, or a value converted one way will not convert back.
/// </summary>
internal sealed class EnumMappings
{
	/// <summary>
	/// Forward table for KeyParameters3; the readonly modifier fixes the reference only, so the
	/// dictionary contents can still be changed.
	/// </summary>
	private static readonly Dictionary<KeyParameters3, ObjectIdentifier> keyParametersToOid = new Dictionary<KeyParameters3, ObjectIdentifier>();

	/// <summary>
	/// Reverse of keyParametersToOid; lookups depend on ObjectIdentifier equality, so two equal
	/// identifiers share one slot here.
	/// </summary>
	private static readonly Dictionary<ObjectIdentifier, KeyParameters3> oidToKeyParameters = new Dictionary<ObjectIdentifier, KeyParameters3>();

	private static readonly Dictionary<ChannelContext, ObjectIdentifier> contextToOid = new Dictionary<ChannelContext, ObjectIdentifier>();

	private static readonly Dictionary<ObjectIdentifier, ChannelContext> oidToContext = new Dictionary<ObjectIdentifier, ChannelContext>();

	private static readonly Dictionary<CipherVariant, ObjectIdentifier> variantToOid = new Dictionary<CipherVariant, ObjectIdentifier>();

	private static readonly Dictionary<ObjectIdentifier, CipherVariant> oidToVariant = new Dictionary<ObjectIdentifier, CipherVariant>();

	private static readonly Dictionary<FieldInfoHolder, ObjectIdentifier> fieldInfoToOid = new Dictionary<FieldInfoHolder, ObjectIdentifier>();

	private static readonly Dictionary<ObjectIdentifier, FieldInfoHolder> oidToFieldInfo = new Dictionary<ObjectIdentifier, FieldInfoHolder>();

	private static readonly Dictionary<OwnerContext, ObjectIdentifier> ownerToOid = new Dictionary<OwnerContext, ObjectIdentifier>();

	private static readonly Dictionary<ObjectIdentifier, OwnerContext> oidToOwner = new Dictionary<ObjectIdentifier, OwnerContext>();

	private static readonly Dictionary<CacheDimensions, ObjectIdentifier> dimensionsToOid = new Dictionary<CacheDimensions, ObjectIdentifier>();

	private static readonly Dictionary<ObjectIdentifier, CacheDimensions> oidToDimensions = new Dictionary<ObjectIdentifier, CacheDimensions>();

	private static readonly Dictionary<CipherSuite, ObjectIdentifier> suiteToOid = new Dictionary<CipherSuite, ObjectIdentifier>();

	private static readonly Dictionary<ObjectIdentifier, CipherSuite> oidToSuite = new Dictionary<ObjectIdentifier, CipherSuite>();

	private static readonly Dictionary<SecurityLevel, ObjectIdentifier> levelToOid = new Dictionary<SecurityLevel, ObjectIdentifier>();

	private static readonly Dictionary<ObjectIdentifier, SecurityLevel> oidToLevel = new Dictionary<ObjectIdentifier, SecurityLevel>();

	private static readonly Dictionary<FileFormatVersion, ObjectIdentifier> versionToOid = new Dictionary<FileFormatVersion, ObjectIdentifier>();

	private static readonly Dictionary<ObjectIdentifier, FileFormatVersion> oidToVersion = new Dictionary<ObjectIdentifier, FileFormatVersion>();

	private static readonly Dictionary<TableArea, ObjectIdentifier> areaToOid = new Dictionary<TableArea, ObjectIdentifier>();

	private static readonly Dictionary<ObjectIdentifier, TableArea> oidToArea = new Dictionary<ObjectIdentifier, TableArea>();

	/// <summary>
	/// Field initializers run before this body, so every dictionary already exists when it is
	/// filled. The runtime runs this once, before the class is first used.
	/// </summary>
	static EnumMappings()
	{
		// Indexer assignment replaces any earlier value for the same key without error, so a
		// repeated key in these lines keeps only the last pair.
		keyParametersToOid[KeyParameters3.Set1] = ChartFormat2.KeyParameters1;
		keyParametersToOid[KeyParameters3.Set2] = ChartFormat2.KeyParameters2;
		keyParametersToOid[KeyParameters3.Set3] = ChartFormat2.KeyParameters3;
		keyParametersToOid[KeyParameters3.Set4] = ChartFormat2.KeyParameters4;
		keyParametersToOid[KeyParameters3.Set5] = ChartFormat2.KeyParameters5;
		keyParametersToOid[KeyParameters3.Set6] = ChartFormat2.KeyParameters6;
		keyParametersToOid[KeyParameters3.Set7] = ChartFormat2.KeyParameters7;
		keyParametersToOid[KeyParameters3.Set8] = ChartFormat2.KeyParameters8;
		keyParametersToOid[KeyParameters3.Set9] = ChartFormat2.KeyParameters9;
		keyParametersToOid[KeyParameters3.Set10] = ChartFormat2.KeyParameters10;
		// If two enum values ever map to the same identifier, this reverse table keeps only the
		// later one and the round trip breaks for the other.
		oidToKeyParameters[ChartFormat2.KeyParameters1] = KeyParameters3.Set1;
		oidToKeyParameters[ChartFormat2.KeyParameters2] = KeyParameters3.Set2;
		oidToKeyParameters[ChartFormat2.KeyParameters3] = KeyParameters3.Set3;
		oidToKeyParameters[ChartFormat2.KeyParameters4] = KeyParameters3.Set4;
		oidToKeyParameters[ChartFormat2.KeyParameters5] = KeyParameters3.Set5;
		oidToKeyParameters[ChartFormat2.KeyParameters6] = KeyParameters3.Set6;
		oidToKeyParameters[ChartFormat2.KeyParameters7] = KeyParameters3.Set7;
		oidToKeyParameters[ChartFormat2.KeyParameters8] = KeyParameters3.Set8;
		oidToKeyParameters[ChartFormat2.KeyParameters9] = KeyParameters3.Set9;
		oidToKeyParameters[ChartFormat2.KeyParameters10] = KeyParameters3.Set10;
		contextToOid[ChannelContext.Context1] = ChartFormat2.ChannelContext1;
		contextToOid[ChannelContext.Context2] = ChartFormat2.ChannelContext2;
		contextToOid[ChannelContext.Context3] = ChartFormat2.ChannelContext3;
		contextToOid[ChannelContext.Context4] = ChartFormat2.ChannelContext4;
		contextToOid[ChannelContext.Context5] = ChartFormat2.ChannelContext5;
		contextToOid[ChannelContext.Context6] = ChartFormat2.ChannelContext6;
		oidToContext[ChartFormat2.ChannelContext1] = ChannelContext.Context1;
		oidToContext[ChartFormat2.ChannelContext2] = ChannelContext.Context2;
		oidToContext[ChartFormat2.ChannelContext3] = ChannelContext.Context3;
		oidToContext[ChartFormat2.ChannelContext4] = ChannelContext.Context4;
		oidToContext[ChartFormat2.ChannelContext5] = ChannelContext.Context5;
		oidToContext[ChartFormat2.ChannelContext6] = ChannelContext.Context6;
		variantToOid[CipherVariant.Variant1] = ChartFormat2.CipherVariant1;
		variantToOid[CipherVariant.Variant2] = ChartFormat2.CipherVariant2;
		variantToOid[CipherVariant.Variant3] = ChartFormat2.CipherVariant3;
		variantToOid[CipherVariant.Variant4] = ChartFormat2.CipherVariant4;
		variantToOid[CipherVariant.Variant5] = ChartFormat2.CipherVariant5;
		variantToOid[CipherVariant.Variant6] = ChartFormat2.CipherVariant6;
		variantToOid[CipherVariant.Variant7] = ChartFormat2.CipherVariant7;
		variantToOid[CipherVariant.Variant8] = ChartFormat2.CipherVariant8;
		variantToOid[CipherVariant.Variant9] = ChartFormat2.CipherVariant9;
		// Variants 13 to 15 are entered before 10 to 12; the order does not change which pairs the
		// dictionary holds.
		variantToOid[CipherVariant.Variant13] = ChartFormat2.CipherVariant13;
		variantToOid[CipherVariant.Variant14] = ChartFormat2.CipherVariant14;
		variantToOid[CipherVariant.Variant15] = ChartFormat2.CipherVariant15;
		variantToOid[CipherVariant.Variant10] = ChartFormat2.CipherVariant10;
		variantToOid[CipherVariant.Variant11] = ChartFormat2.CipherVariant11;
		variantToOid[CipherVariant.Variant12] = ChartFormat2.CipherVariant12;
		variantToOid[CipherVariant.Variant16] = ChartFormat2.CipherVariant16;
		variantToOid[CipherVariant.Variant17] = ChartFormat2.CipherVariant17;
		// Variant4x256FlaggedAlt is added as its own pair in both directions, beside the numbered
		// variants.
		variantToOid[CipherVariant.Variant4x256FlaggedAlt] = ChartFormat2.CipherVariant4x256FlaggedAlt;
		oidToVariant[ChartFormat2.CipherVariant1] = CipherVariant.Variant1;
		oidToVariant[ChartFormat2.CipherVariant2] = CipherVariant.Variant2;
		oidToVariant[ChartFormat2.CipherVariant3] = CipherVariant.Variant3;
		oidToVariant[ChartFormat2.CipherVariant4] = CipherVariant.Variant4;
		oidToVariant[ChartFormat2.CipherVariant5] = CipherVariant.Variant5;
		oidToVariant[ChartFormat2.CipherVariant6] = CipherVariant.Variant6;
		oidToVariant[ChartFormat2.CipherVariant7] = CipherVariant.Variant7;
		oidToVariant[ChartFormat2.CipherVariant8] = CipherVariant.Variant8;
		oidToVariant[ChartFormat2.CipherVariant9] = CipherVariant.Variant9;
		oidToVariant[ChartFormat2.CipherVariant13] = CipherVariant.Variant13;
		oidToVariant[ChartFormat2.CipherVariant14] = CipherVariant.Variant14;
		oidToVariant[ChartFormat2.CipherVariant15] = CipherVariant.Variant15;
		oidToVariant[ChartFormat2.CipherVariant10] = CipherVariant.Variant10;
		oidToVariant[ChartFormat2.CipherVariant11] = CipherVariant.Variant11;
		oidToVariant[ChartFormat2.CipherVariant12] = CipherVariant.Variant12;
		oidToVariant[ChartFormat2.CipherVariant16] = CipherVariant.Variant16;
		oidToVariant[ChartFormat2.CipherVariant17] = CipherVariant.Variant17;
		oidToVariant[ChartFormat2.CipherVariant4x256FlaggedAlt] = CipherVariant.Variant4x256FlaggedAlt;
		fieldInfoToOid[FieldInfoHolder.Field1] = ChartFormat2.FieldInfo1;
		fieldInfoToOid[FieldInfoHolder.Field2] = ChartFormat2.FieldInfo2;
		fieldInfoToOid[FieldInfoHolder.Field3] = ChartFormat2.FieldInfo3;
		fieldInfoToOid[FieldInfoHolder.Field4] = ChartFormat2.FieldInfo4;
		fieldInfoToOid[FieldInfoHolder.Field5] = ChartFormat2.FieldInfo5;
		fieldInfoToOid[FieldInfoHolder.Field6] = ChartFormat2.FieldInfo6;
		fieldInfoToOid[FieldInfoHolder.Field7] = ChartFormat2.FieldInfo7;
		fieldInfoToOid[FieldInfoHolder.Field8] = ChartFormat2.FieldInfo8;
		fieldInfoToOid[FieldInfoHolder.Field9] = ChartFormat2.FieldInfo9;
		fieldInfoToOid[FieldInfoHolder.Field10] = ChartFormat2.FieldInfo10;
		fieldInfoToOid[FieldInfoHolder.Field11] = ChartFormat2.FieldInfo11;
		fieldInfoToOid[FieldInfoHolder.Field12] = ChartFormat2.FieldInfo12;
		oidToFieldInfo[ChartFormat2.FieldInfo1] = FieldInfoHolder.Field1;
		oidToFieldInfo[ChartFormat2.FieldInfo2] = FieldInfoHolder.Field2;
		oidToFieldInfo[ChartFormat2.FieldInfo3] = FieldInfoHolder.Field3;
		oidToFieldInfo[ChartFormat2.FieldInfo4] = FieldInfoHolder.Field4;
		oidToFieldInfo[ChartFormat2.FieldInfo5] = FieldInfoHolder.Field5;
		oidToFieldInfo[ChartFormat2.FieldInfo6] = FieldInfoHolder.Field6;
		oidToFieldInfo[ChartFormat2.FieldInfo7] = FieldInfoHolder.Field7;
		oidToFieldInfo[ChartFormat2.FieldInfo8] = FieldInfoHolder.Field8;
		oidToFieldInfo[ChartFormat2.FieldInfo9] = FieldInfoHolder.Field9;
		oidToFieldInfo[ChartFormat2.FieldInfo10] = FieldInfoHolder.Field10;
		oidToFieldInfo[ChartFormat2.FieldInfo11] = FieldInfoHolder.Field11;
		oidToFieldInfo[ChartFormat2.FieldInfo12] = FieldInfoHolder.Field12;
		// TableArea values need the same two-way agreement as the other tables, so an area added
		// here also needs a matching line in oidToArea.
		areaToOid[TableArea.AllRows] = ChartFormat2.TableAllRows;
		areaToOid[TableArea.HeaderRows] = ChartFormat2.TableHeaderRows;
		areaToOid[TableArea.DataRows] = ChartFormat2.TableDataRows;
		areaToOid[TableArea.TotalRows] = ChartFormat2.TableTotalRows;
		areaToOid[TableArea.ThisRow] = ChartFormat2.TableThisRow;
		areaToOid[TableArea.ColumnArea] = ChartFormat2.TableColumnArea;
		// Unlike the indexer lines, Add throws ArgumentException on a repeated key; inside a
		// static constructor that surfaces as a TypeInitializationException and leaves
		// EnumMappings unusable.
		oidToArea.Add(ChartFormat2.TableAllRows, TableArea.AllRows);
		oidToArea.Add(ChartFormat2.TableHeaderRows, TableArea.HeaderRows);
		oidToArea.Add(ChartFormat2.TableDataRows, TableArea.DataRows);
		oidToArea.Add(ChartFormat2.TableTotalRows, TableArea.TotalRows);
		oidToArea.Add(ChartFormat2.TableThisRow, TableArea.ThisRow);
		oidToArea.Add(ChartFormat2.TableColumnArea, TableArea.ColumnArea);
		dimensionsToOid[CacheDimensions.Dimension1] = ChartFormat2.CacheDimension1;
		dimensionsToOid[CacheDimensions.Dimension2] = ChartFormat2.CacheDimension2;
		oidToDimensions[ChartFormat2.CacheDimension1] = CacheDimensions.Dimension1;
		oidToDimensions[ChartFormat2.CacheDimension2] = CacheDimensions.Dimension2;
		ownerToOid[OwnerContext.Owner1] = ChartFormat2.OwnerContext1;
		ownerToOid[OwnerContext.Owner2] = ChartFormat2.OwnerContext2;
		ownerToOid[OwnerContext.Owner3] = ChartFormat2.OwnerContext3;
		oidToOwner[ChartFormat2.OwnerContext1] = OwnerContext.Owner1;
		oidToOwner[ChartFormat2.OwnerContext2] = OwnerContext.Owner2;
		oidToOwner[ChartFormat2.OwnerContext3] = OwnerContext.Owner3;
		// For CipherSuite the reverse table is filled before the forward one; either order yields
		// the same contents.
		oidToSuite[ChartFormat2.CipherSuiteSmall] = CipherSuite.Small;
		oidToSuite[ChartFormat2.CipherSuiteMedium] = CipherSuite.Medium;
		oidToSuite[ChartFormat2.CipherSuiteLarge] = CipherSuite.Large;
		suiteToOid[CipherSuite.Small] = ChartFormat2.CipherSuiteSmall;
		suiteToOid[CipherSuite.Medium] = ChartFormat2.CipherSuiteMedium;
		suiteToOid[CipherSuite.Large] = ChartFormat2.CipherSuiteLarge;
		oidToLevel[ChartFormat2.SecurityLevel1] = SecurityLevel.Level1;
		oidToLevel[ChartFormat2.SecurityLevel2] = SecurityLevel.Level2;
		oidToLevel[ChartFormat2.SecurityLevel3] = SecurityLevel.Level3;
		levelToOid[SecurityLevel.Level1] = ChartFormat2.SecurityLevel1;
		levelToOid[SecurityLevel.Level2] = ChartFormat2.SecurityLevel2;
		levelToOid[SecurityLevel.Level3] = ChartFormat2.SecurityLevel3;
		// FileFormatVersion has 36 values, one per family, strength, width and A/B suffix; each
		// needs a line here and a matching line in oidToVersion.
		versionToOid[FileFormatVersion.DvxStrong16B] = ChartFormat2.DvxStrong16B;
		versionToOid[FileFormatVersion.DvxStrong16A] = ChartFormat2.DvxStrong16A;
		versionToOid[FileFormatVersion.FlnStrong16B] = ChartFormat2.FlnStrong16B;
		versionToOid[FileFormatVersion.FlnStrong16A] = ChartFormat2.FlnStrong16A;
		versionToOid[FileFormatVersion.KxStrong16B] = ChartFormat2.KxStrong16B;
		versionToOid[FileFormatVersion.KxStrong16A] = ChartFormat2.KxStrong16A;
		versionToOid[FileFormatVersion.DvxStrong24B] = ChartFormat2.DvxStrong24B;
		versionToOid[FileFormatVersion.DvxStrong24A] = ChartFormat2.DvxStrong24A;
		versionToOid[FileFormatVersion.FlnStrong24B] = ChartFormat2.FlnStrong24B;
		versionToOid[FileFormatVersion.FlnStrong24A] = ChartFormat2.FlnStrong24A;
		versionToOid[FileFormatVersion.KxStrong24B] = ChartFormat2.KxStrong24B;
		versionToOid[FileFormatVersion.KxStrong24A] = ChartFormat2.KxStrong24A;
		versionToOid[FileFormatVersion.DvxStrong32B] = ChartFormat2.DvxStrong32B;
		versionToOid[FileFormatVersion.DvxStrong32A] = ChartFormat2.DvxStrong32A;
		versionToOid[FileFormatVersion.FlnStrong32B] = ChartFormat2.FlnStrong32B;
		versionToOid[FileFormatVersion.FlnStrong32A] = ChartFormat2.FlnStrong32A;
		versionToOid[FileFormatVersion.KxStrong32B] = ChartFormat2.KxStrong32B;
		versionToOid[FileFormatVersion.KxStrong32A] = ChartFormat2.KxStrong32A;
		versionToOid[FileFormatVersion.DvxWeak16B] = ChartFormat2.DvxWeak16B;
		versionToOid[FileFormatVersion.DvxWeak16A] = ChartFormat2.DvxWeak16A;
		versionToOid[FileFormatVersion.FlnWeak16B] = ChartFormat2.FlnWeak16B;
		versionToOid[FileFormatVersion.FlnWeak16A] = ChartFormat2.FlnWeak16A;
		versionToOid[FileFormatVersion.DvxWeak24B] = ChartFormat2.DvxWeak24B;
		versionToOid[FileFormatVersion.DvxWeak24A] = ChartFormat2.DvxWeak24A;
		versionToOid[FileFormatVersion.FlnWeak24B] = ChartFormat2.FlnWeak24B;
		versionToOid[FileFormatVersion.FlnWeak24A] = ChartFormat2.FlnWeak24A;
		versionToOid[FileFormatVersion.DvxWeak32B] = ChartFormat2.DvxWeak32B;
		versionToOid[FileFormatVersion.DvxWeak32A] = ChartFormat2.DvxWeak32A;
		versionToOid[FileFormatVersion.FlnWeak32B] = ChartFormat2.FlnWeak32B;
		versionToOid[FileFormatVersion.FlnWeak32A] = ChartFormat2.FlnWeak32A;
		versionToOid[FileFormatVersion.KxWeak16A] = ChartFormat2.KxWeak16A;
		versionToOid[FileFormatVersion.KxWeak16B] = ChartFormat2.KxWeak16B;
		versionToOid[FileFormatVersion.KxWeak24A] = ChartFormat2.KxWeak24A;
		versionToOid[FileFormatVersion.KxWeak24B] = ChartFormat2.KxWeak24B;
		versionToOid[FileFormatVersion.KxWeak32A] = ChartFormat2.KxWeak32A;
		versionToOid[FileFormatVersion.KxWeak32B] = ChartFormat2.KxWeak32B;
		// The Kx weak entries come first in the reverse table; ordering has no effect on lookups.
		oidToVersion[ChartFormat2.KxWeak16A] = FileFormatVersion.KxWeak16A;
		oidToVersion[ChartFormat2.KxWeak16B] = FileFormatVersion.KxWeak16B;
		oidToVersion[ChartFormat2.KxWeak24A] = FileFormatVersion.KxWeak24A;
		oidToVersion[ChartFormat2.KxWeak24B] = FileFormatVersion.KxWeak24B;
		oidToVersion[ChartFormat2.KxWeak32A] = FileFormatVersion.KxWeak32A;
		oidToVersion[ChartFormat2.KxWeak32B] = FileFormatVersion.KxWeak32B;
		oidToVersion[ChartFormat2.DvxStrong16B] = FileFormatVersion.DvxStrong16B;
		oidToVersion[ChartFormat2.DvxStrong16A] = FileFormatVersion.DvxStrong16A;
		oidToVersion[ChartFormat2.FlnStrong16B] = FileFormatVersion.FlnStrong16B;
		oidToVersion[ChartFormat2.FlnStrong16A] = FileFormatVersion.FlnStrong16A;
		oidToVersion[ChartFormat2.KxStrong16B] = FileFormatVersion.KxStrong16B;
		oidToVersion[ChartFormat2.KxStrong16A] = FileFormatVersion.KxStrong16A;
		oidToVersion[ChartFormat2.DvxStrong24B] = FileFormatVersion.DvxStrong24B;
		oidToVersion[ChartFormat2.DvxStrong24A] = FileFormatVersion.DvxStrong24A;
		oidToVersion[ChartFormat2.FlnStrong24B] = FileFormatVersion.FlnStrong24B;
		oidToVersion[ChartFormat2.FlnStrong24A] = FileFormatVersion.FlnStrong24A;
		oidToVersion[ChartFormat2.KxStrong24B] = FileFormatVersion.KxStrong24B;
		oidToVersion[ChartFormat2.KxStrong24A] = FileFormatVersion.KxStrong24A;
		oidToVersion[ChartFormat2.DvxStrong32B] = FileFormatVersion.DvxStrong32B;
		oidToVersion[ChartFormat2.DvxStrong32A] = FileFormatVersion.DvxStrong32A;
		oidToVersion[ChartFormat2.FlnStrong32B] = FileFormatVersion.FlnStrong32B;
		oidToVersion[ChartFormat2.FlnStrong32A] = FileFormatVersion.FlnStrong32A;
		oidToVersion[ChartFormat2.KxStrong32B] = FileFormatVersion.KxStrong32B;
		oidToVersion[ChartFormat2.KxStrong32A] = FileFormatVersion.KxStrong32A;
		oidToVersion[ChartFormat2.DvxWeak16B] = FileFormatVersion.DvxWeak16B;
		oidToVersion[ChartFormat2.DvxWeak16A] = FileFormatVersion.DvxWeak16A;
		oidToVersion[ChartFormat2.FlnWeak16B] = FileFormatVersion.FlnWeak16B;
		oidToVersion[ChartFormat2.FlnWeak16A] = FileFormatVersion.FlnWeak16A;
		oidToVersion[ChartFormat2.DvxWeak24B] = FileFormatVersion.DvxWeak24B;
		oidToVersion[ChartFormat2.DvxWeak24A] = FileFormatVersion.DvxWeak24A;
		oidToVersion[ChartFormat2.FlnWeak24B] = FileFormatVersion.FlnWeak24B;
		oidToVersion[ChartFormat2.FlnWeak24A] = FileFormatVersion.FlnWeak24A;
		oidToVersion[ChartFormat2.DvxWeak32B] = FileFormatVersion.DvxWeak32B;
		oidToVersion[ChartFormat2.DvxWeak32A] = FileFormatVersion.DvxWeak32A;
		oidToVersion[ChartFormat2.FlnWeak32B] = FileFormatVersion.FlnWeak32B;
		oidToVersion[ChartFormat2.FlnWeak32A] = FileFormatVersion.FlnWeak32A;
	}
}

/// <summary>
/// Holds one decoded record: scalar fields from tags 1 to 3, keyed pairs in Entries, and a cached
/// encoded size.
/// </summary>
internal sealed class ProtoRecord
{
	/// <summary>
	/// Filled from tag 1; the reader yields a 64-bit value that is cast down to int.
	/// </summary>
	internal int Id;

	internal string Name;

	internal string Value;

	/// <summary>
	/// Keys and values are boxed ints written by MergeFrom; a Hashtable keeps one value per key.
	/// </summary>
	internal Hashtable Entries;

	/// <summary>
	/// Created empty by the constructor; ParseFrom and ComputeSerializedSize never read or write
	/// it.
	/// </summary>
	internal Hashtable ExtraEntries;

	internal bool Flag;

	/// <summary>
	/// Also serves as the running total inside ComputeSerializedSize, so after that call it holds
	/// the last computed size.
	/// </summary>
	internal int Size;

	/// <summary>
	/// -1 means not yet computed; only ComputeSerializedSize sets it, and nothing resets it
	/// afterwards.
	/// </summary>
	private int memoizedSize = -1;

	/// <summary>
	/// Byte sums of the two packed integer lists, set during size computation and not read by any
	/// method of this class.
	/// </summary>
	private int firstPackedSize = -1;

	private int secondPackedSize = -1;

	/// <summary>
	/// Both tables are created here, so code that fills Entries may assume it is never null on a
	/// fresh record.
	/// </summary>
	internal ProtoRecord()
	{
		Entries = new Hashtable();
		ExtraEntries = new Hashtable();
	}

	/// <summary>
	/// Reads tags until a tag of kind 0 and returns the record built so far; kinds without a case
	/// are skipped rather than rejected.
	/// </summary>
	internal static ProtoRecord ParseFrom(RecordReader4 reader)
	{
		ProtoRecord record = new ProtoRecord();
		reader.BeginRead();
		for (;;)
		{
			// Each pass reads one tag, and Kind picks the field; the loop can end only through the
			// kind-0 return or an exception from the reader.
			ParseToken token = reader.ReadTag();
			switch (token.Kind)
			{
			case 0:
				return record;
			case 1:
				// In an unchecked context the cast keeps the low 32 bits, so 4294967297 becomes 1.
				record.Id = (int)reader.ReadInt64();
				continue;
			case 2:
				// A repeated tag 2 or 3 overwrites the earlier string, so the last occurrence
				// wins.
				record.Name = reader.ReadString();
				continue;
			case 3:
				record.Value = reader.ReadString();
				continue;
			case 6:
				// A fresh ColumnRangeRecord2 handles each tag-6 part and is given the record, so
				// any result lands in the record rather than in this local.
				ColumnRangeRecord2 columnRange = new ColumnRangeRecord2();
				columnRange.MergeFrom(reader, record);
				continue;
			case 11:
				// Tag 11 is handed to a new KeyedRecordReader along with the record being built.
				KeyedRecordReader keyedReader = new KeyedRecordReader();
				keyedReader.ReadRecord(reader, record);
				continue;
			}
			// Tags with no case, such as 4, 5 or 7, reach this line and are skipped using the
			// token payload, so unknown fields do not stop parsing.
			reader.SkipField(token.Payload);
		}
	}

	/// <summary>
	/// Reads one nested part holding a value (tag 1) and an optional key (tag 2), then stores the
	/// pair into record.Entries when the part ends.
	/// </summary>
	internal static void MergeFrom(RecordReader4 reader, ProtoRecord record)
	{
		reader.BeginRead();
		// -1 marks a field not seen; a part with neither tag stores Entries[-1] = -1, and a real
		// key of -1 is treated as absent.
		int num = -1;
		int num2 = -1;
		for (;;)
		{
			ParseToken token = reader.ReadTag();
			switch (token.Kind)
			{
			// With tag 1 = 5 and tag 2 = 9 the result is Entries[9] = 5; a repeated tag inside one
			// part keeps its last value.
			case 0:
				if (num2 != -1)
				{
					// Two nested parts that resolve to the same key leave the later entry in
					// place of the earlier one.
					record.Entries[num2] = num;
				}
				else
				{
					// Without a key, the value is used as its own key, so tag 1 = 5 alone yields
					// Entries[5] = 5.
					record.Entries[num] = num;
				}
				return;
			case 1:
				num = (int)reader.ReadInt64();
				continue;
			case 2:
				num2 = (int)reader.ReadInt64();
				continue;
			}
			reader.SkipField(token.Payload);
		}
	}

	/// <summary>
	/// Returns the cached size when present, otherwise computes it; ComputeSerializedSize checks
	/// the cache itself too, so either entry point gives the same number.
	/// </summary>
	internal int SerializedSize()
	{
		int num = this.memoizedSize;
		int result;
		if (num != -1)
		{
			result = num;
		}
		else
		{
			result = this.ComputeSerializedSize();
		}
		return result;
	}

	/// <summary>
	/// Adds up the encoded size of every field and caches it. Besides Id, Name and Value, every
	/// term comes from fixed lists, fixed part flags and constants, so Entries, ExtraEntries and
	/// Flag do not change the result.
	/// </summary>
	internal int ComputeSerializedSize()
	{
		// Loads the cache into Size first; on the first call this is -1, so the branch below runs.
		this.Size = this.memoizedSize;
		int result;
		if (this.Size != -1)
		{
			result = this.Size;
		}
		else
		{
			// Size is reset to zero before summing, because it may still hold the -1 copied from
			// the cache.
			this.Size = 0;
			// Tags 1 to 3 are sized from the current field values; later changes to them are not
			// reflected once the total is cached.
			this.Size += NumberCodec.ComputeSize(1, (long)this.Id);
			this.Size += NumberCodec.ComputeSize(2, this.Name);
			this.Size += NumberCodec.ComputeSize(3, this.Value);
			// The list always holds the three values 2, 0 and 0, so its size is the same for every
			// record.
			IntList list = new IntList();
			list.Clear();
			list.Add(2);
			list.Add(0);
			list.Add(0);
			int num = 0;
			int i;
			// num sums the per-value sizes; if each value takes one byte, num is 3.
			for (i = 0; i < list.Count(); i++)
			{
				num += NumberCodec.ComputeSize((uint)list.Items[i]);
			}
			this.Size += num;
			// The list is never empty here, so one byte plus the size of the length num is always
			// added, for example 3 + 1 + ComputeSize(3) in total.
			if (list.Count() != 0)
			{
				this.Size += 1 + NumberCodec.ComputeSize(num);
			}
			// Stores the packed payload sum apart from the running total.
			this.firstPackedSize = num;
			// A second packed list with the same values 2, 0, 0 adds exactly the same amount
			// again.
			IntList list2 = new IntList();
			list2.Clear();
			list2.Add(2);
			list2.Add(0);
			list2.Add(0);
			int num2 = 0;
			for (i = 0; i < list2.Count(); i++)
			{
				num2 += NumberCodec.ComputeSize((uint)list2.Items[i]);
			}
			this.Size += num2;
			if (list2.Count() != 0)
			{
				this.Size += 1 + NumberCodec.ComputeSize(num2);
			}
			this.secondPackedSize = num2;
			// Three tag-6 parts are counted; only the first sets its three presence flags, so its
			// ComputeSize may differ from the two blank ones.
			ColumnRangeRecord2 columnRange = new ColumnRangeRecord2();
			columnRange.HasFirstColumn = true;
			columnRange.HasLastColumn = true;
			columnRange.HasHidden = true;
			int partSize = columnRange.ComputeSize();
			// Each nested part costs its tag, the size of its length prefix and its own length.
			this.Size += NumberCodec.ComputeTagSize(6) + NumberCodec.ComputeLengthSize((uint)partSize) + partSize;
			ColumnRangeRecord2 columnRange2 = new ColumnRangeRecord2();
			partSize = columnRange2.ComputeSize();
			this.Size += NumberCodec.ComputeTagSize(6) + NumberCodec.ComputeLengthSize((uint)partSize) + partSize;
			ColumnRangeRecord2 columnRange3 = new ColumnRangeRecord2();
			partSize = columnRange3.ComputeSize();
			this.Size += NumberCodec.ComputeTagSize(6) + NumberCodec.ComputeLengthSize((uint)partSize) + partSize;
			// Field 10 is sized as the constant false regardless of the Flag field.
			this.Size += NumberCodec.ComputeSize(10, false);
			// Field 12 is always sized from the constant 536, not from any field of the record.
			long value = 536L;
			this.Size += NumberCodec.ComputeSize(12, value);
			// Caching here makes every later call return this total without recomputing.
			this.memoizedSize = this.Size;
			result = this.Size;
		}
		return result;
	}
}
