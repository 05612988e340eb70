using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Cells;
using Org.BouncyCastle.Math;

internal sealed partial class EncryptedKeyInfo : WritableContent
{
	/// <summary>
	/// Holds 1 when a signature was supplied and 0 otherwise, as set by the public constructor and
	/// by Create; GetFlags returns this value.
	/// </summary>
	private readonly Asn1Integer version;
	private readonly FunctionWrapper source;
	private readonly BodyBlock body;
	private readonly Chain header;
	private readonly ByteBuffer4 signature;

	/// <summary>
	/// Builds an instance with no header and no signature, so the stored version becomes 0.
	/// </summary>
	public EncryptedKeyInfo(
		FunctionWrapper source,
		WritableContent content)
		:	this(source, content, (Chain)null, (byte[])null)
	{
	}

	public EncryptedKeyInfo(
		FunctionWrapper source,
		WritableContent content,
		Chain header)
		:	this(source, content, header, (byte[])null)
	{
	}

	/// <summary>
	/// Wraps content in a BigIntegerValue body and the signature bytes in a ByteBuffer4. Source
	/// must not be null, but header may be null. When signature is null the version is 0; otherwise
	/// it is 1.
	/// </summary>
	public EncryptedKeyInfo(
		FunctionWrapper source,
		WritableContent content,
		Chain header,
		byte[] signature)
	{
		this.version = Asn1Integer.Create(signature != null ? 1 : 0);
		this.source = source ?? throw new ArgumentNullException(StringTable.Get(-301965345));
		this.body = new BigIntegerValue(content);
		this.header = header;
		this.signature = ByteBuffer4.FromBytes(signature);
	}

	/// <summary>
	/// Used by Create with parts that are already built. Version, source and body must be non-null,
	/// while header and signature may be null.
	/// </summary>
	private EncryptedKeyInfo(
		Asn1Integer									version,
		FunctionWrapper								source,
		BodyBlock									body,
		Chain										header,
		ByteBuffer4									signature)
	{
		this.version = version ?? throw new ArgumentNullException(StringTable.Get(-301965356));
		this.source = source ?? throw new ArgumentNullException(StringTable.Get(-301965375));
		this.body = body ?? throw new ArgumentNullException(StringTable.Get(-301965506));
		this.header = header;
		this.signature = signature;
	}

	/// <summary>
	/// Derives the version from whether signature is null, with the same rule as the public
	/// constructor. Callers therefore never pass a version that disagrees with the signature.
	/// </summary>
	public static EncryptedKeyInfo Create(
		FunctionWrapper													source,
		BodyBlock														body,
		Chain															header,
		ByteBuffer4														signature)
	{
		return new EncryptedKeyInfo(Asn1Integer.Create(signature != null ? 1 : 0), source, body,
			header, signature);
	}

	/// <summary>
	/// A null input gives null and an existing instance is returned unchanged. Any other object is
	/// read through Asn1Collection.FromObject and built from that collection.
	/// </summary>
	public static EncryptedKeyInfo FromObject(
		object obj)
	{
		if (obj == null)
		{
			return null;
		}

		EncryptedKeyInfo key = obj as EncryptedKeyInfo;
		if (key != null)
		{
			return key;
		}

		return new EncryptedKeyInfo(Asn1Collection.FromObject(obj));
	}

	/// <summary>
	/// Reads the structure from obj through Asn1Collection.FromStream; explicitly is passed
	/// straight through.
	/// </summary>
	public static EncryptedKeyInfo FromReader(
		CellRangeExpression	obj,
		bool				explicitly)
	{
		return new EncryptedKeyInfo(Asn1Collection.FromStream(obj, explicitly));
	}

	/// <summary>
	/// Unlike FromObject, a null argument throws here rather than returning null. Null is returned
	/// only when ext is not an instance and cannot be read as an Asn1Collection.
	/// </summary>
	public static EncryptedKeyInfo FromEncodable(
		WritableContent											ext)
	{
		if (ext == null)
			throw new ArgumentNullException(StringTable.Get(-301965525));

		EncryptedKeyInfo key = ext as EncryptedKeyInfo;
		if (key != null)
		{
			return key;
		}

		Asn1Collection collection = Asn1Collection.FromItem(ext);
		if (collection != null)
		{
			return new EncryptedKeyInfo(collection);
		}

		return null;
	}

	/// <summary>
	/// Same as FromReader, but reads through Asn1Collection.FromStreamOptional.
	/// </summary>
	public static EncryptedKeyInfo FromReaderRaw(
		CellRangeExpression	obj,
		bool				explicitly)
	{
		return new EncryptedKeyInfo(Asn1Collection.FromStreamOptional(obj, explicitly));
	}

	public Asn1Integer GetFlags()
	{
		return version;
	}

	public Chain GetHeader()
	{
		return header;
	}

	/// <summary>
	/// True only when a signature was stored; the version is 1 in exactly this case when the
	/// instance came from the public constructor or Create.
	/// </summary>
	public bool HasSignature()
	{
		return signature != null;
	}

	public FunctionWrapper GetSource()
	{
		return source;
	}

	public BodyBlock GetBody()
	{ 
		return body;
	}

	/// <summary>
	/// Returns the same body object as GetBody; GetSignatureReference likewise returns the same
	/// object as GetSignature.
	/// </summary>
	public BodyBlock GetBodyReference()
	{
		return body;
	}

	public int GetBodyCount()
	{
		return body.GetCount();
	}

