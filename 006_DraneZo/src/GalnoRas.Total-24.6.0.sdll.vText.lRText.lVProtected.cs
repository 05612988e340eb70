/*
 * Groups several small internal types: value holders derived from ResourceBase that turn a raw
 * string into a resolved value, fixed descriptors and a keyword catalog keyed by StringTable5
 * text, a wrapper over AttributeKey3 spans, a CMap text writer for a font, a four-flag binary
 * record, and a 64 KB sliding output window. SectionWriter2 stores the ranges built by
 * SerializeRanges, and BuildText reads them when the font supplies no ranges of its own, so
 * SerializeRanges must run first. OutputWindow also exposes its fields and methods through numeric
 * ids so a generic member-access layer can read, write and invoke them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class KeywordToken61 : ActionBase3
{
	public override string GetKey()
	{
		return StringTable5.Lookup(-844705486);
	}

	public override void Run()
	{
		// Hands the instance itself to cqmx; OnEnter and OnLeave do nothing.
		cqmx(this);
	}

	public override void OnEnter(ChangeArgs args)
	{
	}

	public override void OnLeave(ChangeArgs args)
	{
	}
}
internal sealed class FactoryProduct100 : ResourceBase
{
	public FactoryProduct100(string invalid, ActionBase3 parent)
	{
		ancq = invalid;
		anco = parent;
	}

	public override void OnParentChanged(ActionBase3 obj)
	{
	}

	public override void ResolveStyle()
	{
		ancr = ancq;
	}
}
internal sealed class ItemList9
{
	private List<CrfPair> items = new List<CrfPair>();

	/// <summary>
	/// The caller's list replaces the initializer's and is kept by reference, so later changes to
	/// it show up in GetItems.
	/// </summary>
	internal ItemList9(List<CrfPair> annots)
	{
		items = annots;
	}

	public CrfPair[] GetItems()
	{
		// ToArray makes a new array on each call, so callers can change the result without
		// touching the stored list.
		CrfPair[] result = items.ToArray();
		return result;
	}
}
internal sealed class Descriptor3 : OpcodeInfoBase
{
	[SpecialName]
	public override string GetTitle()
	{
		return StringTable5.Lookup(-844955642);
	}

	[SpecialName]
	public override ValueKind3 GetKind()
	{
		return (ValueKind3)153;
	}
}
internal class SpanTable : IDisposable
{
	private readonly AttributeKey3 key;

	/// <summary>
	/// Forwards directly to the wrapped key, so any range checks are those of AttributeKey3.
	/// </summary>
	[IndexerName("hlud")]
	internal int this[int index]
	{
		get
		{
			return key[index];
		}
	}

	public SpanTable(AttributeKey3 obj)
	{
		key = obj;
	}

	internal int GetCount()
	{
		int result = key.coav();
		return result;
	}

	/// <summary>
	/// A row is a cell one unit long.
	/// </summary>
	public Argument GetRow(int offset)
	{
		Argument result = GetCell(offset, 1);
		return result;
	}

	public Argument GetCell(int offset, int size)
	{
		Argument result = key.coay(offset, size);
		return result;
	}

	public Argument GetCellAt(int offset, int size)
	{
		// Unlike GetCell, offset and size are first turned into a Position by gpfl.
		Argument result = key.coay(Position.gpfl(offset, size));
		return result;
	}

	public Argument GetCell(Position range)
	{
		Argument result = key.coay(range);
		return result;
	}

	public override string ToString()
	{
		int offset = 0;
		// Covers everything from 0 to GetCount() and returns it as text.
		string result = GetCell(new Position(offset, GetCount())).aucz();
		return result;
	}

	/// <summary>
	/// Holds nothing to release; subclasses can override this hook, and Dispose still suppresses
	/// finalization.
	/// </summary>
	protected virtual void Dispose10(bool disposing)
	{
	}

	public void Dispose()
	{
		Dispose10(true);
		GC.SuppressFinalize(this);
	}
}
internal sealed class LaxCatalog : ValueTokenParser
{
	/// <summary>
	/// Built once by the static constructor and shared by every instance through GetCatalog.
	/// </summary>
	private static Registry2<CssValue> catalog;

	[SpecialName]
	public override string GetTitle()
	{
		return StringTable5.Lookup(-844952171);
	}

	[SpecialName]
	public override ValueKind3 GetKind()
	{
		return (ValueKind3)334;
	}

	[SpecialName]
	public override bool IsEnabled()
	{
		return true;
	}

	public override CssValue GetDefault()
	{
		// The default is the same value registered first in the catalog.
		return Registry6.Defaults.enbv;
	}

	public override Registry2<CssValue> GetCatalog()
	{
		return catalog;
	}

	static LaxCatalog()
	{
		catalog = new Registry2<CssValue>();
		catalog.guzc(StringTable5.Lookup(-844991597), Registry6.Defaults.enbv);
		catalog.guzc(StringTable5.Lookup(-844714505), Registry6.Defaults.enbw);
		catalog.guzc(StringTable5.Lookup(-844709790), Registry6.Defaults.enbx);
		catalog.guzc(StringTable5.Lookup(-844663458), Registry6.Defaults.enby);
		catalog.guzc(StringTable5.Lookup(-844991579), Registry6.Defaults.enbz);
	}
}
internal sealed class FactoryProduct47 : StrokeStyleBase
{
	protected override string GetFallbackName()
	{
		return StringTable5.Lookup(-844704243);
	}
}
internal sealed class FactoryProduct108 : ResourceBase
{
	public FactoryProduct108(string v, ActionBase3 parent)
	{
		ancq = v;
		anco = parent;
		// This fallback text is also what ResolveStyle uses when the value is not numeric.
		ancp = StringTable5.Lookup(-844736497);
		anct = true;
		ancv = false;
	}

	public override void ResolveStyle()
	{
		// One special raw value is replaced by an attribute read from the parent's bnfe before
		// validation.
		if (ancq.Equals(StringTable5.Lookup(-844740205)))
		{
			ancq = DocumentLoader2.GetAttributeText(anco.bnfe, StringTable5.Lookup(-844704587));
		}
		try
		{
			// Convert.ToDecimal only validates the text with the current culture; its result is
			// discarded and the trimmed text is kept. For example, " 12.5 " gives ancr "12.5",
			// while "abc" throws FormatException and is caught, so ancr gets the fallback.
			Convert.ToDecimal(ancq);
			ancr = ancq.Trim();
		}
		catch (Exception)
		{
			ancr = StringTable5.Lookup(-844736497);
		}
	}

	public override void OnParentChanged(ActionBase3 obj)
	{
	}
}
internal sealed class FactoryProduct222 : ResourceBase
{
	public FactoryProduct222(string invalidValue, ActionBase3 parent)
	{
		ancq = invalidValue;
		anco = parent;
	}

	public override void OnParentChanged(ActionBase3 obj)
	{
	}

	/// <summary>
	/// Does nothing, so ancr is never derived from the raw value.
	/// </summary>
	public override void ResolveStyle()
	{
	}
}
internal sealed partial class SectionWriter2 : CMapWriter
{
	private GlyphRun2 font;

	/// <summary>
	/// Set by SerializeRanges and read by BuildText, which therefore sees the ranges of the last
	/// serialization.
	/// </summary>
	private CssColor[] mappings;

	public SectionWriter2(GlyphRun2 type1Font)
	{
		font = type1Font;
	}

	protected override byte[] SerializeRanges(CharClassMatcher encoding, out int dictCount)
	{
		using MemoryStream memoryStream = new MemoryStream();
		using StreamWriter streamWriter = new StreamWriter(memoryStream);
		CssColor[] charMapPairs = BuildRanges(encoding, out var charMapPairDiffs);
		mappings = charMapPairs;
		if (charMapPairDiffs.Length > 0)
		{
			// Single-code mappings from BuildRanges are written as their own blocks before the
			// ranges.
			WriteMappings(streamWriter, charMapPairDiffs);
		}
		// Entries go out in blocks of at most 100, each headed by its count. For 250 entries
		// dictCount is 3 and the blocks hold 100, 100 and 50; for exactly 200, the third block has
		// count 0.
		dictCount = charMapPairs.Length / 100 + 1;
		int num = charMapPairs.Length % 100;
		int k = 0;
		for (int i = 0; i < dictCount; i++)
		{
			int num2 = ((i == dictCount - 1) ? num : 100);
			streamWriter.Write(num2);
			streamWriter.Write(StringTable5.Lookup(-844756260));
			streamWriter.WriteLine(StringTable5.Lookup(-845034513));
			for (int j = 0; j < num2; j++)
			{
				CssColor cid = charMapPairs[k++];
				// Both range ends are written in hex, each formatted by GetHexFormat, followed by
				// cloq.
				streamWriter.WriteLine(string.Format(StringTable5.Lookup(-844157960), cid.cloo.ToString(GetHexFormat(cid.cloo)), cid.clop.ToString(GetHexFormat(cid.clop)), cid.cloq));
			}
			streamWriter.WriteLine(StringTable5.Lookup(-845030486));
		}
		streamWriter.Flush();
		memoryStream.Seek(0L, SeekOrigin.Begin);
		return memoryStream.ToArray();
	}

	protected override void WriteMappings(StreamWriter streamWriter, CMapWriter.CodeMapping[] vectors)
	{
		// Uses the same chunking as SerializeRanges, with the remainder in the last block.
		int count = vectors.Length / 100 + 1;
		int remainder = vectors.Length % 100;
		int k = 0;
		for (int i = 0; i < count; i++)
		{
			int size = ((i == count - 1) ? remainder : 100);
			streamWriter.Write(size);
			streamWriter.Write(StringTable5.Lookup(-844756260));
			streamWriter.WriteLine(StringTable5.Lookup(-845034543));
			for (int j = 0; j < size; j++)
			{
				CMapWriter.CodeMapping mapping = vectors[k++];
				streamWriter.WriteLine(string.Format(StringTable5.Lookup(-844158027), mapping.clso.ToString(GetHexFormat(mapping.clso)), mapping.Name));
			}
			streamWriter.WriteLine(StringTable5.Lookup(-844712087));
		}
	}

	protected string BuildText(CharClassMatcher encoding, out int the_type)
	{
		StringBuilder builder = new StringBuilder(100);
		// Ranges taken from the font's own encoding win, and ranges are inferred from the stored
		// mappings only when there are none.
		if (TryAppendEncodingRanges(builder, out the_type))
		{
			return builder.ToString();
		}
		the_type = 0;
		// Each mapping's clop goes into the first slot whose test matches, trying hadm, hadn and
		// hado in that order; the fourth slot takes the rest.
		bool[] array = new bool[4];
		CssColor[] array2 = mappings;
		foreach (CssColor mapping in array2)
		{
			if (BitUtil.hadm(mapping.clop))
			{
				array[0] = true;
			}
			else if (BitUtil.hadn(mapping.clop))
			{
				array[1] = true;
			}
			else if (BitUtil.hado(mapping.clop))
			{
				array[2] = true;
			}
			else
			{
				array[3] = true;
			}
		}
		// Writes one codespace range of width j + 1 for each slot that was hit, and the_type
		// counts them. Hits in slots 0 and 2 give widths 1 and 3 and the_type 2.
		for (int j = 0; j < 4; j++)
		{
			if (array[j])
			{
				AppendCodespaceRange(builder, j + 1);
				the_type++;
			}
		}
		return builder.ToString();
	}

	private void AppendRepeated(StringBuilder stringBuilder, int indentSize, string delimiter)
	{
		// With delimiter "d" and size 2 this yields "<dd>"; size 0 yields "<>".
		stringBuilder.Append('<');
		for ( ; indentSize > 0; indentSize--)
		{
			stringBuilder.Append(delimiter);
		}
		stringBuilder.Append('>');
	}

	private void AppendCodespaceRange(StringBuilder stringBuilder, int otherType)
	{
		// Each range starts on a new line with a fixed prefix, followed by a low bound and a high
		// bound of the same width.
		stringBuilder.AppendLine();
		stringBuilder.Append(StringTable5.Lookup(-844715257));
		AppendRepeated(stringBuilder, otherType, StringTable5.Lookup(-844737086));
		AppendRepeated(stringBuilder, otherType, StringTable5.Lookup(-844902049));
	}

	private bool TryAppendEncodingRanges(StringBuilder stringBuilder, out int the_type)
	{
		// Only a FontObject with a non-null ejvg() can supply ranges; otherwise false sends
		// BuildText to its fallback.
		if (!(font is FontObject))
		{
			the_type = 0;
			return false;
		}
		FontObject fontObject = font as FontObject;
		if (fontObject.ejvg() == null)
		{
			the_type = 0;
			return false;
		}
		switch (fontObject.ejvg().GetMode())
		{
		// eejz writes a width-1 range and eeka a width-2 range, and both set the_type to 1 for the
		// single range; for eekb the helper sets the_type.
		case CharClassMatcher.NodeKind.eejz:
			AppendCodespaceRange(stringBuilder, 1);
			the_type = 1;
			return true;
		case CharClassMatcher.NodeKind.eeka:
			the_type = 1;
			AppendCodespaceRange(stringBuilder, 2);
			return true;
		case CharClassMatcher.NodeKind.eekb:
			__nf6d789957afa1e0c1e48dc2a((CharClassMatcher)fontObject.ejvg(), stringBuilder, out the_type);
			return true;
		default:
			the_type = 0;
			return false;
		}
	}

	/// <summary>
	/// Returns the first format for any font that is not a FontObject. For a FontObject, the first
	/// format is returned only when the code passes hadm and its low byte, after the byte cast,
	/// matches a single-byte range; every other case gets the second format.
	/// </summary>
	private string GetHexFormat(uint code)
	{
		if (!(font is FontObject))
		{
			return StringTable5.Lookup(-844782588);
		}
		FontObject fontObject = font as FontObject;
		if (fontObject.ejvg() == null || fontObject.ejvg().GetSingleByteRanges().Count == 0)
		{
			return StringTable5.Lookup(-844711455);
		}
		if (!BitUtil.hadm(code))
		{
			return StringTable5.Lookup(-844711455);
		}
		foreach (CharClassMatcher.SingleByteRange item in fontObject.ejvg().GetSingleByteRanges())
		{
			if (item.MatchesByte((byte)code))
			{
				return StringTable5.Lookup(-844782588);
			}
		}
		return StringTable5.Lookup(-844711455);
	}
}
/// <summary>
/// Takes four bytes: a 16-bit word with flags in bits 0 to 3 and the upper 12 bits kept as
/// reserved, then two padding bytes.
/// </summary>
internal sealed class PackedFlagsHeader : RecordBase
{
	private bool flagBit1;

	private bool flagBit2;

	private bool flagBit3;

	private bool flagBit4;

	private ushort reserved;

	public bool GetFlagBit1()
	{
		bool result = flagBit1;
		return result;
	}

	public void SetFlagBit1(bool value)
	{
		flagBit1 = value;
	}

	protected override void ReadFields(BinaryReader reader)
	{
		ushort num = reader.ReadUInt16();
		// For example, 0x0035 gives flags 1 and 3 true, flags 2 and 4 false, and reserved 3.
		flagBit1 = (num & 1) == 1;
		flagBit2 = (num & 2) == 2;
		flagBit3 = (num & 4) == 4;
		flagBit4 = (num & 8) == 8;
		reserved = (ushort)(num >> 4);
		// Padding is skipped here, and WriteFields writes zeros in its place.
		reader.ReadBytes(2);
	}

	protected override void WriteFields(BinaryWriter writer)
	{
		// Rebuilds the word that ReadFields split, so 0x0035 is written back unchanged.
		ushort value = (ushort)(reserved << 4 | (flagBit1 ? 1 : 0) | (flagBit2 ? 2 : 0) | (flagBit3 ? 4 : 0) | (flagBit4 ? 8 : 0));
		writer.Write(value);
		writer.Write((ushort)0);
	}
}
internal sealed class OutputWindow : MemberAccessor
{
	public ByteBuffer5 Buffer;

	public int Position;

	/// <summary>
	/// Null unless hasChecksum was set; once set, it receives every byte that leaves the window.
	/// </summary>
	public Adler32Checksum2 History;

	public OutputWindow(bool hasChecksum)
	{
		Initialize(this, hasChecksum);
	}

	protected static void Initialize(OutputWindow instance, bool hasChecksum)
	{
		instance.Buffer = ByteBuffer5.CreateEmpty(65536);
		instance.Position = 0;
		if (hasChecksum)
		{
			instance.History = new Adler32Checksum2();
		}
	}

	/// <summary>
	/// Drops the older half: its 32768 bytes go to the checksum first, then the bytes from 32768 up
	/// to Position move to the start of a fresh buffer. At Position 65536, Position becomes 32768
	/// and 32768 bytes are copied.
	/// </summary>
	public void ShiftBuffer()
	{
		if (History != null)
		{
			History.Update(Buffer, 0, 32768);
		}
		ByteBuffer5 shifted = ByteBuffer5.CreateEmpty(65536);
		Position -= 32768;
		shifted.CopyFrom(0, Buffer, 32768, Position);
		Buffer = shifted;
	}

	public void WriteBytes(ByteBuffer5 buff, int index, int size)
	{
		// Only one shift happens, freeing 32768 bytes, so size must fit in the space left after
		// it.
		if (Position + size > 65536)
		{
			ShiftBuffer();
		}
		Buffer.CopyFrom(Position, buff, index, size);
		Position += size;
	}

	public void WriteByte(int value)
	{
		if (Position == 65536)
		{
			ShiftBuffer();
		}
		Buffer.data[Position] = (byte)value;
		Position++;
	}

	public int GetLastByte()
	{
		// Needs Position > 0.
		int result = Buffer.data[Position - 1];
		return result;
	}

	public int GetPosition()
	{
		int result = Position;
		return result;
	}

	public Adler32Checksum2 GetHistory()
	{
		// Adds the bytes still in the window to the checksum. Each call adds them again, so it
		// belongs after the last write.
		if (History != null)
		{
			History.Update(Buffer, 0, Position);
		}
		return History;
	}

	public override double SetNumberField(string name, int id, double value, bool dispid)
	{
		if (id == 5594516)
		{
			// Id 5594516 means Position in every accessor here; the number is truncated to int.
			Position = (int)value;
			return value;
		}
		return base.SetNumberField(name, id, value, dispid);
	}

	public override object __nccbf0bf152ed9c36c4ffae95(string name, int id, object value, bool dispid)
	{
		// Id 1351924992 sets Buffer, 4948692 sets History and 5594516 sets Position; any other id
		// goes to the base class.
		if (id != 1351924992)
		{
			if (id != 4948692)
			{
				if (id == 5594516)
				{
					Position = ValueConverter2.cpzl(value);
					return value;
				}
			}
			else
			{
				History = (Adler32Checksum2)value;
				return value;
			}
		}
		else
		{
			Buffer = (ByteBuffer5)value;
			return value;
		}
		return base.__nccbf0bf152ed9c36c4ffae95(name, id, value, dispid);
	}

	public override object GetField(string name, int id, bool throwException, bool dispid, bool callPropertyGet)
	{
		// Field ids return the value itself, while method ids return a PropertyAccessor bound to
		// this object and that id.
		if (id <= 922037898)
		{
			if (id != 4948692)
			{
				switch (id)
				{
				case 5594516:
					return Position;
				case 755154371:
					return new PropertyAccessor(this, StringTable5.Lookup(-844185795), 755154371);
				case 922037898:
					return new PropertyAccessor(this, StringTable5.Lookup(-843919570), 922037898);
				}
			}
			else
			{
				return History;
			}
		}
		else
		{
			switch (id)
			{
			case 2127021361:
				return new PropertyAccessor(this, StringTable5.Lookup(-844986820), 2127021361);
			case 1351924992:
				return Buffer;
			case 2063350530:
				return new PropertyAccessor(this, StringTable5.Lookup(-843913178), 2063350530);
			case 2005096905:
				return new PropertyAccessor(this, StringTable5.Lookup(-843911646), 2005096905);
			case 2103468489:
				return new PropertyAccessor(this, StringTable5.Lookup(-843912848), 2103468489);
			}
		}
		return base.GetField(name, id, throwException, dispid, callPropertyGet);
	}

	public override double GetNumberField(string name, int id, bool ignore, bool dispid)
	{
		if (id == 5594516)
		{
			return Position;
		}
		return base.GetNumberField(name, id, ignore, dispid);
	}

	public override object InvokeMethod(string name, int id, object[] args)
	{
		// Maps each id to a method: 755154371 GetHistory, 922037898 WriteBytes, 2005096905
		// GetPosition, 2063350530 GetLastByte, 2103468489 WriteByte and 2127021361 ShiftBuffer.
		// Void methods return null.
		if (id <= 2005096905)
		{
			if (id != 755154371)
			{
				if (id == 922037898)
				{
					WriteBytes((ByteBuffer5)args[0], ValueConverter2.cpzl(args[1]), ValueConverter2.cpzl(args[2]));
					return null;
				}
				if (id == 2005096905)
				{
					return GetPosition();
				}
			}
			else
			{
				return GetHistory();
			}
		}
		else
		{
			if (id == 2063350530)
			{
				return GetLastByte();
			}
			if (id == 2103468489)
			{
				WriteByte(ValueConverter2.cpzl(args[0]));
				return null;
			}
			if (id == 2127021361)
			{
				ShiftBuffer();
				return null;
			}
		}
		return base.InvokeMethod(name, id, args);
	}

	public override void ListProperties(ElementList3<string> names)
	{
		// Adds three names before the base class adds its own.
		names.Add(StringTable5.Lookup(-843928922));
		names.Add(StringTable5.Lookup(-844725024));
		names.Add(StringTable5.Lookup(-844736484));
		base.ListProperties(names);
	}
}
