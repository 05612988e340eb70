/*
 * Gathers several independent types. The first is a range node. Next is a value type of resolved
 * text style properties with field-by-field equality. Then come an LZW decoding stream, two
 * keyword-based property resolvers, an XML-loaded rule that writes its inner XML into matching
 * report items, an animated-rectangle formatter and a record field-type list. In the LZW stream,
 * Read pulls bytes one at a time, either through an optional predictor decoder handed the stream
 * itself or straight from NextByte, which refills from ReadNextEntry whenever a decoded string
 * runs out. StyleRule3.Resolve splits its work across two kinds of call and uses each report
 * item's page index to record progress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using DraneZo;

/// <summary>
/// Range node: the constructor hands name and extent to the base, Font reports NodeKind8.Range, and
/// the minimum and the range pair are plain stored values with no checks.
/// </summary>
internal sealed class ShapeBase3 : NodeTraversal, IRangeSettings, IContentWriter, IPropertySet, IDisposable
{
	private float minimum;

	private Tuple<float, float> range;

	public ShapeBase3(string name, NodeOptions options, ElementNode5.ChildList extent)
		: base(options)
	{
		Name(name);
		Extent(extent);
	}

	public float GetMinimum()
	{
		return minimum;
	}

	public void SetMinimum(float value)
	{
		minimum = value;
	}

	public override NodeKind8 Font()
	{
		return NodeKind8.Range;
	}

	public Tuple<float, float> GetRange()
	{
		return range;
	}

	public void SetRange(Tuple<float, float> value)
	{
		range = value;
	}
}

/// <summary>
/// Value type bundling style properties resolved from one CSS declaration; equality compares every
/// field, some by reference and some by content, and GetHashCode is built so equal values hash
/// alike.
/// </summary>
internal struct TextStyleSet : IEquatable<TextStyleSet>
{
	private PaintValue primaryPaint;

	private PaintValue secondaryPaint;

	private string[] tags;

	private StrokeStyle strokeStyle;

	private StyleSet borderTop;

	private StyleSet borderRight;

	private StyleSet borderBottom;

	private StyleSet borderLeft;

	private ConstraintSet[] primaryStops;

	private ConstraintSet[] secondaryStops;

	private CssValue anchorLeading;

	private CssValue anchorTop;

	private CssValue anchorTrailing;

	private CssValue anchorBottom;

	public TextStyleSet(NodeOptions options, CssStyleDeclaration declaration)
	{
		primaryPaint = NodeOptions.ResolvePaint(options, ValueKind2.PrimaryPaint, declaration);
		secondaryPaint = NodeOptions.ResolvePaint(options, ValueKind2.SecondaryPaint, declaration);
		tags = NodeOptions.GetStringArrayValues(declaration);
		strokeStyle = NodeOptions.GetOverflowMode(declaration);
		primaryStops = NodeOptions.ResolveConstraints(options, declaration.GetValueByKey(ValueKind2.PrimaryStops));
		secondaryStops = NodeOptions.ResolveConstraints(options, declaration.GetValueByKey(ValueKind2.SecondaryStops));
		borderTop = NodeOptions.ResolveStyleSet(ValueKind2.BorderTop, declaration);
		borderRight = NodeOptions.ResolveStyleSet(ValueKind2.BorderRight, declaration);
		borderBottom = NodeOptions.ResolveStyleSet(ValueKind2.BorderBottom, declaration);
		borderLeft = NodeOptions.ResolveStyleSet(ValueKind2.BorderLeft, declaration);
		anchorLeading = NodeOptions.ResolveLengthValue(ValueKind2.AnchorLeading, declaration, options);
		anchorTop = NodeOptions.ResolveLengthValue(ValueKind2.AnchorTop, declaration, options);
		anchorTrailing = NodeOptions.ResolveLengthValue(ValueKind2.AnchorTrailing, declaration, options);
		anchorBottom = NodeOptions.ResolveLengthValue(ValueKind2.AnchorBottom, declaration, options);
	}

	internal PaintValue GetPrimaryPaint()
	{
		return primaryPaint;
	}

	internal void SetPrimaryPaint(PaintValue value)
	{
		primaryPaint = value;
	}

	internal PaintValue GetSecondaryPaint()
	{
		return secondaryPaint;
	}

	internal void SetSecondaryPaint(PaintValue value)
	{
		secondaryPaint = value;
	}

	internal ConstraintSet[] GetPrimaryStops()
	{
		return primaryStops;
	}

	internal void SetPrimaryStops(ConstraintSet[] value)
	{
		primaryStops = value;
	}

	internal ConstraintSet[] GetSecondaryStops()
	{
		return secondaryStops;
	}

	internal void SetSecondaryStops(ConstraintSet[] value)
	{
		secondaryStops = value;
	}

	internal StyleSet GetBorderTop()
	{
		return borderTop;
	}

	internal void SetBorderTop(StyleSet value)
	{
		borderTop = value;
	}

	internal StyleSet GetBorderRight()
	{
		return borderRight;
	}

	internal void SetBorderRight(StyleSet value)
	{
		borderRight = value;
	}

	internal StyleSet GetBorderBottom()
	{
		return borderBottom;
	}

	internal void SetBorderBottom(StyleSet value)
	{
		borderBottom = value;
	}

	internal StyleSet GetBorderLeft()
	{
		return borderLeft;
	}

	internal void SetBorderLeft(StyleSet value)
	{
		borderLeft = value;
	}

	internal StrokeStyle GetStrokeStyle()
	{
		return strokeStyle;
	}

	internal void SetStrokeStyle(StrokeStyle value)
	{
		strokeStyle = value;
	}

	internal string[] GetTags()
	{
		return tags;
	}

	internal void SetTags(string[] value)
	{
		tags = value;
	}

	internal CssValue GetAnchorLeading()
	{
		return anchorLeading;
	}

	internal void SetAnchorLeading(CssValue value)
	{
		anchorLeading = value;
	}

	internal CssValue GetAnchorTop()
	{
		return anchorTop;
	}

	internal void SetAnchorTop(CssValue value)
	{
		anchorTop = value;
	}

	internal CssValue GetAnchorTrailing()
	{
		return anchorTrailing;
	}

	internal void SetAnchorTrailing(CssValue value)
	{
		anchorTrailing = value;
	}

	internal CssValue GetAnchorBottom()
	{
		return anchorBottom;
	}

	internal void SetAnchorBottom(CssValue value)
	{
		anchorBottom = value;
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		object obj2 = this;
		object obj3 = obj;
		if (obj2 == obj3)
		{
			return true;
		}
		if (obj.GetType() != this.GetType())
		{
			return false;
		}
		return Equals((TextStyleSet)obj);
	}

	/// <summary>
	/// Paints are compared by reference, tags and stop arrays element by element, borders through
	/// StyleSetsEqual, and stroke style and anchors with ==; the first mismatch returns false.
	/// </summary>
	public bool Equals(TextStyleSet other)
	{
		if ((object)other == null)
		{
			return false;
		}
		if ((object)this == (object)other)
		{
			return true;
		}
		if ((object)primaryPaint == (object)other.primaryPaint && StringArraysEqual(tags, other.tags))
		{
			if ((object)secondaryPaint == (object)other.secondaryPaint && ConstraintArraysEqual(primaryStops, other.primaryStops) && ConstraintArraysEqual(secondaryStops, other.secondaryStops) && strokeStyle == other.strokeStyle && StyleSetsEqual(borderTop, other.borderTop) && StyleSetsEqual(borderRight, other.borderRight) && StyleSetsEqual(borderBottom, other.borderBottom) && StyleSetsEqual(borderLeft, other.borderLeft) && anchorLeading == other.anchorLeading && anchorTop == other.anchorTop && anchorTrailing == other.anchorTrailing)
			{
				return anchorBottom == other.anchorBottom;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Two nulls are equal through the reference test, while a single null is not. Names are
	/// compared as sets, so their order does not matter, and the count check only short-cuts
	/// SetEquals.
	/// </summary>
	private static bool StyleSetsEqual(StyleSet first, StyleSet second)
	{
		if ((object)first == second)
		{
			return true;
		}
		if (first == null || second == null)
		{
			return false;
		}
		return first.GetKind() == second.GetKind() && first.GetIsLocked() == second.GetIsLocked() && first.GetNames().Count == second.GetNames().Count && first.GetNames().SetEquals(second.GetNames());
	}

	/// <summary>
	/// Null handling matches StyleSetsEqual; otherwise all seven values must match.
	/// </summary>
	private static bool ConstraintsEqual(ConstraintSet first, ConstraintSet second)
	{
		if ((object)first == second)
		{
			return true;
		}
		if (first == null || second == null)
		{
			return false;
		}
		return first.GetBaseValue() == second.GetBaseValue() && first.GetInput() == second.GetInput() && first.GetLower() == second.GetLower() && first.GetUpper() == second.GetUpper() && first.GetExtra() == second.GetExtra() && first.GetIdeal() == second.GetIdeal() && first.GetFallback() == second.GetFallback();
	}

	/// <summary>
	/// Arrays match only with equal length and pairwise-equal entries at each index; two null
	/// arrays match, but a null and an empty array do not.
	/// </summary>
	private static bool ConstraintArraysEqual(ConstraintSet[] first, ConstraintSet[] second)
	{
		if ((object)first == second)
		{
			return true;
		}
		if (first == null || second == null || first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (!ConstraintsEqual(first[i], second[i]))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Uses string ==, so entries are compared by content and a null entry matches only another
	/// null.
	/// </summary>
	private static bool StringArraysEqual(string[] first, string[] second)
	{
		if ((object)first == second)
		{
			return true;
		}
		if (first == null || second == null || first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Starts from 527 (17 times 31) and folds in each field with a multiplier of 31 in a fixed
	/// order; null paints, stops, borders and tags add 0.
	/// </summary>
	public override int GetHashCode()
	{
		int hash = 527 + ((GetPrimaryPaint() == null) ? 0 : GetPrimaryPaint().GetHashCode());
		hash = hash * 31 + ((GetSecondaryPaint() == null) ? 0 : GetSecondaryPaint().GetHashCode());
		hash = hash * 31 + HashConstraints(GetPrimaryStops());
		hash = hash * 31 + HashConstraints(GetSecondaryStops());
		hash = hash * 31 + HashStyleSet(GetBorderTop());
		hash = hash * 31 + HashStyleSet(GetBorderRight());
		hash = hash * 31 + HashStyleSet(GetBorderBottom());
		hash = hash * 31 + HashStyleSet(GetBorderLeft());
		hash = hash * 31 + GetStrokeStyle().GetHashCode();
		hash = hash * 31 + HashStrings(GetTags());
		hash = hash * 31 + GetAnchorLeading().GetHashCode();
		hash = hash * 31 + GetAnchorTop().GetHashCode();
		hash = hash * 31 + GetAnchorTrailing().GetHashCode();
		return hash * 31 + GetAnchorBottom().GetHashCode();
	}

	/// <summary>
	/// Hashes only the kind, the lock flag and the number of names, not the names themselves, so
	/// sets equal under StyleSetsEqual always hash alike.
	/// </summary>
	private static int HashStyleSet(StyleSet styleSet)
	{
		if (styleSet == null)
		{
			return 0;
		}
		int num = (527 + styleSet.GetKind().GetHashCode()) * 31;
		return (num + styleSet.GetIsLocked().GetHashCode()) * 31 + styleSet.GetNames().Count;
	}

	/// <summary>
	/// Each entry adds its own 17-seeded hash of base value, input, lower and upper, and a null
	/// entry adds 17. Example: a one-element array holding null gives 17 * 31 + 17 = 544, while a
	/// null array gives 0. The other three constraint values are left out, which still keeps equal
	/// arrays hashing alike.
	/// </summary>
	private static int HashConstraints(ConstraintSet[] constraints)
	{
		if (constraints == null)
		{
			return 0;
		}
		int num = 17;
		for (int i = 0; i < constraints.Length; i++)
		{
			ConstraintSet constraint = constraints[i];
			int num2 = 17;
			if (constraint != null)
			{
				num2 = num2 * 31 + constraint.GetBaseValue().GetHashCode();
				num2 = num2 * 31 + constraint.GetInput().GetHashCode();
				num2 = num2 * 31 + constraint.GetLower().GetHashCode();
				num2 = num2 * 31 + constraint.GetUpper().GetHashCode();
			}
			num = num * 31 + num2;
		}
		return num;
	}

	/// <summary>
	/// A null array gives 0 and an empty one gives 17, matching the way StringArraysEqual tells the
	/// two apart.
	/// </summary>
	private static int HashStrings(string[] array)
	{
		if (array == null)
		{
			return 0;
		}
		int num = 17;
		for (int i = 0; i < array.Length; i++)
		{
			object obj = array[i];
			num = num * 31 + ((obj == null) ? 0 : obj.GetHashCode());
		}
		return num;
	}
}

/// <summary>
/// Decodes a variable-width LZW code stream. Codes start at 9 bits and widen up to 12 as the table
/// grows; code 256 clears the table, and code 257 or a short read ends the data.
/// </summary>
internal sealed class LzwDecodeStream : Stream, ImageDecoder.IByteSource
{
	/// <summary>
	/// Holds byte arrays for codes 0 to 255 and for every added string. Slots 256 and 257 hold
	/// strings that are never read back, because those two codes are handled before any lookup.
	/// </summary>
	private readonly List<object> table = new List<object>();

	private ImageDecoder predictorDecoder;

	/// <summary>
	/// Subtracted from the table sizes at which the code width grows: 1 widens one entry sooner, 0
	/// at the exact power of two.
	/// </summary>
	private int earlyChange;

	private bool endOfData;

	private int readCount;

	/// <summary>
	/// The string decoded for the latest code; NextByte hands it out byte by byte from
	/// entryPosition up to entryLength.
	/// </summary>
	private byte[] currentEntry;

	private int entryLength;

	private int entryPosition;

	/// <summary>
	/// Set to -1 right after a table reset, meaning no string exists yet to extend.
	/// </summary>
	private int previousCode;

	private int codeLength = 9;

	private BitReader3 bitReader;

	private Stream baseStream;

	private long position;

	private bool closed;

	/// <summary>
	/// Any predictor other than 1 routes reads through an ImageDecoder that is given this stream as
	/// its byte source.
	/// </summary>
	public LzwDecodeStream(Stream stream, int predictor, int colors, int bitsPerComponent, int columns, int earlyChange)
	{
		baseStream = stream;
		if (predictor != 1)
		{
			predictorDecoder = new ImageDecoder(this, predictor, colors, bitsPerComponent, columns);
		}
		this.earlyChange = earlyChange;
		endOfData = false;
		readCount = 0;
		ResetTable();
		bitReader = new BitReader3(baseStream);
		bitReader.Seek(0L, SeekOrigin.Begin);
	}

	/// <summary>
	/// This rewinds the source and the bit reader, drops any bytes still held in the current entry
	/// and rebuilds the table.
	/// </summary>
	public void Reset()
	{
		baseStream.Seek(0L, SeekOrigin.Begin);
		bitReader = new BitReader3(baseStream);
		bitReader.Seek(0L, SeekOrigin.Begin);
		entryLength = 0;
		entryPosition = 0;
		endOfData = false;
		readCount = 0;
		ResetTable();
	}

	/// <summary>
	/// Used by Read; takes the predictor path when one was set up, otherwise raw decoded bytes.
	/// </summary>
	public int ReadNextByte()
	{
		if (predictorDecoder != null)
		{
			return predictorDecoder.ReadByte();
		}
		return NextByte();
	}

	/// <summary>
	/// Returns the next decoded byte as 0 to 255, or -1 once the data has ended. endOfData stays
	/// set until Reset, so later calls keep returning -1 without touching the source.
	/// </summary>
	public int NextByte()
	{
		if (!endOfData && entryPosition >= entryLength)
		{
			ReadNextEntry();
		}
		if (endOfData)
		{
			return -1;
		}
		byte[] array = currentEntry;
		int num = entryPosition;
		int num2 = num + 1;
		byte result = array[num];
		entryPosition = num2;
		return result;
	}

	/// <summary>
	/// Reads one code, sets currentEntry to its string and adds a table entry as LZW requires. On
	/// code 257, or when fewer than codeLength bits remain, currentEntry stays null and the data
	/// ends. Any exception here, such as one from an out-of-range code, is rethrown as
	/// PdfException.
	/// </summary>
	private void ReadNextEntry()
	{
		try
		{
			currentEntry = null;
			int bits = bitReader.ReadBits(out int code, 0, codeLength);
			if (bits == codeLength && code != 257)
			{
				if (code == 256)
				{
					// After a clear, repeated clear codes are skipped and the next code is emitted
					// alone; no entry is added for it, because previousCode is -1.
					ResetTable();
					do
					{
						bits = bitReader.ReadBits(out code, 0, codeLength);
					}
					while (code == 256);
					if (bits == codeLength && code != 257)
					{
						currentEntry = (byte[])table[code];
					}
				}
				else if (code < table.Count)
				{
					currentEntry = (byte[])table[code];
					// Known code: the new entry is the previous string plus the first byte of this
					// one. The first code of the stream has no previous string and adds nothing.
					if (previousCode >= 0)
					{
						AddEntry(Append((byte[])table[previousCode], currentEntry[0]));
					}
				}
				else
				{
					// Code not yet in the table: its string is the previous string plus that
					// string's own first byte. Example: a previous string of bytes AB yields ABA,
					// which is both emitted and added.
					currentEntry = (byte[])table[previousCode];
					currentEntry = Append(currentEntry, currentEntry[0]);
					AddEntry(currentEntry);
				}
				// Set for every data code, so the next code can extend this one.
				previousCode = code;
			}
			// Table entries are never empty, so position 0 below always points at a real byte.
			endOfData = currentEntry == null;
			if (currentEntry != null)
			{
				entryLength = currentEntry.Length;
				entryPosition = 0;
			}
		}
		catch (Exception)
		{
			throw new PdfException(StringDecoder2.GetString(1581219894));
		}
	}

	/// <summary>
	/// Restores the 258 base entries, so the next added string gets code 258, and drops the width
	/// back to 9 bits.
	/// </summary>
	private void ResetTable()
	{
		table.Clear();
		for (int i = 0; i < 256; i++)
		{
			table.Add(new byte[1] { (byte)i });
		}
		table.Add(StringDecoder2.GetString(1581220057));
		table.Add(StringDecoder2.GetString(1581220075));
		codeLength = 9;
		previousCode = -1;
	}

	/// <summary>
	/// Widens the code only at exact counts, checked right after each add. Example: with
	/// earlyChange 1 the width becomes 10 at 511 entries, 11 at 1023 and 12 at 2047; with 0 it
	/// changes at 512, 1024 and 2048. After that the width stays at 12.
	/// </summary>
	private void AddEntry(byte[] entry)
	{
		table.Add(entry);
		if (table.Count == 512 - earlyChange)
		{
			codeLength = 10;
		}
		else if (table.Count == 1024 - earlyChange)
		{
			codeLength = 11;
		}
		else if (table.Count == 2048 - earlyChange)
		{
			codeLength = 12;
		}
	}

	/// <summary>
	/// Builds a new array and leaves the source entry untouched, because that entry remains in the
	/// table as the prefix of other strings.
	/// </summary>
	private static byte[] Append(byte[] source, byte value)
	{
		int num = source.Length;
		byte[] array = new byte[num + 1];
		Buffer.BlockCopy(source, 0, array, 0, num);
		array[num] = value;
		return array;
	}

	public override void Flush()
	{
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		return 0L;
	}

	public override void SetLength(long value)
	{
	}

	/// <summary>
	/// Copies up to count bytes one at a time and returns how many were copied. Fewer than count
	/// means the data ended, and 0 comes back once it has ended or when closed is set.
	/// </summary>
	public override int Read(byte[] buffer, int offset, int count)
	{
		int num = 0;
		if (closed)
		{
			return num;
		}
		for (int i = 0; i < count; i++)
		{
			int num2 = ReadNextByte();
			if (num2 == -1)
			{
				break;
			}
			num++;
			buffer[offset + i] = (byte)num2;
		}
		return num;
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
	}

	public override bool CanRead => true;

	public override bool CanSeek => false;

	public override bool CanWrite => false;

	public override long Length => 0L;

	public override long Position
	{
		get
		{
			return 0L;
		}
		set
		{
			position = value;
		}
	}
}

/// <summary>
/// Resolver whose value is split into three token lists, each stored under one of its dependency
/// keys.
/// </summary>
internal sealed class ElementTemplate : DependencyResolver
{
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580726021);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.ElementTemplate;
	}

	public override bool IsInherited()
	{
		return false;
	}

	/// <summary>
	/// Builds a new list on each call, holding the same three keys that BuildParameterMap fills.
	/// </summary>
	public override List<string> GetDependencyKeys()
	{
		return new List<string>
		{
			StringDecoder2.GetString(1580692006),
			StringDecoder2.GetString(1580692459),
			StringDecoder2.GetString(1580691628)
		};
	}

	public override List<string> GetRootKeys()
	{
		return new List<string>();
	}

	/// <summary>
	/// Walks each token once and copies it into zero or more lists by its kind code. Kinds 12 and
	/// 51 go to all three lists, 27 and 50 only to the first, 13 to 23 and 66 only to the third,
	/// and any other kind is dropped. Kind 35 is matched by its lowercased label against the
	/// keyword registries of three other properties, so one keyword can land in several lists or
	/// none.
	/// </summary>
	protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement measurement)
	{
		// The casts assume the engine registers these properties with these parser types; any
		// other type throws InvalidCastException.
		Registry2<CssValue3> firstKeywords = ((NamedValueParser)engine.GetProperty(ValueKind2.TemplateFirst)).GetKeywords();
		Registry2<CssValue3> secondKeywords = ((NamedValueParser)engine.GetProperty(ValueKind2.TemplateSecond)).GetKeywords();
		Registry2<CssValue3> thirdKeywords = ((ResolverBase4)engine.GetProperty(ValueKind2.TemplateThird)).GetKeywords();
		List<IMeasurement> list = new List<IMeasurement>();
		List<IMeasurement> list2 = new List<IMeasurement>();
		List<IMeasurement> list3 = new List<IMeasurement>();
		foreach (IMeasurement item in TokenSplitter.Split(measurement))
		{
			short kind = item.GetInt16();
			switch (kind)
			{
			case 12:
			case 51:
				list.Add(item);
				list2.Add(item);
				list3.Add(item);
				break;
			case 27:
			case 50:
				list.Add(item);
				break;
			case 35:
			{
				string text = item.GetLabel().ToLowerInvariant();
				if (firstKeywords.Find(text) != null)
				{
					list.Add(item);
				}
				if (secondKeywords.Find(text) != null)
				{
					list2.Add(item);
				}
				if (thirdKeywords.Find(text) != null)
				{
					list3.Add(item);
				}
				break;
			}
			case 13:
			case 14:
			case 15:
			case 16:
			case 17:
			case 18:
			case 19:
			case 20:
			case 21:
			case 22:
			case 23:
			case 66:
				list3.Add(item);
				break;
			}
		}
		// The first list goes under the key listed last in GetDependencyKeys, and the third under
		// the key listed first.
		return new Dictionary<string, IList<IMeasurement>>
		{
			{
				StringDecoder2.GetString(1580691628),
				list
			},
			{
				StringDecoder2.GetString(1580692459),
				list2
			},
			{
				StringDecoder2.GetString(1580692006),
				list3
			}
		};
	}
}

/// <summary>
/// Keyword-only property that is not inherited and starts from the sRGB value.
/// </summary>
internal sealed class ColorSpaceMap : NamedValueParser
{
	private static Registry2<CssValue3> keywords;

	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580378398);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.ColorSpace;
	}

	public override bool IsInherited()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.SRgb;
	}

	public override Registry2<CssValue3> GetKeywords()
	{
		return keywords;
	}

	/// <summary>
	/// Fills the shared registry once, before first use; GetKeywords returns this same instance to
	/// every caller.
	/// </summary>
	static ColorSpaceMap()
	{
		keywords = new Registry2<CssValue3>();
		keywords.Add(StringDecoder2.GetString(1580456401), ValueCatalog.Palette.Auto);
		keywords.Add(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.SRgb);
		keywords.Add(StringDecoder2.GetString(1580456426), ValueCatalog.Palette.LinearRgb);
	}
}

/// <summary>
/// Rule loaded from an XML node that keeps the node's inner XML and, when resolved, writes it as
/// text into the report items its path selects.
/// </summary>
internal sealed class StyleRule3 : XmlElementNode2
{
	private string innerXml = string.Empty;

	/// <summary>
	/// The name passed in reaches only the base constructor; SetName then replaces it with a fixed
	/// value.
	/// </summary>
	public StyleRule3(string name)
		: base(name)
	{
		SetName(StringDecoder2.GetString(1579562769));
	}

	public string GetInnerXml()
	{
		return innerXml;
	}

	/// <summary>
	/// Null is ignored, so this setter never makes innerXml null.
	/// </summary>
	public void SetInnerXml(string value)
	{
		if (value != null)
		{
			innerXml = value;
		}
	}

	public override ElementBase8 CreateEmpty()
	{
		return new StyleRule3(StringDecoder2.GetString(1579562785));
	}

	/// <summary>
	/// Keeps the raw inner XML, then adds the node's attributes.
	/// </summary>
	public override void LoadXml(XmlNode node)
	{
		innerXml = node.InnerXml;
		AddAttributes(node);
	}

	/// <summary>
	/// Climbs parents while they are ConfigNode and returns the first with a non-empty name;
	/// returns null when the chain ends or reaches a parent of another type.
	/// </summary>
	private ConfigNode FindNamedAncestor(ConfigNode node)
	{
		ConfigNode parent = node.GetParent() as ConfigNode;
		if (parent != null)
		{
			if (!string.IsNullOrEmpty(parent.GetName4()))
			{
				return parent;
			}
			return FindNamedAncestor(parent);
		}
		return parent;
	}

	/// <summary>
	/// The path argument is not used; lookup starts from this rule's own path. With apply false the
	/// call marks items and clones their named ancestors; with apply true it writes innerXml into
	/// them. Page index 1 and 2 record which of these steps each report item has been through.
	/// </summary>
	public override ItemCollection24 Resolve(Container2 container, string path, bool apply)
	{
		ItemCollection24 items = base.Resolve(container, null, apply);
		string text = GetPath();
		// If the full path finds nothing and begins with the fixed prefix, its first 15 characters
		// are cut off before the retry loop.
		if ((items == null || items.GetCount() == 0) && text.StartsWith(StringDecoder2.GetString(1579562957)))
		{
			text = text.Substring(15);
		}
		// Drops the leading dot-separated segment and retries with the fixed prefix until
		// something matches. Example: a.b.c tries b.c, then c, then stops because no dot is left;
		// a trailing dot also stops it.
		while ((items == null || items.GetCount() == 0) && !string.IsNullOrEmpty(text))
		{
			int num = text.IndexOf('.');
			if (num == -1 || num >= text.Length - 1)
			{
				break;
			}
			text = text.Substring(num + 1);
			items = base.Resolve(container, StringDecoder2.GetString(1579562877) + text, apply);
		}
		if (items == null)
		{
			items = new ItemCollection24();
		}
		if (string.IsNullOrEmpty(innerXml))
		{
			return items;
		}
		try
		{
			// Marking pass; an item reached through a data reference is replaced by its owner's
			// parent.
			if (!apply)
			{
				Dictionary<ElementBase8, bool> dictionary = new Dictionary<ElementBase8, bool>();
				bool completed = true;
				for (int i = 0; i < items.GetItems().Count; i++)
				{
					ElementBase8 element = items.GetItems()[i];
					if (element is DataRefNode.DataRefChildNode)
					{
						DataRefNode owner = DataRefNode.FindOwner(element);
						if (owner != null)
						{
							element = owner.GetParent();
						}
					}
					ReportItem reportItem = element as ReportItem;
					if (reportItem != null)
					{
						// The first item not yet at index 1 is marked and the call returns without
						// cloning, so cloning only happens once a call finds every report item
						// already marked.
						if (reportItem.GetPageIndex() == 1)
						{
							ElementBase8 ancestor = (ElementBase8)FindNamedAncestor(reportItem);
							if (ancestor != null)
							{
								dictionary[ancestor] = true;
							}
							continue;
						}
						reportItem.SetPageIndex(1);
						completed = false;
						break;
					}
				}
				if (!completed)
				{
					return items;
				}
				{
					// The dictionary serves as a set, so an ancestor shared by many items is
					// cloned once.
					foreach (KeyValuePair<ElementBase8, bool> item in dictionary)
					{
						if (item.Key == null)
						{
							continue;
						}
						SettingsStore4 store = item.Key.GetChildren().FindById(StringDecoder2.GetString(1580922229)) as SettingsStore4;
						// Only a limit above 1, or the unbounded -1, leads to a clone. Example: a
						// limit of 3 becomes 2 on the original while a non-report clone is set to
						// 1; a limit of -1 stays -1.
						if (store == null || store.GetLimit() == 1 || (store.GetLimit() != -1 && store.GetLimit() <= 1))
						{
							continue;
						}
						if (store.GetLimit() > 1)
						{
							store.SetLimit(store.GetLimit() - 1);
						}
						ElementBase8 clone = XmlElementNode2.CloneInto(item.Key, item.Key.GetParent(), new ItemCollection24());
						if (!(clone is ReportItem))
						{
							SettingsStore4 cloneStore = clone.GetChildren().FindById(StringDecoder2.GetString(1580922229)) as SettingsStore4;
							cloneStore.SetLimit(1);
						}
					}
					return items;
				}
			}
			// Applying pass; items already at index 2 are skipped, so repeated calls do not write
			// twice.
			for (int j = 0; j < items.GetCount(); j++)
			{
				ElementBase8 element2 = items.GetItems()[j];
				bool fromOwner = false;
				if (element2 is DataRefNode.DataRefChildNode)
				{
					DataRefNode owner2 = DataRefNode.FindOwner(element2);
					if (owner2 != null)
					{
						element2 = owner2.GetParent();
						fromOwner = true;
					}
				}
				if (element2 is ReportItem reportItem2)
				{
					if (reportItem2.GetPageIndex() == 2)
					{
						continue;
					}
					ValueElement page = reportItem2.GetPage();
					// innerXml replaces the text only when the page is missing, inactive or empty,
					// or the item has no text.
					if (page == null || !page.IsActive() || page.GetChildren().GetCount() == 0 || string.IsNullOrEmpty(reportItem2.ResolveText()))
					{
						reportItem2.SetText(innerXml);
					}
					reportItem2.SetPageIndex(2);
					// An item reached through a data reference ends the pass once it has been
					// written.
					if (!fromOwner)
					{
						continue;
					}
					break;
				}
				// Label shapes are not marked; each queried child whose converter accepts innerXml
				// takes it as text, and children that reject it keep theirs.
				if (!(element2 is LabelShape))
				{
					continue;
				}
				foreach (ReportItem child in element2.Query(string.Format(StringDecoder2.GetString(1579562970), StringDecoder2.GetString(1581164947))).GetItems())
				{
					SelectionInfo selection = child.FindChild(SelectionInfo.GetCategoryName()) as SelectionInfo;
					if (selection == null)
					{
						continue;
					}
					IStringConverter converter = selection.GetFirstObject() as IStringConverter;
					if (converter != null && converter.TryParse(innerXml))
					{
						child.SetText(innerXml);
					}
				}
			}
		}
		catch (Exception exception)
		{
			// Any error ends processing quietly, and the items found so far are returned.
			CommonHelpers.IgnoreException(exception);
		}
		return items;
	}
}

/// <summary>
/// Serializes the animated rectangle when the state flag is set, and the base rectangle otherwise.
/// </summary>
internal sealed class AnimatedValueResolver2 : TypedHandler<MappingState>
{
	public override string Format(MappingState value, TextState2 state)
	{
		SvgRectangle rectangle;
		if (!state.GetFlag())
		{
			rectangle = value.BaseVal;
		}
		else
		{
			rectangle = value.AnimVal;
		}
		return SerializerRegistry.Serialize<SvgRectangle>(rectangle);
	}
}

internal abstract class ParameterTypeBase : RecordReaderBase2
{
	/// <summary>
	/// Returns a new list on each call giving seven field types in order: three floats, two bools,
	/// then two floats.
	/// </summary>
	protected override List<Type> GetFieldTypes()
	{
		return new List<Type>
		{
			typeof(float),
			typeof(float),
			typeof(float),
			typeof(bool),
			typeof(bool),
			typeof(float),
			typeof(float)
		};
	}
}
