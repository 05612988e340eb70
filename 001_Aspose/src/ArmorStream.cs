/*
 * Wraps a binary stream and writes the bytes given to WriteByte as a text block. The block has a
 * begin line naming an object type chosen from the first byte, then header lines, a blank line,
 * the data as four table characters per three bytes with a line break every 64 characters, an
 * optional 24-bit checksum line and an end line. Headers live in a key-to-values dictionary filled
 * by the constructors, SetHeader, AddHeader and KeepOnlyCommentHeader, and they are read only when
 * the first data byte arrives, so they must be set before then. SetHashAlgorithms writes its
 * header at once and switches to pass-through mode, where bytes are copied unencoded with
 * line-start dash handling until EndHeaders. Dispose writes the held tail and the footer, then
 * resets state so a later byte opens a new block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Text;
using Aspose.Cells;

internal sealed class ArmorStream : WriteOnlyStream
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static readonly string VersionHeaderKey = StringTable.GetString(-301777279);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static readonly string MessageHeaderKey = StringTable.GetString(-301224213);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static readonly string HashHeaderKey = StringTable.GetString(-301777165);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static readonly string CharsetHeaderKey = StringTable.GetString(-301777176);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static readonly string PrimaryHeaderKey = StringTable.GetString(-301253215);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly string NewLine = Environment.NewLine;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly string BeginLinePrefix = StringTable.GetString(-301777192);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly string BeginLineSuffix = StringTable.GetString(-301777214);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly string EndLinePrefix = StringTable.GetString(-301777346);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly string EndLineSuffix = StringTable.GetString(-301777214);

	/// <summary>
	/// Lookup of 64 output bytes, indexed by the 6-bit values that EncodeBlock and EncodeFinal cut
	/// from each group of input bytes.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly byte[] EncodingTable = new byte[]
	{
		0x41, 0x42, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48, 0x49, 0x4A, 0x4B, 0x4C, 0x4D, 0x4E, 0x4F, 0x50, 0x51, 0x52, 0x53, 0x54,
		0x55, 0x56, 0x57, 0x58, 0x59, 0x5A, 0x61, 0x62, 0x63, 0x64, 0x65, 0x66, 0x67, 0x68, 0x69, 0x6A, 0x6B, 0x6C, 0x6D, 0x6E,
		0x6F, 0x70, 0x71, 0x72, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78, 0x79, 0x7A, 0x30, 0x31, 0x32, 0x33, 0x34, 0x35, 0x36, 0x37,
		0x38, 0x39, 0x2B, 0x2F,
	};

	/// <summary>
	/// Computed once, when the type is initialised, and used as the default value of
	/// PrimaryHeaderKey.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly string ProductVersionText = GetVersionText();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly System.IO.Stream output;

	/// <summary>
	/// Number of bytes held in buffer, 0 to 3; a full buffer is encoded only when the next byte
	/// arrives, so the last 1 to 3 bytes are always left for WriteFooter.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int bufferCount;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly byte[] buffer = new byte[3];

	/// <summary>
	/// Counts encoded 4-character groups so that WriteByte can break the line after every 16th
	/// group.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int groupCount;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Crc24Checksum checksum = new Crc24Checksum(); // the [optional CRC24] digest to compute (optional)

	/// <summary>
	/// Last byte copied in pass-through mode, used to treat a CR followed by LF as a single line
	/// break.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int previousByte;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool passThrough; // true is output will be passed through without modification or additions

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool dashEscapePending; // true if the current output char sequence follows the \r\n [not the dash] in the output so the last dash/minus should be dash-escaped

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool headersPending = true; // true until `WriteByte` was called and actual headers were written

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string objectType; // the currently output object type [or null if no object is currently being written to the stream]

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Dictionary<string, List<string>> headers;

	/// <summary>
	/// A null value removes the key; any other value replaces every value stored under the key with
	/// just this one.
	/// </summary>
	public void SetHeader(string key, string value)
	{
		if (value == null)
		{
			headers.Remove(key);
			return;
		}
		if (!headers.TryGetValue(key, out var list))
		{
			list = new List<string>(1);
			headers[key] = list;
		}
		else
		{
			list.Clear();
		}
		list.Add(value);
	}

	/// <summary>
	/// Appends a further value under the key, so repeated keys produce repeated header lines; the
	/// call is ignored if either argument is null.
	/// </summary>
	public void AddHeader(string key, string value)
	{
		if (value != null && key != null)
		{
			if (!headers.TryGetValue(key, out var list))
			{
				list = new List<string>(1);
				headers[key] = list;
			}
			list.Add(value);
		}
	}

	/// <summary>
	/// Keeps the list under PrimaryHeaderKey, if there is one, and drops every other header.
	/// </summary>
	public void KeepOnlyCommentHeader()
	{
		bool found = headers.TryGetValue(PrimaryHeaderKey, out var list);
		headers.Clear();
		if (found)
		{
			headers.Add(PrimaryHeaderKey, list);
		}
	}

	public ArmorStream(System.IO.Stream stream) : this(stream, true)
	{
	}

	public ArmorStream(System.IO.Stream stream, bool enableVersion)
	{
		output = stream;
		headers = new Dictionary<string, List<string>>();
		if (enableVersion)
		{
			SetHeader(PrimaryHeaderKey, ProductVersionText);
		}
	}

	public ArmorStream(System.IO.Stream stream, IDictionary<string, string> maps) : this(stream, maps, true)
	{
	}

	/// <summary>
	/// The version header is added only when maps has no PrimaryHeaderKey entry, so the later
	/// headers.Add calls cannot hit a duplicate key.
	/// </summary>
	public ArmorStream(System.IO.Stream stream, IDictionary<string, string> maps, bool enableVersion) : this(stream, (enableVersion && !maps.ContainsKey(PrimaryHeaderKey)))
	{
		foreach (KeyValuePair<string, string> item in maps)
		{
			headers.Add(item.Key, new List<string>(1) { item.Value });
		}
	}

	/// <summary>
	/// Chains to the one-argument constructor, then clears the version header it set and takes the
	/// option headers; the List instances are shared with options, not copied.
	/// </summary>
	internal ArmorStream(System.IO.Stream stream, ArmorOptions options) : this(stream)
	{
		if (!options.ChecksumEnabled)
		{
			checksum = null;
		}
		headers.Clear();
		foreach (KeyValuePair<string, List<string>> item in options.Headers)
		{
			headers[item.Key] = item.Value;
		}
	}

	/// <summary>
	/// Configuration object passed to the internal constructor: the headers to write and whether a
	/// checksum line is produced.
	/// </summary>
	public sealed class ArmorOptions
	{
		internal readonly Dictionary<string, List<string>> Headers = new Dictionary<string, List<string>>();
		internal bool ChecksumEnabled = true;

		internal ArmorOptions()
		{
		}
	}

	public static ArmorOptions CreateOptions()
	{
		return new ArmorOptions();
	}

	public void AddHashAlgorithm(HashKind kind)
	{
		SetHashAlgorithms(new HashKind[1] { kind });
	}

	/// <summary>
	/// Builds the complete header text in memory first, so an unsupported kind throws before
	/// anything is written to the output.
	/// </summary>
	public void SetHashAlgorithms(HashKind[] kinds)
	{
		// build calculators' name string
		string text = null;
		StringBuilder stringBuilder = new StringBuilder(StringTable.GetString(-301778752));
		stringBuilder.Append(NewLine);
		foreach (HashKind kind in kinds)
		{
			switch (kind)
			{
			case HashKind.MD5:
				text = StringTable.GetString(-301380335);
				break;
			case HashKind.Sha1:
				text = StringTable.GetString(-301380311);
				break;
			case HashKind.RipeMD160:
				text = StringTable.GetString(-301777284);
				break;
			case HashKind.MD2:
				text = StringTable.GetString(-301777300);
				break;
			case HashKind.Sha256:
				text = StringTable.GetString(-301380314);
				break;
			case HashKind.Sha384:
				text = StringTable.GetString(-301777318);
				break;
			case HashKind.Sha512:
				text = StringTable.GetString(-301426882);
				break;
			case HashKind.Sha224:
				text = StringTable.GetString(-301777323);
				break;
			case HashKind.Sha3_256:
			// The old and the current variant of each of these two kinds write the same name.
			case HashKind.Sha3_256_Old:
				text = StringTable.GetString(-301777344);
				break;
			case HashKind.Sha3_384:
				text = StringTable.GetString(-301776975);
				break;
			case HashKind.Sha3_512:
			case HashKind.Sha3_512_Old:
				text = StringTable.GetString(-301776990);
				break;
			case HashKind.Sha3_224:
				text = StringTable.GetString(-301777005);
				break;
			default:
				throw new IOException(StringTable.GetString(-301777012) + kind);
			}
			stringBuilder.Append(HashHeaderKey).Append(StringTable.GetString(-301394131)).AppendLine(text);
		}
		stringBuilder.AppendLine();
		WriteText(stringBuilder.ToString());
		// Bytes written from here on bypass encoding; dashEscapePending starts true because the
		// header text just written ends at the start of a line.
		passThrough = true;
		dashEscapePending = true;
		previousByte = 0;
	}

	/// <summary>
	/// Ends pass-through mode; the next WriteByte call starts the encoded block.
	/// </summary>
	public void EndHeaders()
	{
		passThrough = false;
	}

	/// <summary>
	/// Encodes the 1 to 3 bytes left at the end, filling unused output positions with pad byte
	/// 0x3D; for example, a single byte 0xFF gives indices 63 and 48 followed by two pad bytes.
	/// </summary>
	private static void EncodeFinal(System.IO.Stream stream, byte[] data, int count)
	{
		byte[] array = new byte[4];
		int num = data[0];
		array[0] = EncodingTable[(num >> 2) & 0x3F];
		switch (count)
		{
		case 1:
			array[1] = EncodingTable[(num << 4) & 0x3F];
			array[2] = 0x3D;
			array[3] = 0x3D;
			break;
		case 2:
		{
			int num2 = data[1];
			array[1] = EncodingTable[((num << 4) | (num2 >> 4)) & 0x3F];
			array[2] = EncodingTable[(num2 << 2) & 0x3F];
			array[3] = 0x3D;
			break;
		}
		case 3:
		{
			int num2 = data[1];
			int num3 = data[2];
			array[1] = EncodingTable[(num << 4 | ((num2 & 240) >> 4)) & 0x3F];
			array[2] = EncodingTable[((num2 & 0xF) << 2 | (num3 & 0xC0) >> 6) & 0x3F];
			array[3] = EncodingTable[num3 & 0x3F];
			break;
		}
		}
		stream.Write(array, 0, array.Length);
	}

	/// <summary>
	/// Splits three bytes into four 6-bit table indices; for example, 0x01, 0x02, 0x03 give indices
	/// 0, 16, 8 and 3.
	/// </summary>
	private static void EncodeBlock(System.IO.Stream stream, byte[] data)
	{
		int num = data[0];
		int num2 = data[1];
		int num3 = data[2];
		byte[] array = new byte[4];
		array[0] = EncodingTable[(num >> 2) & 0x3F];
		array[1] = EncodingTable[((num << 4) | (num2 >> 4)) & 0x3F];
		array[2] = EncodingTable[((num2 << 2) | (num3 >> 6)) & 0x3F];
		array[3] = EncodingTable[num3 & 0x3F];
		stream.Write(array, 0, array.Length);
	}

	public override void WriteByte(byte b)
	{
		if (passThrough)
		{
			output.WriteByte(b);
			if (dashEscapePending)
			{
				// Pending stays set only for the LF of a CR LF pair, so the check still applies to
				// the first byte after that pair.
				if (b != 10 || previousByte != 13)
				{
					dashEscapePending = false;
				}
				if (b == 45)
				{
					output.WriteByte(0x20);
					output.WriteByte(0x2D);
				}
			}
			// A CR, or an LF not preceded by CR, marks the start of a new line.
			if (b == 13 || (b == 10 && previousByte != 13))
			{
				dashEscapePending = true;
			}
			previousByte = b;
			return;
		}
		if (headersPending)
		{
			// With bit 0x40 set, the tag is the low six bits; otherwise it is bits 2 to 5. For
			// example, 0x99 has no 0x40 bit, 0x99 & 0x3F is 25, and 25 >> 2 gives tag 6.
			int tag = ((b & 0x40) != 0) ? (b & 0x3F) : ((b & 0x3F) >> 2);
			switch ((BlockKey)tag)
			{
			case BlockKey.PublicKey:
				objectType = StringTable.GetString(-301777107);
				break;
			case BlockKey.SecretKey:
				objectType = StringTable.GetString(-301777130);
				break;
			case BlockKey.Signature:
				objectType = StringTable.GetString(-301777026);
				break;
			default:
				objectType = StringTable.GetString(-301777042);
				break;
			}
			WriteText(BeginLinePrefix);
			WriteText(objectType);
			WriteText(BeginLineSuffix);
			WriteText(NewLine);

			// The primary header is written first and only its first value is used; the loop below
			// writes every value of all other keys, in dictionary order.
			if (headers.TryGetValue(PrimaryHeaderKey, out var list))
			{
				WriteHeaderLine(PrimaryHeaderKey, list[0]);
			}
			foreach (KeyValuePair<string, List<string>> item in headers)
			{
				var key = item.Key;
				if (key != PrimaryHeaderKey)
				{
					foreach (var item2 in item.Value)
					{
						WriteHeaderLine(key, item2);
					}
				}
			}
			// The blank line separates the headers from the encoded data.
			WriteText(NewLine);
			headersPending = false;
		}
		// The previous three bytes are encoded only now, once a further byte is known to follow.
		if (bufferCount == 3)
		{
			checksum?.Update(buffer, 0);
			EncodeBlock(output, buffer);
			bufferCount = 0;
			// Every 16 groups, which is 64 output characters, end a line.
			if ((++groupCount & 0xF) == 0)
			{
				WriteText(NewLine);
			}
		}
		buffer[bufferCount++] = b;
	}

	private static bool ContainsLineBreak(string text)
	{
		if (text != null)
		{
			if (text.IndexOf('\r') < 0)
			{
				return text.IndexOf('\n') >= 0;
			}
			return true;
		}
		return false;
	}

	private void WriteHeaderLine(string key, string value)
	{
		// A key or value with CR or LF would break the line-based header layout, so it is
		// rejected.
		if (ContainsLineBreak(key) || ContainsLineBreak(value))
		{
			throw new ArgumentException(StringTable.GetString(-301776937));
		}
		WriteText(key);
		WriteText(StringTable.GetString(-301394131));
		WriteText(value);
		WriteText(NewLine);
	}

	protected override void Dispose(bool disposing)
	{
		// The footer is written only if a begin line was written, that is, if at least one byte
		// reached encoding mode.
		if (disposing && objectType != null)
		{
			WriteFooter();
			objectType = null;
			headersPending = true;
		}
		base.Dispose(disposing);
	}

	private void WriteFooter()
	{
		// Complete blocks were added to the checksum in WriteByte; the leftover bytes are added
		// one at a time here before the final group is encoded.
		if (bufferCount > 0)
		{
			if (checksum != null)
			{
				for (int i = 0; i < bufferCount; i++)
				{
					checksum.Update(buffer[i]);
				}
			}
			EncodeFinal(output, buffer, bufferCount);
		}
		WriteText(NewLine);
		if (checksum != null)
		{
			output.WriteByte(0x3D);
			// The checksum value is converted into buffer and encoded as one 4-character group
			// after the 0x3D marker byte.
			ByteConverter2.ToBytes((uint)checksum.GetValue(), buffer);
			EncodeBlock(output, buffer);
			WriteText(NewLine);
		}
		WriteText(EndLinePrefix);
		WriteText(objectType);
		WriteText(EndLineSuffix);
		WriteText(NewLine);
		output.Flush();
		objectType = null;
		// Resetting these lets a later WriteByte call begin a new block with fresh begin and
		// header lines.
		headersPending = true;
	}

	private void WriteText(string text)
	{
		byte[] array = TextCodec2.GetBytes(text);
		output.Write(array, 0, array.Length);
	}

	private static string GetVersionText()
	{
		Assembly executingAssembly = Assembly.GetExecutingAssembly();
		AssemblyTitleAttribute customAttribute = executingAssembly.GetCustomAttribute<AssemblyTitleAttribute>();
		AssemblyInformationalVersionAttribute customAttribute2 = executingAssembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
		// If either assembly attribute is missing, a fixed fallback text is used instead of title
		// plus version.
		if (customAttribute == null || customAttribute2 == null)
		{
			return StringTable.GetString(-301777374);
		}
		return customAttribute.Title + StringTable.GetString(-301777403) + customAttribute2.InformationalVersion;
	}
}