	/// <summary>
	/// Returns a BinaryObject built from the body's bytes.
	/// </summary>
	public BinaryObject GetBodyName()
	{
		return BinaryObject.FromBytes(body.GetBytes());
	}

	/// <summary>
	/// Returns null when no signature is stored; otherwise returns a BinaryObject built from the
	/// signature's bytes.
	/// </summary>
	public BinaryObject GetSignatureName()
	{
		if (signature != null)
		{
			return BinaryObject.FromBytes(signature.GetBytes());
		}

		return null;
	}

	public ByteBuffer4 GetSignature()
	{
		return signature;
	}

	public ByteBuffer4 GetSignatureReference()
	{
		return signature;
	}

	/// <summary>
	/// Builds a DER sequence holding version, source and body in that order, then header and
	/// signature added with tag numbers 0 and 1. DER sequence members are read by position, so
	/// changing the order of these Add calls changes the encoding.
	/// </summary>
	public override BinaryObject Open()
	{
		Asn1Vector v = new Asn1Vector(5);
		v.Add(new WritableContent[] { this.version, this.source, this.body });
		v.Add(false, 0, (WritableContent)this.header);
		v.Add(false, 1, (WritableContent)this.signature);
		return new DerSequence(v);
	}

	/// <summary>
	/// Accepts only the values 0 and 1. Any other value, or one that TryGetValue cannot read as an
	/// int, throws ArgumentException.
	/// </summary>
	private static int ValidateVersion(
		Asn1Integer v)
	{
		int ver;
		if (v.TryGetValue(out ver) && ver >= 0 && ver <= 1)
			return ver;

		throw new ArgumentException(StringTable.Get(-301965536), StringTable.Get(-301965441));
	}
}

/// <summary>
/// Represents a range with a single area whose every lookup gives the same record. It reports 1x1
/// counts yet claims unbounded rows and columns, and it has no blank cells and no intersections.
/// </summary>
internal sealed class EmptyRangeValue : CellRangeBase
{

	public EmptyRangeValue(EvalContext3 context, Worksheet sheet, CellRecord4 record)
		: base(context, sheet)
	{
		this.record = record;
	}

	/// <summary>
	/// Copy constructor used by Clone, Slice and the kind-changing overloads, so copies keep the
	/// same Index.
	/// </summary>
	private EmptyRangeValue(EmptyRangeValue cell, int index)
		: base(cell, index)
	{
	}

	public override Cursor2 Clone()
	{
		return new EmptyRangeValue(this, Index);
	}

	public override Cursor2 Slice(EvalContext3 context)
	{
		return new EmptyRangeValue(this, Index);
	}

	public override Cursor2 GetNormalized()
	{
		return this;
	}

	public override Cursor2 GetCompacted()
	{
		return this;
	}

	/// <summary>
	/// Always reports linked; the setter ignores assignments, so IsLinked cannot be turned off.
	/// </summary>
	public override bool IsLinked
	{
		get
		{
			return true;
		}
		set
		{
		}
	}

	public override int RowCount
	{
		get
		{
			return 1;
		}
	}

	public override int ColumnCount
	{
		get
		{
			return 1;
		}
	}

	public override int AreaCount
	{
		get
		{
			return 1;
		}
	}

	public override bool IsRowUnbounded
	{
		get
		{
			return true;
		}
	}

	public override bool IsColumnUnbounded
	{
		get
		{
			return true;
		}
	}

	public override bool IsAllCells
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// The row and column are ignored, because the single stored record stands for every cell.
	/// </summary>
	public override CellRecord4 GetCellValue(int row, int col)
	{
		return record;
	}

	/// <summary>
	/// Both position-based Slice overloads ignore their arguments and return DefaultValue.
	/// </summary>
	public override FormulaValue2 Slice(int row, int col)
	{
		return DefaultValue;
	}

	public override FormulaValue2 Slice(int row)
	{
		return DefaultValue;
	}

	/// <summary>
	/// Computed on first read and cached. An Empty record maps to NullTypeMarker.NullRef; any other
	/// kind goes through CreateDefaultValue. Later reads reuse the cached result.
	/// </summary>
	public override FormulaValue2 DefaultValue
	{
		get
		{
			if (cachedValue == null)
			{
				if (record.Kind == ValueKind5.Empty)
				{
					cachedValue = NullTypeMarker.NullRef;
				}
				else
				{
					cachedValue = CreateDefaultValue();
				}
			}
			return cachedValue;
		}
	}

	public override FormulaValue2 ValueOrDefault
	{
		get
		{
			return DefaultValue;
		}
	}

	/// <summary>
	/// Does nothing: the range keeps no cursor state that would need resetting.
	/// </summary>
	public override void Reset()
	{
	}

	public override bool Intersects(int row, int col)
	{
		return false;
	}

	public override bool Intersects(int row)
	{
		return false;
	}

	public override bool IsBlank()
	{
		return false;
	}

	public override int FirstRow
	{
		get
		{
			return 0;
		}
	}

	public override int FirstColumn
	{
		get
		{
			return 0;
		}
	}

	public override int FirstArea
	{
		get
		{
			return 0;
		}
	}

	public override Cursor2 SelectRow(int row)
	{
		return this;
	}

	/// <summary>
	/// Returns this when the requested kinds already match. Otherwise it returns a copy with the
	/// new kinds, so the original object's kinds never change.
	/// </summary>
	public override Cursor2 Slice(int row, int col, int area, ValueKind6 kind, ValueKind4 subKind)
	{
		if (HasKinds(kind, subKind))
		{
			return this;
		}
		EmptyRangeValue cell = new EmptyRangeValue(this, Index);
		cell.SetKinds(kind, subKind);
		return cell;
	}

