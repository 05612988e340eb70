/*
 * Builds RecordBase operands in two ways: from a byte buffer whose byte at the offset is a tag,
 * and from a text token tried against an ordered chain of recognisers. Most tag readers have a
 * text Is/Parse pair that yields the same record type, so both paths end in one set of records.
 * The constructor's version chooses between two byte layouts, 5 or less and above 5. It is also
 * passed to the record factory, binder and dispatcher built there. Reset binds the helpers to a
 * context and SetModuleScope supplies the string table that dotted-member parsing reads, so both
 * belong before text parsing.
 */
using System;
using System.Collections;

internal sealed class OperandDecoder
{
	/// <summary>
	/// Built with the version; it resolves type names, cell buffers and typed records for dotted
	/// members, and reads tag 114 operands whole.
	/// </summary>
	private RecordFactory recordFactory;

	/// <summary>
	/// Second factory, built without the version. ReadDispatchOperand uses it instead of
	/// recordFactory when the byte at offset + 15 is 1, and signature parsing takes its record
	/// table and current shape from it.
	/// </summary>
	private RecordReaderFactory readerFactory;

	/// <summary>
	/// Holds the named entries that ParseOperand tests before anything else; the counted references
	/// (tags 116 and 117) accept an id only when this binder contains it.
	/// </summary>
	private CellFormulaBinder cellBinder;

	/// <summary>
	/// Reads the frame tags and builds records for special names that ParseSpecialName does not
	/// match itself; CreateDispatcher makes it.
	/// </summary>
	private PacketDispatcher dispatcher;

	/// <summary>
	/// Null until SetModuleScope runs; IsDottedMember and ParseMemberParts call into it for section
	/// names, so text with a recognised prefix needs it set first.
	/// </summary>
	private DiagramStringTable stringTable;

	/// <summary>
	/// Layout switch: 5 or less means 16-bit ids and the earlier type-code positions, anything
	/// larger means 32-bit ids.
	/// </summary>
	private int version;

	private Hashtable supportedTags = new Hashtable();

	/// <summary>
	/// The record factory, cell binder and dispatcher all receive the version; the reader factory
	/// is built without it.
	/// </summary>
	public OperandDecoder(int version)
	{
		this.version = version;
		recordFactory = new RecordFactory(version);
		readerFactory = new RecordReaderFactory();
		cellBinder = new CellFormulaBinder(version);
		dispatcher = CreateDispatcher(version);

		supportedTags.Add(98, string.Empty);
		supportedTags.Add(32, string.Empty);
		supportedTags.Add(96, string.Empty);
		supportedTags.Add(105, string.Empty);
		supportedTags.Add(229, string.Empty);
		supportedTags.Add(41, string.Empty);
		supportedTags.Add(54, string.Empty);
		supportedTags.Add(52, string.Empty);
		supportedTags.Add(69, string.Empty);
		supportedTags.Add(53, string.Empty);
		supportedTags.Add(50, string.Empty);
		supportedTags.Add(67, string.Empty);
		supportedTags.Add(70, string.Empty);
		supportedTags.Add(65, string.Empty);
		supportedTags.Add(73, string.Empty);
		supportedTags.Add(66, string.Empty);
		supportedTags.Add(37, string.Empty);
		supportedTags.Add(72, string.Empty);
		supportedTags.Add(71, string.Empty);
		supportedTags.Add(68, string.Empty);
		supportedTags.Add(74, string.Empty);
		supportedTags.Add(76, string.Empty);
		supportedTags.Add(51, string.Empty);
		supportedTags.Add(49, string.Empty);
		supportedTags.Add(75, string.Empty);
		supportedTags.Add(81, string.Empty);
		supportedTags.Add(82, string.Empty);
		supportedTags.Add(80, string.Empty);
		supportedTags.Add(83, string.Empty);
		supportedTags.Add(44, string.Empty);
		supportedTags.Add(45, string.Empty);
		supportedTags.Add(46, string.Empty);
		supportedTags.Add(47, string.Empty);
		supportedTags.Add(43, string.Empty);
		supportedTags.Add(33, string.Empty);
		supportedTags.Add(64, string.Empty);
		supportedTags.Add(3, string.Empty);
		supportedTags.Add(4, string.Empty);
		supportedTags.Add(5, string.Empty);
		supportedTags.Add(6, string.Empty);
		supportedTags.Add(7, string.Empty);
		supportedTags.Add(8, string.Empty);
		supportedTags.Add(228, string.Empty);
		supportedTags.Add(19, string.Empty);
		supportedTags.Add(9, string.Empty);
		supportedTags.Add(10, string.Empty);
		supportedTags.Add(13, string.Empty);
		supportedTags.Add(12, string.Empty);
		supportedTags.Add(14, string.Empty);
		supportedTags.Add(11, string.Empty);
		supportedTags.Add(97, string.Empty);
		supportedTags.Add(129, string.Empty);
		supportedTags.Add(123, string.Empty);
		supportedTags.Add(128, string.Empty);
		supportedTags.Add(122, string.Empty);
		supportedTags.Add(162, string.Empty);
		supportedTags.Add(163, string.Empty);
		supportedTags.Add(144, string.Empty);
		supportedTags.Add(149, string.Empty);
		supportedTags.Add(148, string.Empty);
		supportedTags.Add(160, string.Empty);
		supportedTags.Add(145, string.Empty);
		supportedTags.Add(161, string.Empty);
		supportedTags.Add(146, string.Empty);
		supportedTags.Add(117, string.Empty);
		supportedTags.Add(116, string.Empty);
		supportedTags.Add(114, string.Empty);
		supportedTags.Add(112, string.Empty);
		supportedTags.Add(118, string.Empty);
	}


	/// <summary>
	/// Reads the tag at data[offset] and passes the whole buffer with the unchanged offset, so
	/// every reader finds its fields relative to the tag byte (offset + 1 is the first byte after
	/// it). Tags with no case give null.
	/// </summary>
	public RecordBase ReadOperand(byte[] data, int offset)
	{
		int tag = data[offset];
		return DecodeByTag(tag, data, offset);
	}


	/// <summary>
	/// Rebinds to a new context: the binder first, then both factories. ParseOperand and the
	/// counted readers consult cellBinder, so this comes before decoding for a context.
	/// </summary>
	public void Reset(ConversionContext context)
	{
		cellBinder.SetDocument(context);
		recordFactory.WriteRecord(context);
		readerFactory.WriteRecord(context);
	}


	/// <summary>
	/// Keeps the table both here and in recordFactory; dotted-member checks look section names up
	/// in this copy.
	/// </summary>
	public void SetModuleScope(DiagramStringTable table)
	{
		stringTable = table;
		recordFactory.SetStringTable(table);
	}


