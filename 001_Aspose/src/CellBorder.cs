/*
 * Holds state in plain internal fields that code elsewhere in the assembly assigns directly, with
 * one public getter per field that hands the stored value straight back. The state is decoders,
 * raw byte arrays, counts, flags, version numbers, lists and offset tables. Apart from the field
 * initialisers, only ResetBuffers writes to fields here: it clears a subset of the lists and
 * arrays and releases seven of the nine decoders through Release. Getters of arrays and lists
 * return the stored reference, so a caller that edits the result edits this object.
 */
using System;
using System.Collections.Generic;

internal sealed class CellBorder
{
	internal bool IsSigned;

	/// <summary>
	/// EntryPointToken, Flags, the four heap counts, MethodCount and TypeCount start at -1 instead
	/// of 0, so until assigned their getters return -1; every other field starts at its type
	/// default (null, false or 0).
	/// </summary>
	internal int EntryPointToken = -1;

	internal bool IsDelaySigned;

	internal int FormatVersion;

	internal short Flags = -1;

	internal int StringCount = -1;

	internal int BlobCount = -1;

	internal int GuidCount = -1;

	internal int UserStringCount = -1;

	internal Decoder StreamHeader;

	internal Decoder StreamStrings;

	internal Decoder StreamBlobs;

	internal Decoder StreamGuids;

	internal Decoder StreamUserStrings;

	internal Decoder StreamTables;

	internal Decoder StreamResources;

	internal Decoder StreamRelocs;

	internal Decoder StreamDebug;

	internal byte[] HeaderBytes;

	internal byte[] StringsBytes;

	internal byte[] BlobsBytes;

	internal byte[] GuidsBytes;

	internal byte[] UserStringsBytes;

	internal byte[] TablesBytes;

	internal byte[] ResourcesBytes;

	internal byte[] DebugBytes;

	internal bool HasEntryPoint;

	internal bool HasResources;

	internal bool HasRelocs;

	internal bool HasDebugInfo;

	internal RootNode RootDirectory;

	internal bool IsPortable;

	internal short[] OrdinalTable;

	internal IList<ImportRef> ImportEntries;

	internal IList<Codec> ExportedTypes;

	internal IList<Codec> NestedTypes;

	internal int[] TypeOffsets;

	internal int MethodCount = -1;

	internal IList<Codec> MethodRefs;

	internal IList<Codec> FieldRefs;

	internal int[] MethodOffsets;

	internal EncryptionOptions PrimaryHeap;

	internal int PatchCount;

	internal EncryptionOptions SecondaryHeap;

	internal int TypeCount = -1;

	internal short MajorVersion;

	internal short MinorVersion;

	internal CellFill Directory;

	internal byte[] MetadataBytes;

	internal byte[] CodeBytes;

	internal byte[] ImportBytes;

	internal byte[] ExportBytes;

	/// <summary>
	/// The constructor does no work; a new instance holds only what the field initialisers set.
	/// </summary>
	public CellBorder()
	{
	}

	/// <summary>
	/// Clears the import, export, type, method and field lists and tables plus the blob and guid
	/// byte arrays, zeroes PatchCount and releases seven decoders. It leaves the counts, flags,
	/// versions, StreamRelocs, StreamDebug and the remaining byte arrays as they are.
	/// </summary>
	internal void ResetBuffers()
	{
		// The chained assignment nulls GuidsBytes first and then stores that same null in
		// BlobsBytes.
		this.BlobsBytes = (this.GuidsBytes = null);
		this.OrdinalTable = null;
		this.ImportEntries = null;
		this.ExportedTypes = (this.NestedTypes = null);
		this.TypeOffsets = null;
		this.MethodRefs = (this.FieldRefs = null);
		this.MethodOffsets = null;
		// PatchCount goes back to 0, its default, not to -1 like the counts set up at -1.
		this.PatchCount = 0;
		// Each line releases the decoder and stores the null that Release returns, so the field no
		// longer refers to a released decoder and a second ResetBuffers finds null and skips it.
		this.StreamHeader = Release(this.StreamHeader);
		this.StreamStrings = Release(this.StreamStrings);
		this.StreamBlobs = Release(this.StreamBlobs);
		this.StreamGuids = Release(this.StreamGuids);
		this.StreamUserStrings = Release(this.StreamUserStrings);
		this.StreamTables = Release(this.StreamTables);
		this.StreamResources = Release(this.StreamResources);
	}

	public RootNode GetRootDirectory()
	{
		return this.RootDirectory;
	}

	public Decoder GetStreamHeader()
	{
		return this.StreamHeader;
	}