	public override Cursor2 SelectColumn(int col)
	{
		return this;
	}

	public override Cursor2 Intersects(int row, int col, int area, ValueKind6 kind, ValueKind4 subKind)
	{
		if (HasKinds(kind, subKind))
		{
			return this;
		}
		EmptyRangeValue cell = new EmptyRangeValue(this, Index);
		cell.SetKinds(kind, subKind);
		return cell;
	}

	public override bool HasDefault
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// All End properties report -1, while the First properties report 0.
	/// </summary>
	public override int EndRow
	{
		get
		{
			return -1;
		}
	}

	public override int EndColumn
	{
		get
		{
			return -1;
		}
	}

	public override int EndArea
	{
		get
		{
			return -1;
		}
	}

	public override int EndIndex
	{
		get
		{
			return -1;
		}
	}

	/// <summary>
	/// True only when the evaluation result exists, is an array, and the stored record is of the
	/// Shared kind.
	/// </summary>
	public override bool IsExtended
	{
		get
		{
			return context.Result != null && context.Result.IsArray && record.Kind == ValueKind5.Shared;
		}
	}
}

/// <summary>
/// Record writer for font runs, identified by tag 4176.
/// </summary>
internal sealed class FontRunTable : TaggedBlock
{
	internal FontRunTable()
	{
		SetTag((short)4176);
	}

	/// <summary>
	/// Sorts the settings with FontStartComparer and walks them in order. It emits a default-font
	/// run for each gap, a run at each setting's start, and a default-font run at leftMostIndex as
	/// a terminator. For example, with leftMostIndex 10, default 0 and one setting at start 2,
	/// length 3, font 5, the runs are (0,0), (2,5), (5,0), (10,0).
	/// </summary>
	internal int BuildFontRuns(int leftMostIndex, int defaultFont, ArrayList fontsetList)
	{
		fontsetList.Sort(new FontStartComparer());
		ArrayList fontList = new ArrayList();
		fontsetList.Sort(new FontStartComparer());
		int lastIndex = 0;
		CellPoint runItem;
		foreach (FontSetting fs in fontsetList)
		{
			// A setting starting before the end of the previous one is skipped if it lies wholly
			// inside that range. Otherwise only a default-font run at lastIndex is added, and the
			// setting's own font is not used.
			if (fs.StartIndex < lastIndex)
			{
				if ((fs.StartIndex + fs.Length) <= lastIndex)
				{
					continue;
				}
				runItem = new CellPoint();
				runItem.Index = lastIndex;
				runItem.FontIndex = defaultFont;
				fontList.Add(runItem);
			}
			else
			{
				if (fs.StartIndex > lastIndex)
				{
					runItem = new CellPoint();
					runItem.Index = lastIndex;
					runItem.FontIndex = defaultFont;
					fontList.Add(runItem);
				}
				runItem = new CellPoint();
				runItem.Index = fs.StartIndex;
				// Uses the default font when the setting carries no font object.
				if (fs.GetFontIfExists() == null)
				{
					runItem.FontIndex = defaultFont;
				}
				else
				{
					runItem.FontIndex = fs.Font.GetIndex();
				}
				fontList.Add(runItem);
			}
			// lastIndex marks the end of the last processed setting and drives the gap and overlap
			// tests.
			lastIndex = fs.StartIndex + fs.Length;
		}
		// Fills any gap between the last setting and leftMostIndex with the default font before
		// the terminating run.
		if (lastIndex < leftMostIndex)
		{
			runItem = new CellPoint();
			runItem.Index = lastIndex;
			runItem.FontIndex = defaultFont;
			fontList.Add(runItem);
		}
		runItem = new CellPoint();
		runItem.Index = leftMostIndex;
		runItem.FontIndex = defaultFont;
		fontList.Add(runItem);
		{
			int msCount = fontList.Count;
			// With exactly two runs, a single run plus the terminator, no record data is written
			// and that run's font index is returned. For example, a setting at start 0, length 10,
			// font 5 with leftMostIndex 10 returns 5.
			if (msCount == 2)
			{ /* only one fontsetting, Index = 0*/
				return ((CellPoint)fontList[0]).FontIndex;
			}
			// Layout is a two-byte run count followed by four bytes per run, holding a two-byte
			// index and a two-byte font index. Four runs give 2 + 16 = 18 bytes. Returns -1 to
			// signal that the data was written.
			SetSize((short)(2 + 4 * msCount));
			this.Data = new byte[GetSize()];
			Array.Copy(BitConverter.GetBytes((short)msCount), 0, this.Data, 0, 2); /* run font count*/
			int pos = 2;
			foreach (CellPoint fri in fontList)
			{
				Array.Copy(BitConverter.GetBytes((short)fri.Index), 0, this.Data, pos, 2); /*index*/
				Array.Copy(BitConverter.GetBytes((short)fri.FontIndex), 0, this.Data, pos + 2, 2);
				pos += 4;
			}
			return -1;
		}
	}
}

/// <summary>
/// Three working arrays sized from the parameters. Weights and Hashes both have ShiftOffsetCount
/// entries, and Tags has BytecodeLength entries.
/// </summary>
internal sealed class ScratchBuffers
{
	internal readonly uint[] Weights;
	internal readonly byte[] Tags;
	internal readonly uint[] Hashes;