	/// <summary>
	/// Returns the record from the first recogniser that matches, or null when none does. A name
	/// known to the binder wins over every other form, so even a name spelled like a number becomes
	/// an indexed record. Pure digits become a 16-bit token before the general numeric test; the
	/// cast to ushort keeps only the low 16 bits in an unchecked context. Quotes must match at both
	/// ends, e.g. 'abc' gives the string abc.
	/// </summary>
	public RecordBase ParseOperand(string text)
	{
		// The first match wins, so moving a test changes what an ambiguous token becomes: the
		// shape-numbered and sheet-prefixed member forms run before the bare dotted member and
		// before the sheet!name cell forms, IsSingleSuffixed before IsPairedText,
		// IsRequiredSuffixed before IsOptionalPair, and IsQualifiedArray before the modifier and
		// pinned suffixes whose strings it reuses. When the early tests fail, text[0] is read, so
		// the token must not be empty.
		RecordBase result = null;
		if (cellBinder.ContainsName(text))
			result = CreateAvbOperand(cellBinder.GetIdByName(text));
		else if (DataConversionHelper.AllDecimalDigits(text))
			result = FromUInt16((ushort)ValueFormatter.ParseIntStrict(text));
		else if (DataConversionHelper.IsNumericString(text))
			result = FromDouble(ValueFormatter.ParseDoubleOrZero(text));
		else if (text[0] == '"' && text[text.Length - 1] == '"' || text[0] == '\'' && text[text.Length - 1] == '\'')
			result = FromString(text.Substring(1, text.Length - 2));
		else if (IsBoolLiteral(text))
			result = ParseBoolLiteral(text);
		else if (IsGuidLiteral(text))
			result = ParseGuid(text);
		else if (IsPrefixedType(text))
			result = ParsePrefixedType(text);
		else if (IsBangType(text))
			result = ParseBangType(text);
		else if (IsBangMethod(text))
			result = ParseBangMethod(text);
		else if (IsSignature(text))
			result = ParseSignature(text);
		else if (IsDottedMember(text))
			result = ParseDottedMember(text);
		else if (IsExclamationRef(text))
			result = ParseExclamationRef(text);
		else if (IsPrefixedRef(text))
			result = ParsePrefixedRef(text);
		else if (IsLocalSuffixed(text))
			result = ParseLocalSuffixed(text);
		else if (IsCountSuffixed(text))
			result = ParseCountSuffixed(text);
		else if (IsSingleSuffixed(text))
			result = ParseSingleSuffixed(text);
		else if (IsPairedText(text))
			result = ParsePairedText(text);
		else if (IsDoubleSuffixed(text))
			result = ParseDoubleSuffixed(text);
		else if (IsArgSuffixed(text))
			result = ParseArgSuffixed(text);
		else if (IsWideSuffixed(text))
			result = ParseWideSuffixed(text);
		else if (IsQualifiedArray(text))
			result = ParseQualifiedArray(text);
		else if (IsGenericSuffixed(text))
			result = ParseGenericSuffixed(text);
		else if (IsModifierSuffixed(text))
			result = ParseModifierSuffixed(text);
		else if (IsPinnedSuffixed(text))
			result = ParsePinnedSuffixed(text);
		else if (IsNestedSuffixed(text))
			result = ParseNestedSuffixed(text);
		else if (IsValueSuffixed(text))
			result = ParseValueSuffixed(text);
		else if (IsSentinelSuffixed(text))
			result = ParseSentinelSuffixed(text);
		else if (IsPrefixSuffixed(text))
			result = ParsePrefixSuffixed(text);
		else if (IsRequiredSuffixed(text))
			result = ParseRequiredSuffixed(text);
		else if (IsOptionalPair(text))
			result = ParseOptionalPair(text);
		else if (IsNativeSuffixed(text))
			result = ParseNativeSuffixed(text);
		else if (IsSizedSuffixed(text))
			result = ParseSizedSuffixed(text);
		else if (IsSlotSuffixed(text))
			result = ParseSlotSuffixed(text);
		else if (IsIndexSuffixed(text))
			result = ParseIndexSuffixed(text);
		else if (IsSimpleSuffixed(text))
			result = ParseSimpleSuffixed(text);
		else if (IsHeaderSuffixed(text))
			result = ParseHeaderSuffixed(text);
		else if (IsEntrySuffixed(text))
			result = ParseEntrySuffixed(text);
		else if (IsTableSuffixed(text))
			result = ParseTableSuffixed(text);
		else if (IsCodeSuffixed(text))
			result = ParseCodeSuffixed(text);
		return result;
	}

	/// <summary>
	/// Maps one tag to its reader. Several tags share a reader, for example 32, 48, 63 and 64 all
	/// give a number literal, and any tag without a case falls to the default and gives null.
	/// </summary>
	[ConditionalWrite(true)]
	private RecordBase DecodeByTag(int tag, byte[] data, int offset)
	{
		switch (tag)
		{
			case 3: return CreateBoolOperand(data, offset);
			case 4: return CreateNullOperand(data, offset);
			case 5: return CreateCmrOperand(data, offset);
			case 6: return CreateVjOperand(data, offset);
			case 7: return CreateBpyOperand(data, offset);
			case 8: return CreateAfwOperand(data, offset);
			case 9: return CreateAfyOperand(data, offset);
			case 10: return CreateCoyOperand(data, offset);
			case 11: return CreateDiyOperand(data, offset);
			case 12: return CreateCjiOperand(data, offset);
			case 13: return CreateVhOperand(data, offset);
			case 14: return CreateBrlOperand(data, offset);
			case 19: return CreateBnxOperand(data, offset);
			// NumericRecord receives the offset of the tag byte, not of the payload, just like
			// every other reader here.
			case 32:
			case 48:
			case 63:
			case 64: return ReadNumberLiteral(data, offset);
			case 33: return ReadCodeRef(data, offset);
			case 37: return ReadByRefRef(data, offset);
			case 41: return ReadLayoutOperand(data, offset);
			case 43: return ReadTableRef(data, offset);
			case 44: return ReadIndexRef(data, offset);
			case 45: return ReadSimpleRef(data, offset);
			case 46: return ReadHeaderRef(data, offset);
			case 47: return ReadEntryRef(data, offset);
			case 49: return ReadOptionalRef(data, offset);
			case 50: return ReadLocalRef(data, offset);
			case 51: return ReadRequiredRef(data, offset);
			case 52: return ReadPointerRef(data, offset);
			case 53: return ReadArgRef(data, offset);
			case 54: return ReadArrayRef(data, offset);
			case 65:
			case 73: return ReadModifierRef(data, offset);
			case 66: return ReadPinnedRef(data, offset);
			case 67: return ReadParamRef(data, offset);
			case 68:
			case 71:
			case 74: return ReadValueRef(data, offset);
			case 69: return ReadRangeRef(data, offset);
			case 70: return ReadGenericRef(data, offset);
			case 72: return ReadFunctionPtrRef(data, offset);
			case 75: return ReadNativeRef(data, offset);
			case 76: return ReadPrefixRef(data, offset);
			case 80: return ReadCountRef(data, offset);
			case 81: return ReadBoxedRef(data, offset);
			case 82: return ReadVectorRef(data, offset);
			case 83: return ReadSlotRef(data, offset);
			case 95: return ReadGuidLiteral(data, offset);
			case 96: return ReadTypeRef(data, offset);
			case 97: return ReadBoolOperand(data, offset);
			case 98: return ReadStringLiteral(data, offset);
			case 105: return ReadSignature(data, offset);
			case 112: return ReadMemberOperand(data, offset);
			case 114: return ReadSymbolOperand(data, offset);
			case 116: return ReadCountedMethodRef(data, offset);
			case 117: return ReadCountedTypeRef(data, offset);
			case 118: return ReadDispatchOperand(data, offset);
			// Tags 122 and 128 use the dispatcher's compact frame reader; 123 and 129 use its full
			// frame reader.
			case 122:
			case 128: return ResolveKindB(data, offset);
			case 123:
			case 129: return ResolveKindA(data, offset);
			case 138: return ReadFieldRef(data, offset);
			case 139: return ReadSizedBlob(data, offset);
			case 144: return ReadBgrOperand(data, offset);
			case 145: return ReadDhhOperand(data, offset);
			case 146: return ReadBgmOperand(data, offset);
			case 148: return CreateBfoOperand(data, offset);
			case 149: return ReadBvcOperand(data, offset);
			case 160: return ReadAbrOperand(data, offset);
			case 161: return ReadAbrAltOperand(data, offset);
			case 162: return ReadDavOperand(data, offset);
			case 163: return ReadBwgOperand(data, offset);
			case 228: return CreateBbwOperand(data, offset);
			case 229: return ReadNullOperand(data, offset);
			default: return null;
		}
	}


	/// <summary>
	/// Always a RecordFactory3 typed as PacketDispatcher; frame tags and unmatched special names go
	/// through this object.
	/// </summary>
	private PacketDispatcher CreateDispatcher(int version)
	{
		return new RecordFactory3(version);
	}


	/// <summary>
	/// Tag 98 gives a UShortToken read from the bytes, the same type FromUInt16 builds for
	/// all-digit text.
	/// </summary>
	public RecordBase ReadStringLiteral(byte[] data, int offset)
	{
		return new UShortToken(data, offset);
	}


	public RecordBase FromUInt16(ushort value)
	{
		return new UShortToken(value);
	}


	/// <summary>
	/// Serves tags 32, 48, 63 and 64; FromDouble is its text counterpart for numeric strings that
	/// are not all digits.
	/// </summary>
	public RecordBase ReadNumberLiteral(byte[] data, int offset)
	{
		return new NumericRecord(data, offset);
	}


	public RecordBase FromDouble(double value)
	{
		return new NumericRecord(value);
	}


