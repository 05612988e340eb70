/*
 * Reads entries from a ZIP-style byte stream, expanding compressed data, and supplies several CSS
 * value resolvers, XML readers and writers, and small helper types for layout and emit code.
 * ZipEntryReader scans local headers one by one and stores each entry's fields in a keyed
 * DataBuffer. ReadAllEntries reads the data of every entry, and DecryptEntry expands stored data
 * that is still compressed. The resolvers share one pattern: a static keyword registry filled
 * once, plus fixed kind, default value and enabled answers. RecordData parses XML attributes into
 * typed fields, and XmlEntryList turns its items back into an XML string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;

internal sealed class DefaultResolver2 : CodecBase
{
	/// <summary>
	/// Built once in the static constructor and returned by GetRegistry to every caller, so all
	/// instances share the same keyword table.
	/// </summary>
	private static Registry2<CssValue> registry;

	static DefaultResolver2()
	{
		DefaultResolver2.registry = new Registry2<CssValue>();
		DefaultResolver2.registry.guzc(StringTable5.Lookup(-844740210), Registry6.Defaults.emyp);
	}

	[SpecialName]
	public override string GetTypeName()
	{
		return StringTable5.Lookup(-844736566);
	}

	[SpecialName]
	public override ValueKind3 GetKind()
	{
		return ValueKind3.PaddingStart;
	}

	[SpecialName]
	public override bool IsEnabled()
	{
		return false;
	}

	public override CssValue GetDefaultValue()
	{
		return Registry6.Defaults.emxn;
	}

	public override Registry2<CssValue> GetRegistry()
	{
		return DefaultResolver2.registry;
	}

	/// <summary>
	/// Resolves the value in three steps. First it asks the context for the element's Display
	/// value; any of seven listed Display keywords makes the result a zero length. Next, if the
	/// style has no usable entry at index, it uses the element's PaddingLeft value. Only when both
	/// checks pass does the base class resolve the value.
	/// </summary>
	public override CssValue ResolveValue(Element6 element, ParseContext context, DataType2 dataType, CssStyleDeclaration style, CssValue value, int index)
	{
		CssValue result = context.eafy(element, dataType, context.eaft(ValueKind3.Display));
		if (result == Registry6.Defaults.enec || result == Registry6.Defaults.ened || result == Registry6.Defaults.enee || result == Registry6.Defaults.enef || result == Registry6.Defaults.enei || result == Registry6.Defaults.eneg || result == Registry6.Defaults.eneh)
		{
			// Seven keywords all lead to the same zero LengthValue3, so the declared value is
			// ignored for them.
			return new LengthValue3(0f, 5);
		}
		ElementRecord record = style.GetEntry(index);
		// Runs when the record is null or bbdk returns false; in either case the resolved
		// PaddingLeft value is used in place of this property's own value.
		if (record == null || !record.bbdk())
		{
			return context.eafy(element, dataType, context.eaft(ValueKind3.PaddingLeft));
		}
		return base.ResolveValue(element, context, dataType, style, value, index);
	}
}
internal sealed class ExtendedResolver : ColorKeywordBase
{
	/// <summary>
	/// Holds three keywords, one of them also returned by GetDefaultValue, so the default can
	/// always be found in the registry.
	/// </summary>
	private static Registry2<CssValue> registry;

	static ExtendedResolver()
	{
		ExtendedResolver.registry = new Registry2<CssValue>();
		ExtendedResolver.registry.guzc(StringTable5.Lookup(-844740210), Registry6.Defaults.emyp);
		ExtendedResolver.registry.guzc(StringTable5.Lookup(-844987631), Registry6.Defaults.eobn);
		ExtendedResolver.registry.guzc(StringTable5.Lookup(-844987610), Registry6.Defaults.eobo);
	}

	[SpecialName]
	public override string GetTypeName()
	{
		return StringTable5.Lookup(-844954414);
	}

	[SpecialName]
	public override ValueKind3 GetKind()
	{
		return ValueKind3.CaretColor;
	}

	[SpecialName]
	public override bool IsEnabled()
	{
		return true;
	}

	public override CssValue GetDefaultValue()
	{
		return Registry6.Defaults.eobo;
	}

	public override Registry2<CssValue> GetRegistry()
	{
		return ExtendedResolver.registry;
	}
}
internal sealed class FlagHolder5 : LayoutResult
{
	private bool flag;

	public bool GetFlag()
	{
		return this.flag;
	}

	public void SetFlag(bool value)
	{
		this.flag = value;
	}
}
internal sealed class RecordData
{
	private string text;

	private double scale;

	private double offset;

	private string label;

	private string code;

	internal string GetText()
	{
		return this.text;
	}

	internal void SetText(string value)
	{
		this.text = value;
	}

	internal double GetScale()
	{
		return this.scale;
	}

	internal void SetScale(double value)
	{
		this.scale = value;
	}

	internal double GetOffset()
	{
		return this.offset;
	}

	internal void SetOffset(double value)
	{
		this.offset = value;
	}

	internal string GetLabel()
	{
		return this.label;
	}

	internal void SetLabel(string value)
	{
		this.label = value;
	}

	internal string GetCode()
	{
		return this.code;
	}

	internal void SetCode(string value)
	{
		this.code = value;
	}

	/// <summary>
	/// Attributes are read before InnerText is stored. An attribute that fails to parse leaves its
	/// field at its initial value: 0 for the doubles, null for the strings.
	/// </summary>
	internal static RecordData Parse(XmlNode node)
	{
		RecordData record = new RecordData();
		RecordData.ReadAttributes(node, record);
		record.SetText(node.InnerText);
		return record;
	}

	private static void ReadAttributes(XmlNode node, RecordData record)
	{
		// Names are compared case-insensitively, and attributes with other names are ignored. If
		// the same name appears twice, the later value wins.
		foreach (XmlAttribute xmlAttribute in node.Attributes)
		{
			if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844883963), StringComparison.OrdinalIgnoreCase))
			{
				// AllowDecimalPoint with the invariant culture accepts "1.5" as 1.5, but a sign or
				// exponent makes parsing fail: "-1" leaves scale at 0.
				if (double.TryParse(xmlAttribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var result))
				{
					record.SetScale(result);
				}
			}
			else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844883955), StringComparison.OrdinalIgnoreCase))
			{
				if (double.TryParse(xmlAttribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var result2))
				{
					record.SetOffset(result2);
				}
			}
			else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844455377), StringComparison.OrdinalIgnoreCase))
			{
				record.SetLabel(xmlAttribute.Value);
			}
			else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844455374), StringComparison.OrdinalIgnoreCase))
			{
				record.SetCode(xmlAttribute.Value);
			}
		}
	}
}
internal abstract class ItemWriterBase : CommandBase5
{
	protected abstract int GetItemCount();

	/// <summary>
	/// Pushes a state that TryFinish pops later, so the two must be called as a pair. Between them
	/// it writes one pool string per item, as counted by GetItemCount, then one closing string.
	/// GetItemCount is called again on each loop pass.
	/// </summary>
	public override bool WriteContent(Element6 element, EmitContext context)
	{
		context.PushState(GroupKind.fbw);
		for (int i = 0; i < this.GetItemCount(); i++)
		{
			context.GetPool().ampx(context, StringTable5.Lookup(-844751025));
		}
		context.GetPool().ampx(context, StringTable5.Lookup(-844756260));
		return false;
	}

	public override bool TryFinish(Element6 element, EmitContext context)
	{
		context.PopAndRelease();
		return false;
	}

	public override CompareResult GetCategory(EmitContext context)
	{
		return CompareResult.emza;
	}

	public override CompareResult __nd0159486ec6ab4fadabc71af(EmitContext source, EmitContext target)
	{
		return CompareResult.emza;
	}

	[SpecialName]
	public override MarkValue __n54f9f9ddc6f96e31bbbce876()
	{
		return MarkValue.fkj;
	}

	/// <summary>
	/// Uses the same test as IsFlagged: if the target node has NodeFlags.Flagged set, the result is
	/// emza, otherwise emzb.
	/// </summary>
	public override CompareResult __nedb3161b0a9bd5f86c176a42(EmitContext source, EmitContext target)
	{
		if ((target.GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.Flagged) == NodeFlags.Flagged)
		{
			return CompareResult.emza;
		}
		return CompareResult.emzb;
	}

	public override CompareResult IsFlagged(EmitContext source, EmitContext target)
	{
		if ((target.GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.Flagged) == NodeFlags.Flagged)
		{
			return CompareResult.emza;
		}
		return CompareResult.emzb;
	}
}
internal sealed class ZipEntryReader : MemberAccessor
{
	/// <summary>
	/// The stream that all the read methods take bytes from in turn. It can be swapped through the
	/// accessor setter with id 105.
	/// </summary>
	public ByteStreamReader reader;

	public ZipEntryReader(ByteStreamReader reader)
	{
		ZipEntryReader.SetReader(this, reader);
	}

	protected static void SetReader(ZipEntryReader target, ByteStreamReader reader)
	{
		target.reader = reader;
	}

	public static LinkedPropertyBag<object> OpenEntries(ByteStreamReader reader)
	{
		ZipEntryReader entryReader = new ZipEntryReader(reader);
		return entryReader.ReadAllEntries();
	}

	/// <summary>
	/// When the entry is marked compressed, runs the dispatcher over the stored bytes into a buffer
	/// sized to the expected size. The result is accepted only if the status reports success, the
	/// bytes consumed equal the input length and the bytes produced equal the expected size;
	/// otherwise it throws with the entry name. It then clears the compressed mark, sets the
	/// compressed size to the size and stores the new bytes, so a second call just returns the
	/// data.
	/// </summary>
	public static ByteBuffer5 DecryptEntry(object entry)
	{
		if (ValueConverter2.cqac(ValueConverter2.cpzc(entry, StringTable5.Lookup(-843913539), 1742359681, true)))
		{
			DynamicDispatcher dispatcher = new DynamicDispatcher(new Tolerance<int>(-15, true));
			ByteBuffer5 value = ByteBuffer5.CreateEmpty((int)ValueConverter2.cpzd(entry, StringTable5.Lookup(-843913763), 1704429917, true));
			object status = dispatcher.__nfd0e4592bead9539613dc900((ByteBuffer5)ValueConverter2.cpzc(entry, StringTable5.Lookup(-844757998), 1113806378, true), 0, value, 0);
			dispatcher.Reset();
			if (!ValueConverter2.cqac(ValueConverter2.cpzc(status, StringTable5.Lookup(-843602835), 1114501250, true)) || (int)ValueConverter2.cpzd(status, StringTable5.Lookup(-845022312), 1269254998, true) != ((ByteBuffer5)ValueConverter2.cpzc(entry, StringTable5.Lookup(-844757998), 1113806378, true)).length || (int)ValueConverter2.cpzd(status, StringTable5.Lookup(-845013079), 1348037855, true) != (int)ValueConverter2.cpzd(entry, StringTable5.Lookup(-843913763), 1704429917, true))
			{
				throw ExceptionWrapper.Wrap(ValueConverter2.cqab(StringTable5.Lookup(-843910978), ValueConverter2.cpzx(ValueConverter2.cpzc(entry, StringTable5.Lookup(-844749187), 1648581351, true))));
			}
			ValueConverter2.cqac(ValueConverter2.cpze(entry, StringTable5.Lookup(-843913539), 1742359681, false));
			ValueConverter2.cpzf(entry, StringTable5.Lookup(-843927428), 197623819, (int)ValueConverter2.cpzd(entry, StringTable5.Lookup(-843913763), 1704429917, true));
			ValueConverter2.cpze(entry, StringTable5.Lookup(-844757998), 1113806378, value);
		}
		return (ByteBuffer5)ValueConverter2.cpzc(entry, StringTable5.Lookup(-844757998), 1113806378, true);
	}

	/// <summary>
	/// Reads two 16-bit words in turn: time first, then date. In the time word, hour is bits 11 to
	/// 15, minute bits 5 to 10 and seconds divided by two bits 0 to 4. For example, 27946 gives
	/// hour 13, minute 41 and half-seconds 10, which is 20 seconds. Month is passed one lower than
	/// stored, and the year field is added to 1980.
	/// </summary>
	public TimeStamp ReadDosDateTime()
	{
		int time = this.reader.ReadUInt16();
		int hour = (time >> 11) & 0x1F;
		int minute = (time >> 5) & 0x3F;
		int halfSeconds = time & 0x1F;
		int date = this.reader.ReadUInt16();
		int year = date >> 9;
		int month = (date >> 5) & 0xF;
		int day = date & 0x1F;
		return new TimeStamp(year + 1980, month - 1, day, hour, minute, halfSeconds << 1);
	}

	/// <summary>
	/// Takes the extra-field block length and reads records until it is used up. Each record has a
	/// 4-byte header of id and size, and the method throws if the header or the payload would
	/// overrun the remaining count. For example, with remaining 9 and a record of size 5, the loop
	/// reads 4 + 5 bytes, ends at 0 and returns one entry.
	/// </summary>
	public LinkedPropertyBag<object> ReadExtraFields(int remaining)
	{
		LinkedPropertyBag<object> result = new LinkedPropertyBag<object>();
		while (remaining > 0)
		{
			if (remaining < 4)
			{
				throw ExceptionWrapper.Wrap(StringTable5.Lookup(-843910821));
			}
			int headerId = this.reader.ReadUInt16();
			int size = this.reader.ReadUInt16();
			if (remaining - 4 < size)
			{
				throw ExceptionWrapper.Wrap(StringTable5.Lookup(-843910821));
			}
			// Header id 28789 gets its own layout: a version byte comes first. Any version other
			// than 1 is kept as raw bytes, with the version byte put back in front. Version 1
			// needs at least 5 bytes: a 4-byte int and then size minus 5 bytes of UTF-8 text.
			if (headerId == 28789)
			{
				if (size < 1)
				{
					throw ExceptionWrapper.Wrap(StringTable5.Lookup(-843910821));
				}
				int version = this.reader.__n39bc8c1261ceff4548e08509();
				if (version != 1)
				{
					MemoryBufferWriter writer = new MemoryBufferWriter();
					writer.ContentStream.WriteByte((byte)version);
					ByteBuffer5 buffer = this.reader.ReadBuffer(size - 1);
					writer.ContentStream.Write(buffer.data, 0, buffer.length);
					result.__ne748398b7438be7f4e29c173(KeyBase.bwtm(headerId, writer.TakeBytes()));
				}
				else
				{
					if (size < 5)
					{
						throw ExceptionWrapper.Wrap(StringTable5.Lookup(-843910821));
					}
					int crc = this.reader.ReadInt32();
					string value = this.reader.ReadBuffer(size - 5).ToUtf8String();
					result.__ne748398b7438be7f4e29c173(KeyBase.bwtn(value, crc));
				}
			}
			else
			{
				result.__ne748398b7438be7f4e29c173(KeyBase.bwtm(headerId, this.reader.ReadBuffer(size)));
			}
			remaining -= 4 + size;
		}
		return result;
	}

	/// <summary>
	/// Returns null when it meets either of two signatures, which ends the scan in ReadAllEntries.
	/// It throws on any signature other than these and the local header one. The header fields are
	/// read strictly in stored order, and the first 16-bit word read is discarded.
	/// </summary>
	public object ReadLocalHeader()
	{
		ByteStreamReader input = this.reader;
		int signature = input.ReadInt32();
		switch (signature)
		{
		case 33639248:
		case 101010256:
			return null;
		case 67324752:
		{
			input.ReadUInt16();
			int flags = input.ReadUInt16();
			bool isUtf8 = (flags & 0x800) != 0;
			// Mask 0xF7F1 lets through only flag bits 0x2, 0x4, 0x8 and 0x800; any other set bit
			// throws.
			if ((flags & 0xF7F1) != 0)
			{
				throw ExceptionWrapper.Wrap(ValueConverter2.cqab(StringTable5.Lookup(-843910892), ValueConverter2.cpzx(flags)));
			}
			int method = input.ReadUInt16();
			bool isCompressed = method != 0;
			// Only method 0 (stored) and method 8 are accepted; any other method throws.
			if (isCompressed && method != 8)
			{
				throw ExceptionWrapper.Wrap(ValueConverter2.cqab(StringTable5.Lookup(-843910869), ValueConverter2.cpzx(method)));
			}
			TimeStamp timeStamp = this.ReadDosDateTime();
			Tolerance<int> crc = new Tolerance<int>(input.ReadInt32(), true);
			int compressedSize = input.ReadInt32();
			int size = input.ReadInt32();
			// Sizes are read as signed ints, so values above int range come out negative. That is
			// an error unless flag bit 8 is set, which means the sizes are read again after the
			// data.
			if ((flags & 8) == 0 && (compressedSize < 0 || size < 0))
			{
				throw ExceptionWrapper.Wrap(ErrorCode2.fhzt);
			}
			int nameLength = input.ReadUInt16();
			int extraLength = input.ReadUInt16();
			string name = input.ReadString(nameLength, null);
			LinkedPropertyBag<object> extraFields = this.ReadExtraFields(extraLength);
			if (isUtf8)
			{
				extraFields.__n7f5427f59550b312972056f4(KeyBase.bwtk);
			}
			ByteBuffer5 data = null;
			// With flag bit 8 set, the crc is reset to default, so ReadAllEntries can tell that
			// the trailing sizes and crc must be read after the data.
			if ((flags & 8) != 0)
			{
				crc = default(Tolerance<int>);
			}
			// The integer keys here map the object slots to data, crc, name, time stamp,
			// compressed mark and extra fields, and the numeric slots to compressed size and size.
			// The other methods read and write the entry through these same keys.
			return new DataBuffer(new int[6] { 1113806378, 1280380019, 1648581351, 1715516585, 1742359681, 2135419177 }, new object[6] { data, crc.ctdt(), name, timeStamp, isCompressed, extraFields }, new int[2] { 197623819, 1704429917 }, new double[2] { compressedSize, size });
		}
		}
		throw ExceptionWrapper.Wrap(StringTable5.Lookup(-843910789));
	}

	/// <summary>
	/// Reads headers until ReadLocalHeader returns null. It reuses one 64 KiB buffer across all
	/// entries, allocating it the first time it is needed.
	/// </summary>
	public LinkedPropertyBag<object> ReadAllEntries()
	{
		LinkedPropertyBag<object> result = new LinkedPropertyBag<object>();
		ByteBuffer5 buffer = null;
		while (true)
		{
			object entry = this.ReadLocalHeader();
			if (entry == null)
			{
				break;
			}
			// Takes this branch when ctdq on the crc slot is false, the state that a header with
			// flag bit 8 produces. Here the data length is not known in advance, so compressed
			// data is inflated straight from the stream and the trailing fields are read
			// afterwards.
			if (!Tolerance<object>.ctds<int>(ValueConverter2.cpzc(entry, StringTable5.Lookup(-843918826), 1280380019, true)).ctdq)
			{
				if (ValueConverter2.cqac(ValueConverter2.cpzc(entry, StringTable5.Lookup(-843913539), 1742359681, true)))
				{
					int chunkSize = 65536;
					if (buffer == null)
					{
						buffer = ByteBuffer5.CreateEmpty(chunkSize);
					}
					MemoryBufferWriter writer = new MemoryBufferWriter();
					Inflater inflater = new Inflater(this.reader, new Tolerance<bool>(false, true), new Tolerance<bool>(false, true));
					int read;
					do
					{
						read = inflater.Inflate(buffer, 0, chunkSize);
						if (read < 0 || read > buffer.length)
						{
							throw ExceptionWrapper.Wrap(ErrorCode2.fhzt);
						}
						writer.ContentStream.Write(buffer.data, 0, read);
					}
					while (read >= chunkSize);
					ValueConverter2.cpze(entry, StringTable5.Lookup(-844757998), 1113806378, writer.TakeBytes());
				}
				else
				{
					ValueConverter2.cpze(entry, StringTable5.Lookup(-844757998), 1113806378, this.reader.ReadBuffer((int)ValueConverter2.cpzd(entry, StringTable5.Lookup(-843927428), 197623819, true)));
				}
				Tolerance<object>.ctds<int>(ValueConverter2.cpze(entry, StringTable5.Lookup(-843918826), 1280380019, this.reader.ReadInt32()));
				// If the first trailing int equals 134695760, it is skipped and the next int is
				// taken as the crc.
				if (ValueConverter2.cpzi(ValueConverter2.cpzc(entry, StringTable5.Lookup(-843918826), 1280380019, true), 134695760))
				{
					Tolerance<object>.ctds<int>(ValueConverter2.cpze(entry, StringTable5.Lookup(-843918826), 1280380019, this.reader.ReadInt32()));
				}
				ValueConverter2.cpzf(entry, StringTable5.Lookup(-843927428), 197623819, this.reader.ReadInt32());
				ValueConverter2.cpzf(entry, StringTable5.Lookup(-843913763), 1704429917, this.reader.ReadInt32());
				// Once inflated, the data is stored plain: compressed size is set equal to size
				// and the compressed mark is cleared, so DecryptEntry leaves the entry as it is.
				ValueConverter2.cpzf(entry, StringTable5.Lookup(-843927428), 197623819, (int)ValueConverter2.cpzd(entry, StringTable5.Lookup(-843913763), 1704429917, true));
				ValueConverter2.cqac(ValueConverter2.cpze(entry, StringTable5.Lookup(-843913539), 1742359681, false));
			}
			else
			{
				// When the header gave the crc and sizes, exactly the compressed-size bytes are
				// read and kept as they are. Any decompression is left to DecryptEntry.
				ValueConverter2.cpze(entry, StringTable5.Lookup(-844757998), 1113806378, this.reader.ReadBuffer((int)ValueConverter2.cpzd(entry, StringTable5.Lookup(-843927428), 197623819, true)));
			}
			result.__ne748398b7438be7f4e29c173(entry);
		}
		return result;
	}

	public override object __nccbf0bf152ed9c36c4ffae95(string name, int id, object value, bool flag)
	{
		if (id == 105)
		{
			this.reader = (ByteStreamReader)value;
			return value;
		}
		return base.__nccbf0bf152ed9c36c4ffae95(name, id, value, flag);
	}

	/// <summary>
	/// Id 105 returns the reader field itself. The other four ids return PropertyAccessor objects
	/// bound to this instance, and InvokeMethod maps those same ids to the four read methods.
	/// </summary>
	public override object GetField(string name, int id, bool flag1, bool flag2, bool flag3)
	{
		switch (id)
		{
		case 105:
			return this.reader;
		case 103536617:
			return new PropertyAccessor(this, StringTable5.Lookup(-843926122), 103536617);
		case 648014195:
			return new PropertyAccessor(this, StringTable5.Lookup(-843921992), 648014195);
		case 1237092601:
			return new PropertyAccessor(this, StringTable5.Lookup(-843919164), 1237092601);
		case 1269254998:
			return new PropertyAccessor(this, StringTable5.Lookup(-845022312), 1269254998);
		}
		return base.GetField(name, id, flag1, flag2, flag3);
	}

	public override object InvokeMethod(string name, int id, object[] args)
	{
		switch (id)
		{
		case 1269254998:
			return this.ReadAllEntries();
		case 103536617:
			return this.ReadLocalHeader();
		case 648014195:
			return this.ReadExtraFields(ValueConverter2.cpzl(args[0]));
		case 1237092601:
			return this.ReadDosDateTime();
		}
		return base.InvokeMethod(name, id, args);
	}

	public override void ListProperties(ElementList3<string> names)
	{
		names.Add(StringTable5.Lookup(-844723101));
		base.ListProperties(names);
	}
}
internal sealed class XmlEntryList : List<oqa>
{
	/// <summary>
	/// Each item adds an opening string, three optional text parts and four number parts, then two
	/// closing strings. Null text parts are left out completely. Text is escaped with
	/// SecurityElement.Escape, and numbers are formatted by XmlConvert, so the output does not
	/// depend on the current culture.
	/// </summary>
	public string ToXml()
	{
		StringBuilder stringBuilder = new StringBuilder(StringTable5.Lookup(-844872382));
		stringBuilder.Append(StringTable5.Lookup(-844872331));
		foreach (oqa entry in this)
		{
			stringBuilder.Append(StringTable5.Lookup(-844872206));
			if (entry.dvzu() != null)
			{
				stringBuilder.Append(StringTable5.Lookup(-844872311) + System.Security.SecurityElement.Escape(entry.dvzu()) + StringTable5.Lookup(-844872273));
			}
			stringBuilder.Append(StringTable5.Lookup(-844872124) + XmlConvert.ToString(entry.dwaa()) + StringTable5.Lookup(-844872090));
			if (entry.dvzw() != null)
			{
				stringBuilder.Append(StringTable5.Lookup(-844872185) + System.Security.SecurityElement.Escape(entry.dvzw()) + StringTable5.Lookup(-844872182));
			}
			stringBuilder.Append(StringTable5.Lookup(-844872164) + XmlConvert.ToString(entry.dvzq()) + StringTable5.Lookup(-844872138));
			stringBuilder.Append(StringTable5.Lookup(-844871985) + XmlConvert.ToString(entry.dvzs()) + StringTable5.Lookup(-844871970));
			stringBuilder.Append(StringTable5.Lookup(-844871956) + XmlConvert.ToString(entry.dvzo()) + StringTable5.Lookup(-844872059));
			if (entry.dvzy() != null)
			{
				stringBuilder.Append(StringTable5.Lookup(-844872035) + System.Security.SecurityElement.Escape(entry.dvzy()) + StringTable5.Lookup(-844872020));
			}
			stringBuilder.Append(StringTable5.Lookup(-844872006));
			stringBuilder.Append(StringTable5.Lookup(-844871855));
		}
		stringBuilder.Append(StringTable5.Lookup(-844871817));
		return stringBuilder.ToString();
	}
}
[Serializable]
internal sealed class SelectionBinder : BinaryRecord6
{
	private bool initialized;

	/// <summary>
	/// A new instance always has initialized false, so the constructor always runs Initialize once.
	/// </summary>
	public SelectionBinder()
	{
		if (!this.initialized)
		{
			this.Initialize();
			this.initialized = true;
		}
	}

	private void Initialize()
	{
		base.coxn = new Type[1] { typeof(ActionTypeBase) };
	}

	public override string GetName()
	{
		return StringTable5.Lookup(-844232422);
	}

	/// <summary>
	/// Peeks at the top of the stack without popping it and stores its value in the static
	/// BaseOffset, which every BinaryRecord6 shares. It always returns true.
	/// </summary>
	public override bool ThrowUnsupported(EvalStack stack)
	{
		BinaryRecord6.BaseOffset = stack.PeekAsIntValue().__n239081240f4a52041fe794af();
		return true;
	}
}
internal sealed class KeyedTarget<T0> : INameProvider where T0 : DocumentNode2
{
	private string name;

	private T0 target;

	/// <summary>
	/// A null target is rejected here, so GetTarget returns the value passed in unless the field is
	/// changed elsewhere.
	/// </summary>
	internal KeyedTarget(string name, T0 target)
	{
		if (target == null)
		{
			throw new ArgumentException(StringTable5.Lookup(-844207352));
		}
		this.name = name;
		this.target = target;
	}

	[SpecialName]
	public string GetName()
	{
		return this.name;
	}

	internal T0 GetTarget()
	{
		return this.target;
	}

	internal void SetTargetEnabled(bool enabled)
	{
		if (this.target != null)
		{
			DocumentNode2 node = this.target;
			node.__n3147cdbcc6712b6ebfdc755b(enabled);
		}
	}

	/// <summary>
	/// The first visitor call acts as a gate: only when it returns true is the target visited,
	/// followed by the second visitor call on this object.
	/// </summary>
	internal void Accept(IVisitor visitor)
	{
		if (visitor.__n7b4e020bd786dc5c9748d488(this))
		{
			if (this.target != null)
			{
				this.target.__n8d45fdb1f73ef778fcb18512(visitor);
			}
			visitor.__n15d4796b9ffb2a10aeffcbb1(this);
		}
	}

	internal void Release()
	{
		if (this.target != null)
		{
			this.target.blvw();
		}
	}

	public void Stop()
	{
		this.target.__n304008f24926558e39f94c06();
	}
}
internal sealed class PropertyBinding : ResourceBase
{
	/// <summary>
	/// Only stores the name and action and sets anct. OnAttached and OnDetached do nothing, so
	/// attaching or detaching changes no state.
	/// </summary>
	public PropertyBinding(string name, ActionBase3 action)
	{
		this.ancq = name;
		this.anco = action;
		this.anct = true;
	}

	public override void OnAttached(ActionBase3 action)
	{
	}

	public override void OnDetached()
	{
	}
}