	internal ScratchBuffers(CipherParams bytecodeResource)
	{
		this.Weights = new uint[bytecodeResource.ShiftOffsetCount];
		this.Tags = new byte[bytecodeResource.BytecodeLength];
		this.Hashes = new uint[bytecodeResource.ShiftOffsetCount];
	}
}

internal sealed class ComponentState : Record
{
	private FormatRecord3 format;

	/// <summary>
	/// Parses a FormatRecord3 from the reader; Finish later publishes it.
	/// </summary>
	internal override void ReadHeader(RecordReader4 reader, ParseToken token, ParseContext context)
	{
		format = new FormatRecord3(context);
		format.ReadFrom(reader);
	}

	/// <summary>
	/// Stores the parsed format in builder.Items under this record's Version key. Nothing is stored
	/// if ReadHeader never ran.
	/// </summary>
	internal override void Finish(ParseContext context, SheetTableBuilder builder)
	{
		if (format != null)
		{
			builder.Items[Version] = format;
		}
	}
}

internal sealed class SheetCopyState
{
	internal PivotTableCollection2 Entries;
	internal PivotFilterSettings Options;
	[FieldFlag]
	internal AutoFilterState Sheet;
	[FieldFlag]
	internal PivotLinkCollection Workbook;
	internal string Title;
	internal string Prefix;
	internal string Suffix;
	/// <summary>
	/// Format starts with a value from the string table and is overwritten by CopyFrom.
	/// </summary>
	internal string Format = StringTable.Get(-301090567);

	/// <summary>
	/// Options is created here, so CopyFrom can copy into it without a null check.
	/// </summary>
	internal SheetCopyState(PivotLinkCollection source)
	{
		this.Workbook = source;
		this.Options = new PivotFilterSettings();
	}

	/// <summary>
	/// Copies the four strings, then rebuilds each entry as a new PivotTableReference. Entries is
	/// only allocated when the source has entries; otherwise the current Entries is left as it is.
	/// Sheet is recreated against the worksheet that TimelineConverters finds for this state, so
	/// the copy is bound to the destination rather than the source.
	/// </summary>
	internal void CopyFrom(SheetCopyState src, CopyOptions options)
	{
		Format = src.Format;
		Suffix = src.Suffix;
		Prefix = src.Prefix;
		Title = src.Title;
		int count = src.Entries == null ? 0 : src.Entries.Count;
		if (count > 0)
		{
			Entries = new PivotTableCollection2(GetWorksheets());
		}

		for (int idx = 0; idx < count; idx++)
		{
			PivotTableReference reference = new PivotTableReference();
			reference.CopyFrom(src.Entries[idx]);
			Entries.AddItem(reference);
		}

		if (src.Options != null)
		{
			Options.CopyFrom(src.Options, options);
		}

		if (src.Sheet != null)
		{
			Worksheet sheet = TimelineConverters.FindMatchingWorksheet(this);
			Sheet = new AutoFilterState(sheet);
			Sheet.CopyFrom(src.Sheet, options);
		}
	}

	internal WorksheetCollection GetWorksheets()
	{
		return Workbook.GetWorksheets();
	}

	/// <summary>
	/// Creates the collection on first use, so callers always get a non-null collection tied to
	/// this workbook's worksheets.
	/// </summary>
	internal PivotTableCollection2 GetEntries()
	{
		if (Entries == null)
		{
			Entries = new PivotTableCollection2(GetWorksheets());
		}

		return Entries;
	}

	public string GetPrefix()
	{
		return Prefix;
	}

	public string GetSuffix()
	{
		return Suffix;
	}
}

internal sealed class DerivedKeyValue : EcdhKeyAgreement
{
	private readonly string password;
	private readonly StreamBase encryptionInfo;

	/// <summary>
	/// Both the password and the encryption info are required; null throws ArgumentNullException.
	/// </summary>
	public DerivedKeyValue(string password, StreamBase encryptionInfo)
	{
		this.password = password ?? throw new ArgumentNullException(StringTable.Get(-301817358));
		this.encryptionInfo = encryptionInfo ?? throw new ArgumentNullException(StringTable.Get(-301817361));
	}

	/// <summary>
	/// Runs the base agreement first, then feeds its result, together with the password, encryption
	/// info and Version(), into SecretValueDeriver.DeriveKey to get the final value.
	/// </summary>
	public override BigInteger Derive(CipherParameters parameters)
	{
		BigInteger tweak = base.Derive(parameters);
		return SecretValueDeriver.DeriveKey(this.password, this.encryptionInfo, Version(), tweak);
	}
}

/// <summary>
/// Stores a run of count identical values as one value plus a length. Each edit either keeps that
/// form or converts it to a typed array, preferring int, then double, then bool, and finally a
/// general TermList.
/// </summary>
internal sealed class RepeatedValueSequence : IGridBuffer
{
	private readonly int count;
	private readonly FormulaValue2 value;

	internal RepeatedValueSequence(FormulaValue2 obj, int integerValue)
	{
		this.count = integerValue;
		this.value = obj;
	}

	public ValueKind Table
	{
		get
		{
			return ValueKind.Repeated;
		}
	}

	public int Rank
	{
		get
		{
			return count;
		}
	}

	/// <summary>
	/// Writes the count, then the value twice separated by a comma, between two string-table
	/// pieces.
	/// </summary>
	public void Dump(StringBuilder sb)
	{
		sb.Append(NumberFormatter.FormatInteger(count));
		sb.Append(StringTable.Get(-301450208));
		sb.Append(value);
		sb.Append(',');
		sb.Append(value);
		sb.Append(StringTable.Get(-301461193));
	}