	/// <summary>
	/// Tag 95 reader; FromGuid and ParseGuid build the same type from a Guid value.
	/// </summary>
	public RecordBase ReadGuidLiteral(byte[] data, int offset)
	{
		return new GuidValue(data, offset);
	}


	public RecordBase FromGuid(System.Guid value)
	{
		return new GuidValue(value);
	}


	/// <summary>
	/// Needs more than seven bytes past the offset before building the record, e.g. offset 10
	/// requires a length of at least 18; otherwise returns null.
	/// </summary>
	public RecordBase ReadSizedBlob(byte[] data, int offset)
	{
		if (data.Length > offset + 3 + 4)
			return new PointArrayRecord(data, offset);
		return null;
	}


	public RecordBase ReadFieldRef(byte[] data, int offset)
	{
		return new VectorRecord(data, offset);
	}


	/// <summary>
	/// Tag 96 reader; FromString builds the same record from the body of a quoted token.
	/// </summary>
	public RecordBase ReadTypeRef(byte[] data, int offset)
	{
		return new StringRecord3(data, offset);
	}


	public RecordBase FromString(string text)
	{
		return new StringRecord3(text);
	}


	public RecordBase ReadSignature(byte[] data, int offset)
	{
		return new SignatureValue(data, offset);
	}


	/// <summary>
	/// Tag 229 reads no bytes; the record is built empty.
	/// </summary>
	public RecordBase ReadNullOperand(byte[] data, int offset)
	{
		return new Tag229Record();
	}


	/// <summary>
	/// Looks only at the byte after the tag: 1 gives TrueValue, 0 gives BlankRecord, any other
	/// value gives null. ParseBoolLiteral yields the same two types from text.
	/// </summary>
	public RecordBase ReadBoolOperand(byte[] data, int offset)
	{
		int flag = data[offset + 1];
		if (flag == 1)
			return new TrueValue();
		if (flag == 0)
			return new BlankRecord();
		return null;
	}


	/// <summary>
	/// Compares the upper-cased token with two table strings. The first pairs with TrueValue and
	/// the second with BlankRecord in ParseBoolLiteral, so the two methods must list the same
	/// strings.
	/// </summary>
	private bool IsBoolLiteral(string text)
	{
		bool result = false;
		if (text.ToUpper().Equals(StringTable.GetString2(-231453494)))
			result = true;
		else if (text.ToUpper().Equals(StringTable.GetString2(-231453475)))
			result = true;
		return result;
	}


	public RecordBase ParseBoolLiteral(string text)
	{
		RecordBase result = null;
		if (text.ToUpper().Equals(StringTable.GetString2(-231453494)))
			result = new TrueValue();
		else if (text.ToUpper().Equals(StringTable.GetString2(-231453475)))
			result = new BlankRecord();
		return result;
	}


	/// <summary>
	/// Requires braces at both ends and a non-empty body accepted by IsGuidFormat; ParseGuid then
	/// strips the braces and hands the body to the Guid constructor.
	/// </summary>
	private bool IsGuidLiteral(string text)
	{
		bool result = false;
		if (text[0] == '{' && text[text.Length - 1] == '}')
		{
			string inner = text.Substring(1, text.Length - 2);
			if (!string.IsNullOrEmpty(inner) && DataConversionHelper.IsGuidFormat(inner))
				result = true;
		}
		return result;
	}


	public RecordBase ParseGuid(string text)
	{
		return new GuidValue(new System.Guid(text.Substring(1, text.Length - 2)));
	}


	/// <summary>
	/// Tag 41 keeps its kind byte nine places after the tag: 84 selects ScaledNumber and 37 selects
	/// NumberRecord, the same type tag 37 produces directly; other kinds give null.
	/// </summary>
	public RecordBase ReadLayoutOperand(byte[] data, int offset)
	{
		RecordBase result = null;
		int kind = data[offset + 9];
		if (kind == 84)
			result = new ScaledNumber(data, offset);
		else if (kind == 37)
			result = new NumberRecord(data, offset);
		return result;
	}


	public RecordBase ReadArrayRef(byte[] data, int offset)
	{
		return new NumericValue3(data, offset);
	}