	public Decoder GetStreamStrings()
	{
		return this.StreamStrings;
	}

	public int GetFormatVersion()
	{
		return this.FormatVersion;
	}

	public short GetMajorVersion()
	{
		return this.MajorVersion;
	}

	public short[] GetOrdinalTable()
	{
		return this.OrdinalTable;
	}

	public byte[] GetHeaderBytes()
	{
		return this.HeaderBytes;
	}

	public IList<ImportRef> GetImportEntries()
	{
		return this.ImportEntries;
	}

	public IList<Codec> GetExportedTypes()
	{
		return this.ExportedTypes;
	}

	public IList<Codec> GetNestedTypes()
	{
		return this.NestedTypes;
	}

	public int[] GetTypeOffsets()
	{
		return this.TypeOffsets;
	}

	public byte[] GetImportBytes()
	{
		return this.ImportBytes;
	}

	public byte[] GetExportBytes()
	{
		return this.ExportBytes;
	}

	public Decoder GetStreamBlobs()
	{
		return this.StreamBlobs;
	}

	public Decoder GetStreamGuids()
	{
		return this.StreamGuids;
	}

	public Decoder GetStreamUserStrings()
	{
		return this.StreamUserStrings;
	}

	public int GetEntryPointToken()
	{
		return this.EntryPointToken;
	}

	public Decoder GetStreamTables()
	{
		return this.StreamTables;
	}

	public bool GetIsPortable()
	{
		return this.IsPortable;
	}

	public bool GetHasEntryPoint()
	{
		return this.HasEntryPoint;
	}

	public bool GetHasResources()
	{
		return this.HasResources;
	}

	public bool GetHasRelocs()
	{
		return this.HasRelocs;
	}

	public bool GetIsSigned()
	{
		return this.IsSigned;
	}

	public bool GetIsDelaySigned()
	{
		return this.IsDelaySigned;
	}

	public bool GetHasDebugInfo()
	{
		return this.HasDebugInfo;
	}

	public int GetMethodCount()
	{
		return this.MethodCount;
	}

	public EncryptionOptions GetPrimaryHeap()
	{
		return this.PrimaryHeap;
	}

	public byte[] GetMetadataBytes()
	{
		return this.MetadataBytes;
	}

	public Decoder GetStreamResources()
	{
		return this.StreamResources;
	}

	public short GetFlags()
	{
		return this.Flags;
	}

	public int GetTypeCount()
	{
		return this.TypeCount;
	}

	public CellFill GetDirectory()
	{
		return this.Directory;
	}

	public EncryptionOptions GetSecondaryHeap()
	{
		return this.SecondaryHeap;
	}

	public byte[] GetCodeBytes()
	{
		return this.CodeBytes;
	}

	public int GetStringCount()
	{
		return this.StringCount;
	}

	public int GetBlobCount()
	{
		return this.BlobCount;
	}

	public int GetGuidCount()
	{
		return this.GuidCount;
	}

	public byte[] GetUserStringsBytes()
	{
		return this.UserStringsBytes;
	}

	public short GetMinorVersion()
	{
		return this.MinorVersion;
	}

	public byte[] GetStringsBytes()
	{
		return this.StringsBytes;
	}

	public IList<Codec> GetMethodRefs()
	{
		return this.MethodRefs;
	}

	public IList<Codec> GetFieldRefs()
	{
		return this.FieldRefs;
	}

	public int[] GetMethodOffsets()
	{
		return this.MethodOffsets;
	}

	public byte[] GetBlobsBytes()
	{
		return this.BlobsBytes;
	}

	public byte[] GetGuidsBytes()
	{
		return this.GuidsBytes;
	}

	public byte[] GetTablesBytes()
	{
		return this.TablesBytes;
	}

	public int GetPatchCount()
	{
		return this.PatchCount;
	}

	public byte[] GetResourcesBytes()
	{
		return this.ResourcesBytes;
	}

	public byte[] GetDebugBytes()
	{
		return this.DebugBytes;
	}

	public Decoder GetStreamRelocs()
	{
		return this.StreamRelocs;
	}

	public Decoder GetStreamDebug()
	{
		return this.StreamDebug;
	}

	public int GetUserStringCount()
	{
		return this.UserStringCount;
	}

	/// <summary>
	/// Calls ahki on a non-null decoder and returns null in every case, which lets callers release
	/// and clear a field in one assignment; a null argument does nothing.
	/// </summary>
	private static Decoder Release(Decoder decoder)
	{
		decoder?.ahki();
		return null;
	}
}