	/// <summary>
	/// Succeeds only when the new value equals the stored one, since a uniform run cannot hold a
	/// different value at one index. Otherwise it returns false and leaves the run unchanged.
	/// </summary>
	public bool TrySet(int index, FormulaValue2 newValue)
	{
		return value.IsSameAs(newValue);
	}

	/// <summary>
	/// Merges this run, lastRowIndex - firstRowIndex long, with
	/// newVals[firstNewRowIndex..lastNewRowIndex). When append is true the new values go after the
	/// run; otherwise they go before it. For example, a run of three 7s with new values [7, 4]
	/// appended gives an int array [7,7,7,7,4].
	/// </summary>
	public IGridBuffer Fill(int firstRowIndex, int lastRowIndex, FormulaValue2[] newVals, int firstNewRowIndex, int lastNewRowIndex, bool append)
	{
		lastRowIndex -= firstRowIndex;
		int i2;
		int[] arr;
		double[] darr;
		FlagSet2 flags;
		FormulaValue2[] newValsCopy;
		int i, j, k, mm, p, q;
		bool allSInt;
		object[] o;
		for (i2 = firstNewRowIndex; i2 < lastNewRowIndex; i2++)
		{
			// Values before the first differing one equal the stored value, so only the rest needs
			// a type check to choose the typed array.
			if (!value.IsSameAs(newVals[i2]))
			{
				bool allData;
				if (value.IsNumeric())
				{
					/* check other values */
					if (!newVals[i2].IsNumeric())
					{
						// A non-numeric value among numeric ones ends the scan and falls through
						// to the general TermList.
						break; /* don't use Simple arr*/
					}

					// The int form is only chosen if the stored value can be used as an int.
					allSInt = ((NumberValue)value).CanUseAsInt();
					allData = true;
					i2++;
					for (; i2 < lastNewRowIndex; i2++)
					{
						if (!newVals[i2].IsNumeric())
						{
							allData = false;
							break;
						}

						if (allSInt && !((NumberValue)newVals[i2]).CanUseAsInt())
						{
							allSInt = false;
						}
					}

					if (!allData)
					{
						break;
					}

					if (allSInt)
					{
						// Length is the run length plus the number of new values.
						arr = new int[lastRowIndex + lastNewRowIndex - firstNewRowIndex];
						if (append)
						{
							ArrayUtil.FillInts(arr, 0, lastRowIndex, ((NumberValue)value).IntValue());
							for (i = firstNewRowIndex; i < lastNewRowIndex; i++)
							{
								arr[lastRowIndex + i - firstNewRowIndex] = ((NumberValue)newVals[i]).IntValue();
							}
						}
						else
						{
							for (j = firstNewRowIndex; j < lastNewRowIndex; j++)
							{
								arr[j - firstNewRowIndex] = ((NumberValue)newVals[j]).IntValue();
							}

							ArrayUtil.FillInts(arr, lastNewRowIndex - firstNewRowIndex, arr.Length, ((NumberValue)value).IntValue());
						}

						return new IntArray(arr);
					}

					darr = new double[lastRowIndex + lastNewRowIndex - firstNewRowIndex];
					if (append)
					{
						ArrayUtil.FillDoubles(darr, 0, lastRowIndex, ((NumberValue)value).DoubleValue());
						for (k = firstNewRowIndex; k < lastNewRowIndex; k++)
						{
							darr[lastRowIndex + k - firstNewRowIndex] = ((NumberValue)newVals[k]).DoubleValue();
						}
					}
					else
					{
						for (mm = firstNewRowIndex; mm < lastNewRowIndex; mm++)
						{
							darr[mm - firstNewRowIndex] = ((NumberValue)newVals[mm]).DoubleValue();
						}

						ArrayUtil.FillDoubles(darr, lastNewRowIndex - firstNewRowIndex, darr.Length, ((NumberValue)value).DoubleValue());
					}

					return new NumericArray(darr);
				}

				// The bool form needs the stored value and every remaining value to be scalar.
				// Those values are then cast to BoolValue.
				if (!value.IsScalar() || !newVals[i2].IsScalar())
				{
					break;
				}

				/* check other values */
				bool allBool = true;
				i2++;
				for (; i2 < lastNewRowIndex; i2++)
				{
					if (!newVals[i2].IsScalar())
					{
						allBool = false;
						break;
					}
				}

				if (!allBool)
				{
					break; /* don't use Simple arr*/
				}

				flags = FlagSet2.Create(lastRowIndex + lastNewRowIndex - firstNewRowIndex);
				if (append)
				{
					flags.SetRange(0, lastRowIndex, ((BoolValue)value).IsTrue());
					for (p = firstNewRowIndex; p < lastNewRowIndex; p++)
					{
						flags[lastRowIndex + p - firstNewRowIndex] = ((BoolValue)newVals[p]).IsTrue();
					}
				}
				else
				{
					for (q = firstNewRowIndex; q < lastNewRowIndex; q++)
					{
						flags[q - firstNewRowIndex] = ((BoolValue)newVals[q]).IsTrue();
					}

					flags.SetRange(lastNewRowIndex - firstNewRowIndex, flags.Length(), ((BoolValue)value).IsTrue());
				}

				return new BoolArray(flags);
			}
		}
		// Reached when no typed array applies, or when no new value differs. Builds a general list
		// with the run's value on one side of the copied new values.
		lastNewRowIndex -= firstNewRowIndex;
		newValsCopy = new FormulaValue2[lastRowIndex + lastNewRowIndex];
		if (append)
		{
			o = newValsCopy;
			ArrayUtil.FillObjects(o, 0, lastRowIndex, value);
			Array.Copy(newVals, firstNewRowIndex, newValsCopy, lastRowIndex, lastNewRowIndex);
		}
		else
		{
			Array.Copy(newVals, firstNewRowIndex, newValsCopy, 0, lastNewRowIndex);
			o = newValsCopy;
			ArrayUtil.FillObjects(o, lastNewRowIndex, newValsCopy.Length, value);
		}

		return new TermList(newValsCopy);
	}