	/// <summary>
	/// Accepts a token that ends with the table suffix and whose text before its last character is
	/// numeric; ParseSingleSuffixed drops that same one character, and tag 54 reads the matching
	/// NumericValue3.
	/// </summary>
	private bool IsSingleSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231422198)))
		{
			string number = text.Substring(0, text.Length - 1);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParseSingleSuffixed(string text)
	{
		return new NumericValue3(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 1)));
	}


	public RecordBase ReadPointerRef(byte[] data, int offset)
	{
		return new FeetInchesValue(data, offset);
	}


	/// <summary>
	/// Splits at the first occurrence of the string that IsSingleSuffixed uses as a suffix and
	/// skips one character after it; both halves must be numeric. IsSingleSuffixed runs earlier, so
	/// a number followed only by that string is taken there.
	/// </summary>
	private bool IsPairedText(string text)
	{
		bool result = false;
		int separator = text.IndexOf(StringTable.GetString2(-231422198));
		if (separator != -1)
		{
			string first = text.Substring(0, separator);
			string second = text.Substring(separator + 1);
			if (DataConversionHelper.IsNumericString(first) && DataConversionHelper.IsNumericString(second))
				result = true;
		}
		return result;
	}


	/// <summary>
	/// Parses both halves with ParseDoubleOrZero into a two-value FeetInchesValue, the same type
	/// tag 52 reads.
	/// </summary>
	public RecordBase ParsePairedText(string text)
	{
		int separator = text.IndexOf(StringTable.GetString2(-231422198));
		return new FeetInchesValue(ValueFormatter.ParseDoubleOrZero(text.Substring(0, separator)), ValueFormatter.ParseDoubleOrZero(text.Substring(separator + 1)));
	}


	public RecordBase ReadRangeRef(byte[] data, int offset)
	{
		return new MeasuredValue(data, offset);
	}


	/// <summary>
	/// Two-character suffix: this check and ParseDoubleSuffixed both cut two characters, and tag 69
	/// reads the matching MeasuredValue.
	/// </summary>
	private bool IsDoubleSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231422106)))
		{
			string number = text.Substring(0, text.Length - 2);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParseDoubleSuffixed(string text)
	{
		return new MeasuredValue(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 2)));
	}


	public RecordBase ReadArgRef(byte[] data, int offset)
	{
		return new DoubleValue2(data, offset);
	}


	/// <summary>
	/// Same pattern as IsSingleSuffixed with a different one-character suffix; tag 53 reads the
	/// matching DoubleValue2.
	/// </summary>
	private bool IsArgSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231421462)))
		{
			string number = text.Substring(0, text.Length - 1);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParseArgSuffixed(string text)
	{
		return new DoubleValue2(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 1)));
	}


	/// <summary>
	/// Two-character suffix, cut the same way in ParseWideSuffixed, giving a WideMeasuredValue.
	/// </summary>
	private bool IsWideSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231434099)))
		{
			string number = text.Substring(0, text.Length - 2);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParseWideSuffixed(string text)
	{
		return new WideMeasuredValue(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 2)));
	}


	public RecordBase ReadLocalRef(byte[] data, int offset)
	{
		return new FloatingPointValue(data, offset);
	}


	/// <summary>
	/// Tried before IsCountSuffixed and IsSingleSuffixed in ParseOperand; tag 50 reads the same
	/// FloatingPointValue.
	/// </summary>
	private bool IsLocalSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231453487)))
		{
			string number = text.Substring(0, text.Length - 2);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParseLocalSuffixed(string text)
	{
		return new FloatingPointValue(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 2)));
	}


	public RecordBase ReadParamRef(byte[] data, int offset)
	{
		return new AngleValue(data, offset);
	}


	/// <summary>
	/// Matches a number, a two-character separator, optional spaces, then a number ending in a
	/// two-character suffix. Example: with separator S and suffix T, the text 5S 30T splits into 5
	/// and 30, and ParseQualifiedArray makes AngleValue(5, 30), the type tag 67 reads.
	/// </summary>
	private bool IsQualifiedArray(string text)
	{
		bool result = false;
		int separator = text.IndexOf(StringTable.GetString2(-231453526));
		if (separator != -1)
		{
			string first = text.Substring(0, separator);
			// Skips the two separator characters and trims, so spaces between separator and second
			// number are allowed; the first number is not trimmed.
			string rest = text.Substring(separator + 2).Trim();
			// This suffix is the string IsModifierSuffixed uses, and the separator is the
			// IsPinnedSuffixed suffix; ParseOperand runs this test before both.
			if (rest.EndsWith(StringTable.GetString2(-231453533)))
			{
				string second = rest.Substring(0, rest.Length - 2);
				if (DataConversionHelper.IsNumericString(first) && DataConversionHelper.IsNumericString(second))
					result = true;
			}
		}
		return result;
	}


	/// <summary>
	/// Assumes IsQualifiedArray matched and repeats its split without checks.
	/// </summary>
	public RecordBase ParseQualifiedArray(string text)
	{
		int separator = text.IndexOf(StringTable.GetString2(-231453526));
		string first = text.Substring(0, separator);
		string rest = text.Substring(separator + 2).Trim();
		string second = rest.Substring(0, rest.Length - 2);
		return new AngleValue(ValueFormatter.ParseDoubleOrZero(first), ValueFormatter.ParseDoubleOrZero(second));
	}


	public RecordBase ReadGenericRef(byte[] data, int offset)
	{
		return new DoubleValue6(data, offset);
	}


	/// <summary>
	/// Two-character suffix; tag 70 reads the matching DoubleValue6.
	/// </summary>
	private bool IsGenericSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231453516)))
		{
			string number = text.Substring(0, text.Length - 2);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParseGenericSuffixed(string text)
	{
		return new DoubleValue6(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 2)));
	}


	public RecordBase ReadModifierRef(byte[] data, int offset)
	{
		return new ModifierValue(data, offset);
	}


	/// <summary>
	/// Two-character suffix; tags 65 and 73 both read the matching ModifierValue.
	/// </summary>
	private bool IsModifierSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231453533)))
		{
			string number = text.Substring(0, text.Length - 2);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParseModifierSuffixed(string text)
	{
		return new ModifierValue(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 2)));
	}


	public RecordBase ReadPinnedRef(byte[] data, int offset)
	{
		return new AltDoubleValue(data, offset);
	}


	/// <summary>
	/// Its suffix is also IsQualifiedArray's separator; a plain number followed by it still lands
	/// here, because IsQualifiedArray further requires the second suffix after another number.
	/// </summary>
	private bool IsPinnedSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231453526)))
		{
			string number = text.Substring(0, text.Length - 2);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParsePinnedSuffixed(string text)
	{
		return new AltDoubleValue(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 2)));
	}


	public RecordBase ReadByRefRef(byte[] data, int offset)
	{
		return new NumberRecord(data, offset);
	}


	public RecordBase ReadFunctionPtrRef(byte[] data, int offset)
	{
		return new DoubleValueRecord(data, offset);
	}


	/// <summary>
	/// Two-character suffix; tag 72 reads the matching DoubleValueRecord.
	/// </summary>
	private bool IsNestedSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231453555)))
		{
			string number = text.Substring(0, text.Length - 2);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParseNestedSuffixed(string text)
	{
		return new DoubleValueRecord(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 2)));
	}


	public RecordBase ReadValueRef(byte[] data, int offset)
	{
		return new NumericValue(data, offset);
	}


	/// <summary>
	/// One-character suffix; tags 68, 71 and 74 all read the same NumericValue type.
	/// </summary>
	private bool IsValueSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231453562)))
		{
			string number = text.Substring(0, text.Length - 1);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParseValueSuffixed(string text)
	{
		return new NumericValue(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 1)));
	}


	public RecordBase ReadSentinelRef(byte[] data, int offset)
	{
		return new SentinelValue(data, offset);
	}


	/// <summary>
	/// Two-character suffix, cut the same way in ParseSentinelSuffixed, giving a SentinelValue.
	/// </summary>
	private bool IsSentinelSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231453538)))
		{
			string number = text.Substring(0, text.Length - 2);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParseSentinelSuffixed(string text)
	{
		return new SentinelValue(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 2)));
	}


	public RecordBase ReadPrefixRef(byte[] data, int offset)
	{
		return new DoubleValueRecord2(data, offset);
	}


	/// <summary>
	/// Two-character suffix; tag 76 reads the matching DoubleValueRecord2.
	/// </summary>
	private bool IsPrefixSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231453545)))
		{
			string number = text.Substring(0, text.Length - 2);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParsePrefixSuffixed(string text)
	{
		return new DoubleValueRecord2(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 2)));
	}


	public RecordBase ReadRequiredRef(byte[] data, int offset)
	{
		return new DoubleValue8(data, offset);
	}


	/// <summary>
	/// One-character suffix that is also IsOptionalPair's separator; ParseOperand runs this test
	/// first, so a number followed only by that character becomes DoubleValue8, the type tag 51
	/// reads.
	/// </summary>
	private bool IsRequiredSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231453848)))
		{
			string number = text.Substring(0, text.Length - 1);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParseRequiredSuffixed(string text)
	{
		return new DoubleValue8(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 1)));
	}


	public RecordBase ReadOptionalRef(byte[] data, int offset)
	{
		return new DoubleValue5(data, offset);
	}


	/// <summary>
	/// Splits at the first occurrence of that one-character string and needs numbers on both sides,
	/// giving a two-value DoubleValue5 like tag 49.
	/// </summary>
	private bool IsOptionalPair(string text)
	{
		bool result = false;
		int separator = text.IndexOf(StringTable.GetString2(-231453848));
		if (separator != -1)
		{
			string first = text.Substring(0, separator);
			string second = text.Substring(separator + 1);
			if (DataConversionHelper.IsNumericString(first) && DataConversionHelper.IsNumericString(second))
				result = true;
		}
		return result;
	}


	public RecordBase ParseOptionalPair(string text)
	{
		int separator = text.IndexOf(StringTable.GetString2(-231453848));
		return new DoubleValue5(ValueFormatter.ParseDoubleOrZero(text.Substring(0, separator)), ValueFormatter.ParseDoubleOrZero(text.Substring(separator + 1)));
	}


	public RecordBase ReadNativeRef(byte[] data, int offset)
	{
		return new DoubleValue7(data, offset);
	}


	/// <summary>
	/// Two-character suffix; tag 75 reads the matching DoubleValue7.
	/// </summary>
	private bool IsNativeSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231453856)))
		{
			string number = text.Substring(0, text.Length - 2);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParseNativeSuffixed(string text)
	{
		return new DoubleValue7(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 2)));
	}


	public RecordBase ReadBoxedRef(byte[] data, int offset)
	{
		return new FloatValueRecord(data, offset);
	}


	/// <summary>
	/// Accepts either of two suffixes, cut as two or three characters; the two-character one is
	/// checked first here and in ParseSizedSuffixed, so both methods cut the same width for a given
	/// token. Tag 81 reads the matching FloatValueRecord.
	/// </summary>
	private bool IsSizedSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231418379)) || text.EndsWith(StringTable.GetString2(-231434008)))
		{
			string number = string.Empty;
			if (text.EndsWith(StringTable.GetString2(-231418379)))
				number = text.Substring(0, text.Length - 2);
			else
				number = text.Substring(0, text.Length - 3);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParseSizedSuffixed(string text)
	{
		if (text.EndsWith(StringTable.GetString2(-231418379)))
			return new FloatValueRecord(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 2)));
		return new FloatValueRecord(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 3)));
	}


	public RecordBase ReadVectorRef(byte[] data, int offset)
	{
		return new FractionValue(data, offset);
	}


	public RecordBase ReadCountRef(byte[] data, int offset)
	{
		return new NumericValue2(data, offset);
	}


	/// <summary>
	/// Two-character suffix tried right after IsLocalSuffixed; tag 80 reads the matching
	/// NumericValue2.
	/// </summary>
	private bool IsCountSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231433853)))
		{
			string number = text.Substring(0, text.Length - 2);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParseCountSuffixed(string text)
	{
		return new NumericValue2(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 2)));
	}


	public RecordBase ReadSlotRef(byte[] data, int offset)
	{
		return new DoubleValue3(data, offset);
	}


	/// <summary>
	/// Three-character suffix, cut the same way in ParseSlotSuffixed; tag 83 reads the same
	/// DoubleValue3.
	/// </summary>
	private bool IsSlotSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231453831)))
		{
			string number = text.Substring(0, text.Length - 3);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParseSlotSuffixed(string text)
	{
		return new DoubleValue3(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 3)));
	}


	public RecordBase ReadIndexRef(byte[] data, int offset)
	{
		return new RoundedNumericRecord(data, offset);
	}


	/// <summary>
	/// Two-character suffix; tag 44 reads the matching RoundedNumericRecord.
	/// </summary>
	private bool IsIndexSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231450790)))
		{
			string number = text.Substring(0, text.Length - 2);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParseIndexSuffixed(string text)
	{
		return new RoundedNumericRecord(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 2)));
	}


	public RecordBase ReadSimpleRef(byte[] data, int offset)
	{
		return new RealValue(data, offset);
	}


	/// <summary>
	/// Two-character suffix; tag 45 reads the matching RealValue.
	/// </summary>
	private bool IsSimpleSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231450843)))
		{
			string number = text.Substring(0, text.Length - 2);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParseSimpleSuffixed(string text)
	{
		return new RealValue(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 2)));
	}


	public RecordBase ReadHeaderRef(byte[] data, int offset)
	{
		return new DoubleValue4(data, offset);
	}


	/// <summary>
	/// Two-character suffix; tag 46 reads the matching DoubleValue4.
	/// </summary>
	private bool IsHeaderSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231450818)))
		{
			string number = text.Substring(0, text.Length - 2);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParseHeaderSuffixed(string text)
	{
		return new DoubleValue4(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 2)));
	}


	public RecordBase ReadEntryRef(byte[] data, int offset)
	{
		return new FixedPointValue(data, offset);
	}


	/// <summary>
	/// Two-character suffix; tag 47 reads the matching FixedPointValue.
	/// </summary>
	private bool IsEntrySuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231450825)))
		{
			string number = text.Substring(0, text.Length - 2);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParseEntrySuffixed(string text)
	{
		return new FixedPointValue(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 2)));
	}


	public RecordBase ReadTableRef(byte[] data, int offset)
	{
		return new DoubleFormulaValue(data, offset);
	}


	/// <summary>
	/// Two-character suffix; tag 43 reads the matching DoubleFormulaValue.
	/// </summary>
	private bool IsTableSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231450642)))
		{
			string number = text.Substring(0, text.Length - 2);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParseTableSuffixed(string text)
	{
		return new DoubleFormulaValue(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 2)));
	}


	public RecordBase ReadCodeRef(byte[] data, int offset)
	{
		return new PercentValue(data, offset);
	}


	/// <summary>
	/// One-character suffix and the last test in ParseOperand; tag 33 reads the matching
	/// PercentValue.
	/// </summary>
	private bool IsCodeSuffixed(string text)
	{
		bool result = false;
		if (text.EndsWith(StringTable.GetString2(-231431463)))
		{
			string number = text.Substring(0, text.Length - 1);
			if (DataConversionHelper.IsNumericString(number))
				result = true;
		}
		return result;
	}


	public RecordBase ParseCodeSuffixed(string text)
	{
		return new PercentValue(ValueFormatter.ParseDoubleOrZero(text.Substring(0, text.Length - 1)));
	}


	/// <summary>
	/// Tags 3 to 14, 19, 148 and 228 build their records without reading data or offset; each
	/// parameterless overload makes the same record for callers that have no bytes.
	/// </summary>
	public RecordBase CreateBoolOperand(byte[] data, int offset)
	{
		return new MarkerRecord5();
	}


	public RecordBase CreateBoolOperand()
	{
		return new MarkerRecord5();
	}


	public RecordBase CreateNullOperand(byte[] data, int offset)
	{
		return new Tag4Record();
	}


	public RecordBase CreateNullOperand()
	{
		return new Tag4Record();
	}


	public RecordBase CreateCmrOperand(byte[] data, int offset)
	{
		return new Tag5Record();
	}


	public RecordBase CreateCmrOperand()
	{
		return new Tag5Record();
	}


	public RecordBase CreateVjOperand(byte[] data, int offset)
	{
		return new Tag6Record();
	}


	public RecordBase CreateVjOperand()
	{
		return new Tag6Record();
	}


	public RecordBase CreateBpyOperand(byte[] data, int offset)
	{
		return new TextFormatRecord();
	}


	public RecordBase CreateBpyOperand()
	{
		return new TextFormatRecord();
	}


	public RecordBase CreateAfwOperand(byte[] data, int offset)
	{
		return new Tag8Record();
	}


	public RecordBase CreateAfwOperand()
	{
		return new Tag8Record();
	}


	public RecordBase CreateBbwOperand(byte[] data, int offset)
	{
		return new FormatRecord();
	}


	public RecordBase CreateBbwOperand()
	{
		return new FormatRecord();
	}


	public RecordBase CreateBnxOperand(byte[] data, int offset)
	{
		return new TextFormatter2();
	}


	public RecordBase CreateBnxOperand()
	{
		return new TextFormatter2();
	}


	public RecordBase CreateAfyOperand(byte[] data, int offset)
	{
		return new Tag9Record();
	}


	public RecordBase CreateAfyOperand()
	{
		return new Tag9Record();
	}


	public RecordBase CreateCoyOperand(byte[] data, int offset)
	{
		return new FormattedText();
	}


	public RecordBase CreateCoyOperand()
	{
		return new FormattedText();
	}


	public RecordBase CreateVhOperand(byte[] data, int offset)
	{
		return new Tag13Record();
	}


	public RecordBase CreateVhOperand()
	{
		return new Tag13Record();
	}


	public RecordBase CreateCjiOperand(byte[] data, int offset)
	{
		return new NullValue();
	}


	public RecordBase CreateCjiOperand()
	{
		return new NullValue();
	}


	public RecordBase CreateDiyOperand(byte[] data, int offset)
	{
		return new TextListValue();
	}


	public RecordBase CreateDiyOperand()
	{
		return new TextListValue();
	}


	public RecordBase CreateBrlOperand(byte[] data, int offset)
	{
		return new FormatHelper();
	}


	public RecordBase CreateBrlOperand()
	{
		return new FormatHelper();
	}


	/// <summary>
	/// Tags 123 and 129: the dispatcher reads a full frame from the same offset.
	/// </summary>
	public RecordBase ResolveKindA(byte[] data, int offset)
	{
		return dispatcher.ReadFrame(data, offset);
	}


	/// <summary>
	/// Tags 122 and 128 take the dispatcher's compact frame reader.
	/// </summary>
	public RecordBase ResolveKindB(byte[] data, int offset)
	{
		return dispatcher.ReadCompactFrame(data, offset);
	}


	/// <summary>
	/// Three exact, case-sensitive names map to parameterless builders that make PlaceholderRecord,
	/// PaddedStringRecord and ConcatenatedValue, the records the matching tag readers return when
	/// version is above 5, whatever the version; any other name goes to the dispatcher.
	/// </summary>
	public RecordBase ParseSpecialName(string name)
	{
		RecordBase result = null;
		if (name.Equals(StringTable.GetString2(-231453837)))
			result = CreateArzOperand();
		else if (name.Equals(StringTable.GetString2(-231453884)))
			result = CreateAruOperand();
		else if (name.Equals(StringTable.GetString2(-231418432)))
			result = CreateCowOperand();
		else
			result = dispatcher.CreateByName(name);
		return result;
	}


	/// <summary>
	/// Tag 162 looks for the byte value 160 at a position that depends on the layout: offset + 3
	/// for version 5 or less, offset + 5 otherwise. A match gives IntPairToken or ByteRecord;
	/// anything else gives null.
	/// </summary>
	public RecordBase ReadDavOperand(byte[] data, int offset)
	{
		if (version <= 5)
		{
			if (data[offset + 3] == 160)
				return new IntPairToken();
		}
		else if (data[offset + 5] == 160)
			return new ByteRecord();
		return null;
	}


	public RecordBase CreateCjwOperand()
	{
		return new ByteRecord();
	}


	/// <summary>
	/// Tag 163 reads no bytes; only the version picks the record.
	/// </summary>
	public RecordBase ReadBwgOperand(byte[] data, int offset)
	{
		if (version <= 5)
			return new PriorityFormatter();
		return new Tag163Record();
	}


	public RecordBase CreateHxOperand()
	{
		return new Tag163Record();
	}


	public RecordBase ReadBgrOperand(byte[] data, int offset)
	{
		if (version <= 5)
			return new FormatRecord2();
		return new PlaceholderRecord();
	}


	public RecordBase CreateArzOperand()
	{
		return new PlaceholderRecord();
	}


	/// <summary>
	/// Tag 149 needs 161 at offset + 6 and 163 at offset + 11; if either byte differs the result is
	/// null, and the version plays no part.
	/// </summary>
	public RecordBase ReadBvcOperand(byte[] data, int offset)
	{
		if (data[offset + 6] == 161 && data[offset + 11] == 163)
			return new StringFormatter();
		return null;
	}


	public RecordBase CreateBfoOperand(byte[] data, int offset)
	{
		return new Tag148Record();
	}


	/// <summary>
	/// Tags 160 and 161 come here and to ReadAbrAltOperand, each passing its own tag value into the
	/// record, so both share one record type per version.
	/// </summary>
	public RecordBase ReadAbrOperand(byte[] data, int offset)
	{
		if (version <= 5)
			return new FormatStringItem(160);
		return new TaggedPayload(160);
	}


	public RecordBase CreateBigOperand()
	{
		return new TaggedPayload(160);
	}


	/// <summary>
	/// Tag 145 passes the buffer on under both layouts; only the record type changes.
	/// </summary>
	public RecordBase ReadDhhOperand(byte[] data, int offset)
	{
		if (version <= 5)
			return new JoinedStringHelper(data, offset);
		return new ConcatenatedValue(data, offset);
	}


	public RecordBase CreateCowOperand()
	{
		return new ConcatenatedValue();
	}


	public RecordBase ReadAbrAltOperand(byte[] data, int offset)
	{
		if (version <= 5)
			return new FormatStringItem(161);
		return new TaggedPayload(161);
	}


	public RecordBase CreateBigAltOperand()
	{
		return new TaggedPayload(161);
	}


	/// <summary>
	/// Tag 146 also passes the buffer on under both layouts; CreateAruOperand builds the newer type
	/// with no bytes.
	/// </summary>
	public RecordBase ReadBgmOperand(byte[] data, int offset)
	{
		if (version <= 5)
			return new ConcatRecord(data, offset);
		return new PaddedStringRecord(data, offset);
	}


	public RecordBase CreateAruOperand()
	{
		return new PaddedStringRecord();
	}


	/// <summary>
	/// Tag 117: the id starts at offset + 1 and is 16 bits wide for version 5 or less, 32 bits
	/// above that. An id the binder does not hold gives null.
	/// </summary>
	public RecordBase ReadCountedTypeRef(byte[] data, int offset)
	{
		if (version <= 5)
		{
			int id = BinaryConverter.ReadInt16(data, offset + 1);
			if (cellBinder.ContainsId(id))
				return new CollectionMessage(cellBinder, id);
		}
		else
		{
			int id = BinaryConverter.ReadInt32(data, offset + 1);
			if (cellBinder.ContainsId(id))
				return new IndexedStringRecord(cellBinder, id);
		}
		return null;
	}


	/// <summary>
	/// Text-side builder for binder names; it always makes IndexedStringRecord, the tag 117 type
	/// for versions above 5.
	/// </summary>
	public RecordBase CreateAvbOperand(int id)
	{
		return new IndexedStringRecord(cellBinder, id);
	}


	/// <summary>
	/// Tag 116: after the id comes a shape index of the same width, at offset + 3 in the 16-bit
	/// layout or offset + 5 in the 32-bit one. Zero selects the reference without a shape; any
	/// other value passes the bytes on. Example, version 6: id in bytes offset + 1 to offset + 4,
	/// shape index in offset + 5 to offset + 8.
	/// </summary>
	public RecordBase ReadCountedMethodRef(byte[] data, int offset)
	{
		if (version <= 5)
		{
			int id = BinaryConverter.ReadInt16(data, offset + 1);
			if (cellBinder.ContainsId(id))
			{
				int shapeIndex = BinaryConverter.ReadInt16(data, offset + 3);
				if (shapeIndex == 0)
					return new ShapeIndexReference(cellBinder, id);
				return new ShapeReference(data, offset, cellBinder, id);
			}
		}
		else
		{
			int id = BinaryConverter.ReadInt32(data, offset + 1);
			if (cellBinder.ContainsId(id))
			{
				int shapeIndex = BinaryConverter.ReadInt32(data, offset + 5);
				if (shapeIndex == 0)
					return new ShapeIdReference(cellBinder, id);
				return new ShapeReferenceRecord(data, offset, cellBinder, id);
			}
		}
		return null;
	}


	/// <summary>
	/// Text form sheet!name: both sides are trimmed, the sheet must equal one table string and the
	/// name must be a binder name. ParseExclamationRef turns it into ShapeIdReference, the tag 116
	/// type for a zero shape index.
	/// </summary>
	private bool IsExclamationRef(string text)
	{
		bool result = false;
		int bang = text.IndexOf('!');
		if (bang != -1)
		{
			string sheet = text.Substring(0, bang).Trim();
			string name = text.Substring(bang + 1).Trim();
			if (sheet.Equals(StringTable.GetString2(-231453859)) && cellBinder.ContainsName(name))
				result = true;
		}
		return result;
	}


	public RecordBase ParseExclamationRef(string text)
	{
		int bang = text.IndexOf('!');
		string name = text.Substring(bang + 1).Trim();
		int id = cellBinder.GetIdByName(name);
		return new ShapeIdReference(cellBinder, id);
	}


	/// <summary>
	/// Like IsExclamationRef, but the sheet must start with a table string and continue past index
	/// 6 with decimal digits only. Those digits become the shape index: a sheet whose characters
	/// from index 6 are 12 gives ShapeReferenceRecord with shape index 12.
	/// </summary>
	private bool IsPrefixedRef(string text)
	{
		bool result = false;
		int bang = text.IndexOf('!');
		if (bang != -1)
		{
			string sheet = text.Substring(0, bang).Trim();
			string name = text.Substring(bang + 1).Trim();
			if (cellBinder.ContainsName(name) && sheet.StartsWith(StringTable.GetString2(-231414072)) && sheet.Length > 6)
			{
				string number = sheet.Substring(6);
				if (DataConversionHelper.AllDecimalDigits(number))
					result = true;
			}
		}
		return result;
	}


	public RecordBase ParsePrefixedRef(string text)
	{
		int bang = text.IndexOf('!');
		string sheet = text.Substring(0, bang).Trim();
		string name = text.Substring(bang + 1).Trim();
		int id = cellBinder.GetIdByName(name);
		int shapeIndex = ValueFormatter.ParseIntStrict(sheet.Substring(6));
		return new ShapeReferenceRecord(shapeIndex, cellBinder, id);
	}


	/// <summary>
	/// Tag 114 is read entirely by recordFactory.
	/// </summary>
	public RecordBase ReadSymbolOperand(byte[] data, int offset)
	{
		return recordFactory.ReadRecord(data, offset);
	}


	/// <summary>
	/// Recognises prefix.rest, where prefix is a table string followed by digits after its eighth
	/// character, or a type name the factory knows. The rest may be section.cell, a cell with a
	/// numeric index such as Width[3] or Width3, or a single word checked against align codes, the
	/// buffer's cells or the string table. ParseMemberParts walks the same branches to produce
	/// numbers, so the two methods change together.
	/// </summary>
	private bool IsDottedMember(string text)
	{
		string section, prefix, rest;
		bool result = false;
		string cellName;
		int dot = text.IndexOf('.');
		if (dot != -1)
		{
			prefix = text.Substring(0, dot).Trim();
			rest = text.Substring(dot + 1).Trim();
			bool known = false;
			if (prefix.StartsWith(StringTable.GetString2(-231412993)))
			{
				string number = prefix.Substring(8);
				if (number.Length > 0 && DataConversionHelper.AllDecimalDigits(number))
					known = true;
				// The digits are dropped so later lookups use the bare table string as prefix;
				// this happens even when the digits were missing, but then known stays false.
				prefix = StringTable.GetString2(-231412993);
			}
			else if (recordFactory.HasTypeName(prefix))
				known = true;
			if (known)
			{
				// Only the first dot of rest splits section from cell; the cell part keeps any
				// further dots.
				int secondDot = rest.IndexOf('.');
				if (secondDot != -1)
				{
					section = rest.Substring(0, secondDot).Trim();
					cellName = rest.Substring(secondDot + 1).Trim();
					// stringTable is read before the buffer here, so SetModuleScope must already
					// have run.
					if (stringTable.HasString(section) || recordFactory.GetBuffer().HasCell(prefix, cellName))
						result = true;
				}
				else
				{
					// Trailing digits, bracketed or bare, mark an indexed cell: rest Width[2]
					// gives cell Width and section [2], which becomes 2 once the brackets are
					// removed.
					int indexStart = FindIndexSuffixStart(rest);
					if (indexStart != -1)
					{
						cellName = rest.Substring(0, indexStart);
						section = rest.Substring(indexStart);
						// For this prefix family the cell name is a column code read by
						// ParseColumnIndex, not a buffer lookup.
						if (prefix.StartsWith(StringTable.GetString2(-231412864)))
						{
							int column = DiagramValueConverter.ParseColumnIndex(cellName);
							if (column != -1)
							{
								// Brackets are stripped only when something lies between them; []
								// stays as it is and must then pass the digit test.
								if (section.Length > 2 && section[0] == '[' && section[section.Length - 1] == ']')
									section = section.Substring(1, section.Length - 2);
								if (DataConversionHelper.AllDecimalDigits(section))
									result = true;
							}
						}
						else if (recordFactory.GetBuffer().HasCell(prefix, cellName))
						{
							if (section.Length > 2 && section[0] == '[' && section[section.Length - 1] == ']')
								section = section.Substring(1, section.Length - 2);
							if (DataConversionHelper.AllDecimalDigits(section))
								result = true;
						}
					}
					// Runs when the indexed form was absent or failed its checks, so a name ending
					// in digits can still match as a whole cell name.
					if (!result)
					{
						if (prefix.StartsWith(StringTable.GetString2(-231412993)))
						{
							if (DiagramValueConverter.ParseAlignCode(rest) != -1)
								result = true;
						}
						else if (recordFactory.GetBuffer().HasCell(prefix, rest))
							result = true;
						else if (stringTable.HasString(rest))
						{
							// A string-table word alone is accepted only for three prefix
							// families; ParseMemberParts maps each to a fixed cell name.
							if (prefix.StartsWith(StringTable.GetString2(-231413176)) || prefix.StartsWith(StringTable.GetString2(-231413214)) || prefix.StartsWith(StringTable.GetString2(-231413195)))
								result = true;
						}
					}
				}
			}
		}
		return result;
	}


	/// <summary>
	/// Relies on IsDottedMember having matched; the five numbers from ParseMemberParts go straight
	/// to recordFactory.
	/// </summary>
	public RecordBase ParseDottedMember(string text)
	{
		IntQuintet parts = ParseMemberParts(text);
		return recordFactory.CreateTypedRecord(parts.GetFirst(), parts.GetSecond(), parts.GetThird(), parts.GetFourth(), parts.GetFifth());
	}


	/// <summary>
	/// Returns (typeId, instanceIndex, cellIndex, rowIndex, sectionIndex). Parts not set stay at
	/// -1, except cellIndex, which starts at 0. Example: the numbered prefix with digits 3 and a
	/// rest accepted by ParseAlignCode gives (10, 3, align code, 0, -1). Callers must have passed
	/// IsDottedMember first, since nothing here checks.
	/// </summary>
	private IntQuintet ParseMemberParts(string text)
	{
		string section, prefix, rest;
		int cellIndex, rowIndex;
		string cellName;
		int typeId = 0;
		int sectionIndex;
		int instanceIndex = -1;
		cellIndex = 0;
		rowIndex = -1;
		sectionIndex = -1;
		int dot = text.IndexOf('.');
		prefix = text.Substring(0, dot).Trim();
		rest = text.Substring(dot + 1).Trim();
		// The numbered prefix always gets type id 10 and its digits as instance index;
		// ParseIntStrict sees the same digits IsDottedMember checked.
		if (prefix.StartsWith(StringTable.GetString2(-231412993)))
		{
			typeId = 10;
			instanceIndex = ValueFormatter.ParseIntStrict(prefix.Substring(8));
			prefix = StringTable.GetString2(-231412993);
		}
		else
			typeId = recordFactory.GetTypeId(prefix);
		// Section.cell form: rowIndex stays -1 and sectionIndex comes from the string table.
		int secondDot = rest.IndexOf('.');
		if (secondDot != -1)
		{
			section = rest.Substring(0, secondDot).Trim();
			cellName = rest.Substring(secondDot + 1).Trim();
			cellIndex = recordFactory.GetBuffer().GetCellIndex(prefix, cellName);
			sectionIndex = stringTable.IndexOfString(section);
		}
		else
		{
			bool parsed = false;
			int indexStart = FindIndexSuffixStart(rest);
			if (indexStart != -1)
			{
				cellName = rest.Substring(0, indexStart);
				section = rest.Substring(indexStart);
				if (prefix.StartsWith(StringTable.GetString2(-231412864)))
				{
					cellIndex = DiagramValueConverter.ParseColumnIndex(cellName);
					if (section.Length > 2 && section[0] == '[' && section[section.Length - 1] == ']')
						section = section.Substring(1, section.Length - 2);
					rowIndex = ValueFormatter.ParseIntStrict(section);
					parsed = true;
				}
				if (recordFactory.GetBuffer().HasCell(prefix, cellName))
				{
					cellIndex = recordFactory.GetBuffer().GetCellIndex(prefix, cellName);
					if (section.Length > 2 && section[0] == '[' && section[section.Length - 1] == ']')
						section = section.Substring(1, section.Length - 2);
					rowIndex = ValueFormatter.ParseIntStrict(section);
					parsed = true;
				}
			}
			// The fallback row values tell the word forms apart: 0 for an align code, 1 for a
			// whole cell name, and -1 for a string-table word, which sets only sectionIndex and a
			// fixed cell.
			if (!parsed)
			{
				if (prefix.StartsWith(StringTable.GetString2(-231412993)))
				{
					cellIndex = DiagramValueConverter.ParseAlignCode(rest);
					rowIndex = 0;
				}
				else if (recordFactory.GetBuffer().HasCell(prefix, rest))
				{
					cellIndex = recordFactory.GetBuffer().GetCellIndex(prefix, rest);
					rowIndex = 1;
				}
				else if (stringTable.HasString(rest))
				{
					sectionIndex = stringTable.IndexOfString(rest);
					if (prefix.StartsWith(StringTable.GetString2(-231413176)))
						cellIndex = recordFactory.GetBuffer().GetCellIndex(prefix, StringTable.GetString2(-231420291));
					else if (prefix.StartsWith(StringTable.GetString2(-231413214)))
						cellIndex = recordFactory.GetBuffer().GetCellIndex(prefix, StringTable.GetString2(-231412614));
					else if (prefix.StartsWith(StringTable.GetString2(-231413195)))
						cellIndex = recordFactory.GetBuffer().GetCellIndex(prefix, StringTable.GetString2(-231412614));
				}
			}
		}
		return new IntQuintet(typeId, instanceIndex, cellIndex, rowIndex, sectionIndex);
	}


	/// <summary>
	/// Scans backward over digits and square brackets and returns where that trailing run starts,
	/// or -1 when the last character is neither. Examples: Width[12] gives 5, 123 gives 0 and so
	/// leaves an empty cell name, Width gives -1, and an empty string gives -1.
	/// </summary>
	private int FindIndexSuffixStart(string text)
	{
		int position = text.Length - 1;
		char current;
		for (; position >= 0; position--)
		{
			current = text[position];
			if (!DataConversionHelper.IsDecimalDigit(current) && current != '[' && current != ']')
				break;
		}
		int start = -1;
		if (position < text.Length - 1)
			start = position + 1;
		return start;
	}


	/// <summary>
	/// Tag 112: the shape id sits at offset + 1, 16 bits wide up to version 5 and 32 bits above,
	/// with the type code at offset + 5 or offset + 9. Unsupported type codes give null; a zero
	/// shape id picks the record without a shape, any other value the shape-bound one.
	/// </summary>
	public RecordBase ReadMemberOperand(byte[] data, int offset)
	{
		if (version <= 5)
		{
			int typeCode = data[offset + 5];
			int shapeId = BinaryConverter.ReadInt16(data, offset + 1);
			if (recordFactory.IsSupported(typeCode))
			{
				if (shapeId == 0)
					return new ExpressionRecord(data, offset, recordFactory);
				return new ShapeChildRecord(data, offset, shapeId, recordFactory);
			}
		}
		else
		{
			int typeCode = data[offset + 9];
			int shapeId = BinaryConverter.ReadInt32(data, offset + 1);
			if (recordFactory.IsSupported(typeCode))
			{
				if (shapeId == 0)
					return new RangeValue(data, offset, (RecordFactory2)recordFactory);
				return new ShapeReferenceFormula(data, offset, shapeId, (RecordFactory2)recordFactory);
			}
		}
		return null;
	}


	/// <summary>
	/// sheet!member with the sheet equal to the string IsExclamationRef uses. ParseBangType builds
	/// RangeValue, the type tag 112 gives for a zero shape id when version is above 5.
	/// </summary>
	private bool IsBangType(string text)
	{
		bool result = false;
		int bang = text.IndexOf('!');
		if (bang != -1)
		{
			string sheet = text.Substring(0, bang).Trim();
			string member = text.Substring(bang + 1).Trim();
			if (sheet.Equals(StringTable.GetString2(-231453859)) && IsDottedMember(member))
				result = true;
		}
		return result;
	}


	public RecordBase ParseBangType(string text)
	{
		int bang = text.IndexOf('!');
		string member = text.Substring(bang + 1).Trim();
		IntQuintet parts = ParseMemberParts(member);
		return new RangeValue(parts.GetFirst(), parts.GetSecond(), parts.GetThird(), parts.GetFourth(), parts.GetFifth(), recordFactory);
	}


	/// <summary>
	/// The shape-numbered sheet of IsPrefixedRef combined with a dotted member; the digits become
	/// the shapeId of a ShapeReferenceFormula, the tag 112 type for a nonzero shape id when version
	/// is above 5.
	/// </summary>
	private bool IsPrefixedType(string text)
	{
		bool result = false;
		int bang = text.IndexOf('!');
		if (bang != -1)
		{
			string sheet = text.Substring(0, bang).Trim();
			string member = text.Substring(bang + 1).Trim();
			if (sheet.StartsWith(StringTable.GetString2(-231414072)) && IsDottedMember(member) && sheet.Length > 6)
			{
				string number = sheet.Substring(6);
				if (DataConversionHelper.AllDecimalDigits(number))
					result = true;
			}
		}
		return result;
	}


	public RecordBase ParsePrefixedType(string text)
	{
		int bang = text.IndexOf('!');
		string sheet = text.Substring(0, bang).Trim();
		string member = text.Substring(bang + 1).Trim();
		IntQuintet parts = ParseMemberParts(member);
		int shapeId = ValueFormatter.ParseIntStrict(sheet.Substring(6));
		return new ShapeReferenceFormula(shapeId, parts.GetFirst(), parts.GetSecond(), parts.GetThird(), parts.GetFourth(), parts.GetFifth(), recordFactory);
	}


	/// <summary>
	/// Tag 118: the byte at offset + 15 is the type code, except that the value 1 sends the lookup
	/// to offset + 11 and the decoding to readerFactory instead of recordFactory.
	/// </summary>
	public RecordBase ReadDispatchOperand(byte[] data, int offset)
	{
		int typeCode = data[offset + 15];
		if (typeCode == 1)
		{
			typeCode = data[offset + 11];
			return ReadTypedOperand(data, offset, typeCode, (RecordFactory2)readerFactory);
		}
		return ReadTypedOperand(data, offset, typeCode, (RecordFactory2)recordFactory);
	}


	/// <summary>
	/// A type code is accepted when the factory supports it or when it is 255. The two bytes after
	/// the tag then pick the record, and the first rule that matches wins: (4,0) FormulaValue,
	/// (0,4) FormulaRecord, low bit of the first byte FormulaRecord, next bit VersionedBlock,
	/// second byte 1 FormulaRecord, second byte 2 VersionedBlock, else null. Example: (3,0) has the
	/// low bit set, so it gives FormulaRecord before the VersionedBlock test; (4,0) needs its own
	/// rule because neither low bit is set.
	/// </summary>
	public RecordBase ReadTypedOperand(byte[] data, int offset, int typeCode, RecordFactory2 factory)
	{
		if (factory.IsSupported(typeCode) || typeCode == 255)
		{
			if (data[offset + 1] == 4 && data[offset + 2] == 0)
				return new FormulaValue(data, offset, factory);
			if (data[offset + 1] == 0 && data[offset + 2] == 4)
				return new FormulaRecord(data, offset, factory);
			if ((data[offset + 1] & 1) == 1)
				return new FormulaRecord(data, offset, factory);
			if ((data[offset + 1] & 2) == 2)
				return new VersionedBlock(data, offset, factory);
			if (data[offset + 2] == 1)
				return new FormulaRecord(data, offset, factory);
			if (data[offset + 2] == 2)
				return new VersionedBlock(data, offset, factory);
		}
		return null;
	}


	/// <summary>
	/// Like IsBangType with a different sheet string; ParseBangMethod builds FormulaValue from the
	/// member parts, the type ReadTypedOperand makes for bytes (4,0).
	/// </summary>
	private bool IsBangMethod(string text)
	{
		bool result = false;
		int bang = text.IndexOf('!');
		if (bang != -1)
		{
			string sheet = text.Substring(0, bang).Trim();
			string member = text.Substring(bang + 1).Trim();
			if (sheet.Equals(StringTable.GetString2(-231436035)) && IsDottedMember(member))
				result = true;
		}
		return result;
	}


	public RecordBase ParseBangMethod(string text)
	{
		int bang = text.IndexOf('!');
		string member = text.Substring(bang + 1).Trim();
		IntQuintet parts = ParseMemberParts(member);
		return new FormulaValue(parts.GetFirst(), parts.GetSecond(), parts.GetThird(), parts.GetFourth(), parts.GetFifth(), recordFactory);
	}


	/// <summary>
	/// Needs a table prefix and a closing parenthesis. The inner text runs from index 7 up to the
	/// character before the final one, so the prefix is taken as seven characters wide: a
	/// 20-character token gives a 12-character inner string from index 7 to 18.
	/// </summary>
	private bool IsSignature(string text)
	{
		bool result = false;
		if (text.StartsWith(StringTable.GetString2(-231453869)) && text[text.Length - 1] == ')')
		{
			string inner = text.Substring(7, text.Length - 8).Trim();
			if (readerFactory.GetRecordTable().HasEntry(inner))
				result = true;
			else if (IsDottedMember(inner))
				result = true;
		}
		return result;
	}


	/// <summary>
	/// Checks the record table before the dotted-member form, the same order as IsSignature, so a
	/// name that fits both resolves through the table. Both branches take the shape id from the
	/// record readerFactory.CreateRecord returns; the table branch uses the first two stored
	/// indices.
	/// </summary>
	public RecordBase ParseSignature(string text)
	{
		IntQuintet parts;
		string inner = text.Substring(7, text.Length - 8).Trim();
		if (readerFactory.GetRecordTable().HasEntry(inner))
		{
			int[] indices = readerFactory.GetRecordTable().GetEntryIndices(inner);
			int shapeId = (int)readerFactory.CreateRecord().GetShape().ID;
			return new FormulaRecord(shapeId, indices[0], indices[1], readerFactory);
		}
		if (IsDottedMember(inner))
		{
			int shapeId = (int)readerFactory.CreateRecord().GetShape().ID;
			parts = ParseMemberParts(inner);
			return new FormulaRecord(shapeId, parts.GetFirst(), parts.GetSecond(), parts.GetThird(), parts.GetFourth(), parts.GetFifth(), recordFactory);
		}
		return null;
	}
}