	/// <summary>
	/// Merges this run with count - index values of arr starting at index. arr.IndexOf returns the
	/// first position whose value differs from the given one, as this class's own IndexOf shows.
	/// When no such position falls before count, everything equals this value and one longer run is
	/// returned.
	/// </summary>
	public IGridBuffer Blit(int firstRowIndex, int lastRowIndex, IGridBuffer arr, int index, int count, bool append)
	{
		FormulaValue2 val;
		int[] ints;
		double[] darr;
		FlagSet2 flags;
		FormulaValue2[] os;
		object[] o;
		int found = arr.IndexOf(index, value);
		if (found < 0 || found >= count)
		{
			return new RepeatedValueSequence(value, lastRowIndex - firstRowIndex + count - index);
		}

		// When arr is also a run with a different value, the result is two uniform blocks. This
		// run comes first when append is true; otherwise arr's value comes first.
		if (arr.Table == ValueKind.Repeated)
		{
			val = ((RepeatedValueSequence)arr).value;
			lastRowIndex -= firstRowIndex;
			count -= index;
			if (value.IsNumeric())
			{
				if (val.IsNumeric())
				{ /* all are numbers */
					if (((NumberValue)value).CanUseAsInt() && ((NumberValue)val).CanUseAsInt())
					{ /* all can be used in the simple arr*/
						ints = new int[lastRowIndex + count];
						if (append)
						{
							ArrayUtil.FillInts(ints, 0, lastRowIndex, ((NumberValue)value).IntValue());
							ArrayUtil.FillInts(ints, lastRowIndex, ints.Length, ((NumberValue)val).IntValue());
						}
						else
						{
							ArrayUtil.FillInts(ints, 0, count, ((NumberValue)val).IntValue());
							ArrayUtil.FillInts(ints, count, ints.Length, ((NumberValue)value).IntValue());
						}

						return new IntArray(ints);
					}

					darr = new double[lastRowIndex + count];
					if (append)
					{
						ArrayUtil.FillDoubles(darr, 0, lastRowIndex, ((NumberValue)value).DoubleValue());
						ArrayUtil.FillDoubles(darr, lastRowIndex, darr.Length, ((NumberValue)val).DoubleValue());
					}
					else
					{
						ArrayUtil.FillDoubles(darr, 0, count, ((NumberValue)val).DoubleValue());
						ArrayUtil.FillDoubles(darr, count, darr.Length, ((NumberValue)value).DoubleValue());
					}

					return new NumericArray(darr);
				}
			}
			else if (value.IsScalar() && val.IsScalar())
			{
				flags = FlagSet2.Create(lastRowIndex + count);
				if (append)
				{
					flags.SetRange(0, lastRowIndex, ((BoolValue)value).IsTrue());
					flags.SetRange(lastRowIndex, flags.Length(), ((BoolValue)val).IsTrue());
				}
				else
				{
					flags.SetRange(0, count, ((BoolValue)val).IsTrue());
					flags.SetRange(count, flags.Length(), ((BoolValue)value).IsTrue());
				}

				return new BoolArray(flags);
			}

			os = new FormulaValue2[lastRowIndex + count];
			if (append)
			{
				o = os;
				ArrayUtil.FillObjects(o, 0, lastRowIndex, value);
				o = os;
				ArrayUtil.FillObjects(o, lastRowIndex, os.Length, val);
			}
			else
			{
				o = os;
				ArrayUtil.FillObjects(o, 0, count, val);
				o = os;
				ArrayUtil.FillObjects(o, count, os.Length, value);
			}

			return new TermList(os);
		}

		// Otherwise arr inserts this run's value this.count times. append is inverted because the
		// roles of existing and new data are swapped.
		return arr.SetRange(index, count, value, this.count, !append);
	}

	/// <summary>
	/// Combines the run, lastRowIndex - firstRowIndex long, with count copies of newValue. An equal
	/// value just lengthens the run. For example, a run of four 1s with two 2s appended gives the
	/// ints [1,1,1,1,2,2].
	/// </summary>
	public IGridBuffer SetRange(int firstRowIndex, int lastRowIndex, FormulaValue2 newValue, int count, bool append)
	{
		if (value.IsSameAs(newValue))
		{
			return new RepeatedValueSequence(value, this.count + count);
		}

		lastRowIndex -= firstRowIndex;
		int[] ints;
		double[] darr;
		FlagSet2 flags;
		if (value.IsNumeric())
		{
			if (newValue.IsNumeric())
			{
				if (((NumberValue)value).CanUseAsInt() && ((NumberValue)newValue).CanUseAsInt())
				{
					ints = new int[lastRowIndex + count];
					if (append)
					{
						ArrayUtil.FillInts(ints, 0, lastRowIndex, ((NumberValue)value).IntValue());
						// A single copy is written directly instead of through the fill helper.
						if (count > 1)
						{
							ArrayUtil.FillInts(ints, lastRowIndex, ints.Length, ((NumberValue)newValue).IntValue());
						}
						else
						{
							ints[lastRowIndex] = ((NumberValue)newValue).IntValue();
						}
					}
					else
					{
						if (count > 1)
						{
							ArrayUtil.FillInts(ints, 0, count, ((NumberValue)newValue).IntValue());
						}
						else
						{
							ints[0] = ((NumberValue)newValue).IntValue();
						}

						ArrayUtil.FillInts(ints, count, ints.Length, ((NumberValue)value).IntValue());
					}

					return new IntArray(ints);
				}

				darr = new double[lastRowIndex + count];
				if (append)
				{
					ArrayUtil.FillDoubles(darr, 0, lastRowIndex, ((NumberValue)value).DoubleValue());
					if (count > 1)
					{
						ArrayUtil.FillDoubles(darr, lastRowIndex, darr.Length, ((NumberValue)newValue).DoubleValue());
					}
					else
					{
						darr[lastRowIndex] = ((NumberValue)newValue).DoubleValue();
					}
				}
				else
				{
					if (count > 1)
					{
						ArrayUtil.FillDoubles(darr, 0, count, ((NumberValue)newValue).DoubleValue());
					}
					else
					{
						darr[0] = ((NumberValue)newValue).DoubleValue();
					}

					ArrayUtil.FillDoubles(darr, count, darr.Length, ((NumberValue)value).DoubleValue());
				}

				return new NumericArray(darr);
			}
		}
		else if (value.IsScalar() && newValue.IsScalar())
		{
			flags = FlagSet2.Create(lastRowIndex + count);
			if (append)
			{
				flags.SetRange(0, lastRowIndex, ((BoolValue)value).IsTrue());
				if (count > 1)
				{
					flags.SetRange(lastRowIndex, flags.Length(), ((BoolValue)newValue).IsTrue());
				}
				else
				{
					flags[lastRowIndex] = ((BoolValue)newValue).IsTrue();
				}
			}
			else
			{
				if (count > 1)
				{
					flags.SetRange(0, count, ((BoolValue)newValue).IsTrue());
				}
				else
				{
					flags[0] = ((BoolValue)newValue).IsTrue();
				}

				flags.SetRange(count, flags.Length(), ((BoolValue)value).IsTrue());
			}

			return new BoolArray(flags);
		}

		FormulaValue2[] vals = new FormulaValue2[lastRowIndex + count];
		object[] o;
		if (append)
		{
			o = vals;
			ArrayUtil.FillObjects(o, 0, lastRowIndex, value);
			if (count > 1)
			{
				o = vals;
				ArrayUtil.FillObjects(o, lastRowIndex, vals.Length, newValue);
			}
			else
			{
				vals[lastRowIndex] = newValue;
			}
		}
		else
		{
			if (count > 1)
			{
				o = vals;
				ArrayUtil.FillObjects(o, 0, count, newValue);
			}
			else
			{
				vals[0] = newValue;
			}

			o = vals;
			ArrayUtil.FillObjects(o, count, vals.Length, value);
		}

		return new TermList(vals);
	}

	/// <summary>
	/// Asking for the whole run returns the same object instead of a new one.
	/// </summary>
	public IGridBuffer Slice(int firstRowIndex, int lastRowIndex)
	{
		if (firstRowIndex == 0 && lastRowIndex == count)
		{
			return this;
		}

		return new RepeatedValueSequence(value, lastRowIndex);
	}

	/// <summary>
	/// Every position holds the same value. The first position differing from val is therefore
	/// fromIndex when val differs, and none (-1) when it matches. LastIndexOf follows the same
	/// rule.
	/// </summary>
	public int IndexOf(int fromIndex, FormulaValue2 val)
	{
		if (!val.IsSameAs(value))
		{
			return fromIndex;
		}

		return -1;
	}

	public int LastIndexOf(int fromIndex, FormulaValue2 val)
	{
		if (!val.IsSameAs(value))
		{
			return fromIndex;
		}

		return -1;
	}

	/// <summary>
	/// The index is ignored by ItemAt, Project, Evaluate and Describe, since every position holds
	/// the same value.
	/// </summary>
	public FormulaValue2 ItemAt(int index)
	{
		return value;
	}

	public Token2 Project(int index, EvalContext2 context)
	{
		return value.Coerce(context);
	}

	public object Evaluate(int index, EvalContext3 context)
	{
		return value.GetValueFor(context);
	}

	public void Describe(int index, StringBuilder buf, FormatOptions options)
	{
		value.AppendTo(buf, options);
	}

	/// <summary>
	/// Writes count references to the stored value into buf starting at index2.
	/// </summary>
	public void CopyTo(int index, FormulaValue2[] buf, int index2, int count)
	{
		object[] o = buf;
		ArrayUtil.FillObjects(o, index2, index2 + count, value);
	}

	/// <summary>
	/// Resolves the value to a number for the given style. If that succeeds, count slots of data
	/// are filled. If it fails, the background error is returned when there is one, and
	/// NumberValue.Zero is returned when the flags are locked. Otherwise the result is a
	/// NumberValue holding count.
	/// </summary>
	public FormulaValue2 Transform(int index, double[] data, int index2, int count, EvalContext3 context, GraphicStyleFlags flags)
	{
		NumberValue number = value.ResolveFlags(context, flags.GetStyle());
		if (number != null)
		{
			// Fills count values starting at index2.
			ArrayUtil.FillDoubles(data, index2, index2 + count, number.DoubleValue());
		}
		else
		{
			ErrorValue error = flags.GetBackground();
			if (error != null)
			{
				return error;
			}

			if (flags.IsLocked())
			{
				return NumberValue.Zero;
			}
		}

		return new NumberValue(count);
	}
}

internal class CellText
{
	internal string Text;
	internal int Position;
	/// <summary>
	/// Copied by Clone and CopyFrom, but not set by either constructor.
	/// </summary>
	internal int Extra;

	internal CellText()
	{
	}

	internal CellText(string str, int int1)
	{
		this.Text = str;
		this.Position = int1;
	}

	internal virtual bool IsPlain()
	{
		return true;
	}

	internal virtual bool IsFormula()
	{
		return false;
	}

	internal virtual bool IsError()
	{
		return false;
	}

	/// <summary>
	/// Builds a new instance with the same text and position, and carries Extra over through the
	/// initializer.
	/// </summary>
	internal virtual CellText Clone()
	{
		return new CellText(Text, Position)
		{
			Extra = Extra
		};
	}

	internal virtual void CopyFrom(CellText value)
	{
		Text = value.Text;
		Position = value.Position;
		Extra = value.Extra;
	}

	/// <summary>
	/// The replacement string returns the replaced string object (return null if there is no replacement)
	/// </summary>
	/// <param name="searchValue">The substring to be replaced</param>
	/// <param name="replaceValue">Replace string</param>
	/// <param name="opts">Whether it is case-sensitive, etc.</param>
	/// <param name="regKey">Regular</param>
	/// <param name="cell">Cell</param>
	/// <returns>Return copy value</returns>
	internal virtual CellText Replace(string searchValue, string replaceValue, ReplaceOptions opts, Regex regKey, Cell cell)
	{
		// Null means nothing was replaced; the method returns null in that case instead of a copy.
		string value = null;
		if (opts.RegexKey)
		{
			Regex reg = regKey ?? new Regex(searchValue, opts.CaseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
			value = reg.Replace(Text, replaceValue);
			// If the regex produced identical text, the result counts as no replacement.
			if (value == Text)
			{
				value = null;
			}
		}
		else if (opts.MatchEntireCellContents)
		{
			// Whole-cell mode replaces the entire text only on equality; the comparison ignores
			// case unless CaseSensitive is set.
			if (StringHelper.EqualsIgnoreCase(Text, searchValue, !opts.CaseSensitive))
			{
				value = replaceValue;
			}
		}
		else if (opts.CaseSensitive)
		{
			value = Text.Replace(searchValue, replaceValue);
			if (value == Text)
			{
				value = null;
			}
		}
		else
		{
			// Searches an upper-cased copy of the text for searchValue as given, while copying the
			// unmatched gaps from the original so their case is kept. For example, text "abcab"
			// with searchValue "AB" and replaceValue "x" gives "xcx".
			string tmp = Text;
			string ostr = tmp.ToUpper();
			int index = ostr.IndexOf(searchValue);
			if (index > -1)
			{
				StringBuilder sb = new StringBuilder(tmp.Length + (replaceValue.Length <= tmp.Length
																	  ? replaceValue.Length - tmp.Length
																	  : (replaceValue.Length - tmp.Length)*4));
				int pos = 0;
				do
				{
					if (index > pos)
					{
						sb.Append(tmp, pos, index - pos);
					}

					sb.Append(replaceValue);
					pos = index + searchValue.Length;
					// Stops once a match reaches the end of the text; the final Append then adds
					// nothing.
					if (pos >= tmp.Length)
					{
						break;
					}
				} while ((index = ostr.IndexOf(searchValue, pos)) >= 0);

				sb.Append(tmp, pos, tmp.Length - pos);
				value = sb.ToString();
			}
		}

		// A replaced result always starts at position 0 and does not carry Extra over.
		return value != null ? new CellText(value, 0) : null;
	}

	/// <summary>
	/// Insert string at shift index
	/// </summary>
	/// <param name="index">onset location</param>
	/// <param name="newStr">New string</param>
	/// <param name="cell">Cell</param>
	/// <returns>New text object</returns>
	internal virtual CellText InsertAt(int index, string newStr, Cell cell)
	{
		// The new text starts at position 0. String.Insert throws if index is outside the text.
		return new CellText(Text.Insert(index, newStr), 0);
	}
}

internal sealed class BinaryPayload2 : ConfiguredBase
{
	internal readonly byte[] Payload;

	/// <summary>
	/// Payload is set from ArrayCopier.Clone of the argument. Each getter returns a further Clone
	/// result instead of the field itself.
	/// </summary>
	public BinaryPayload2(KeyParameters3 parameters, byte[] value)
		: base(false, parameters)
	{
		this.Payload = ArrayCopier.Clone(value);
	}

	public byte[] GetPayload()
	{
		return ArrayCopier.Clone(this.Payload);
	}

	public byte[] GetPayloadCopy()
	{
		return GetPayload();
	}
}

internal sealed class CellSpan : CodeConverter
{
	internal int RowStart;
	internal int RowEnd;

	/// <summary>
	/// Stores the shape and index in inherited fields; the row bounds start at 0.
	/// </summary>
	internal CellSpan(ShapeType shape, int idx)
	{
		this.index = idx;
		this.shape = shape;
	}

	internal override RangeKind BuildNode
	{
		get
		{
			return RangeKind.Span;
		}
	}

	/// <summary>
	/// Copies only the row bounds; this span's shape and index stay as they were.
	/// </summary>
	internal void CopyFrom(CellSpan element, CopyOptions options)
	{
		this.RowStart = element.RowStart;
		RowEnd = element.RowEnd;
	}
}
