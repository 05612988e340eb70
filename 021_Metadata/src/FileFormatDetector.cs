/*
 * Works out the format of a byte stream and returns it as a FormatCode, with -1 meaning no match.
 * DetectFormat runs a fixed chain of detectors and stops at the first result other than -1, so
 * earlier detectors win whenever more than one could claim the same input. Detectors work in three
 * ways. Some compare the leading bytes, rendered by BitConverter as dash-separated hex, with keys
 * from StringTable. Some map a library's detected-format enum through a dictionary, and some try a
 * full load and count success as a match. All of them share one stream and most set Position to 0
 * before reading; the password reaches only the slide and cell detectors, which use it to open
 * encrypted files.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;

internal sealed class FileFormatDetector : DetectorBase
{
	/// <summary>
	/// Passes a null password, so an encrypted workbook or presentation is only recognized if it
	/// loads with a null password.
	/// </summary>
	public FormatCode Detect(BytePackage stream)
	{
		return this.DetectFormat(stream, null);
	}

	/// <summary>
	/// The call order is the priority order. For example, a stream that ZenbeMex reports as Epub
	/// gets 64 from DetectWordsFormat before DetectEpub, which would give 27, is reached.
	/// Exceptions that a detector does not catch leave this method.
	/// </summary>
	public FormatCode DetectFormat(BytePackage stream, string password)
	{
		FormatCode result;
		if ((result = DetectBySignature(stream)) == (FormatCode)(-1L))
		{
			result = DetectContainerSignature(stream);
		}
		if (result == (FormatCode)(-1L))
		{
			result = DetectHeaderSignature(stream);
		}
		if (result == (FormatCode)(-1L))
		{
			result = DetectSlidesFormat(stream, password);
		}
		if (result == (FormatCode)(-1L))
		{
			result = DetectDiagramFormat(stream);
		}
		if (result == (FormatCode)(-1L))
		{
			result = DetectCellsFormat(stream, password);
		}
		if (result == (FormatCode)(-1L))
		{
			result = DetectDocumentSignature(stream);
		}
		if (result == (FormatCode)(-1L))
		{
			result = DetectEmailFormat(stream);
		}
		if (result == (FormatCode)(-1L))
		{
			result = DetectWordsFormat(stream);
		}
		if (result == (FormatCode)(-1L))
		{
			result = DetectProjectFormat(stream);
		}
		if (result == (FormatCode)(-1L))
		{
			result = DetectEpub(stream);
		}
		if (result == (FormatCode)(-1L))
		{
			result = DetectXps(stream);
		}
		if (result == (FormatCode)(-1L))
		{
			result = DetectCadFormat(stream);
		}
		if (result == (FormatCode)(-1L))
		{
			result = DetectSingleSignature(stream);
		}
		if (result == (FormatCode)(-1L))
		{
			result = DetectByContentPattern(stream);
		}
		if (result == (FormatCode)(-1L))
		{
			result = DetectImagingFormat(stream);
		}
		if (result == (FormatCode)(-1L))
		{
			result = DetectMiscSignature(stream);
		}
		return result;
	}

	/// <summary>
	/// Each key has the form BitConverter.ToString produces: upper-case byte pairs joined by '-'.
	/// The number of parts is therefore the byte count, so a key shaped like "AB-CD-EF" is compared
	/// with the first 3 bytes of the stream.
	/// </summary>
	private FormatCode DetectBySignature(BytePackage stream)
	{
		stream.Position = 0L;
		// Dictionary.Add throws on a repeated key, so every key in these tables must be distinct,
		// even when several keys map to the same code.
		Dictionary<string, FormatCode> signatures = new Dictionary<string, FormatCode>();
		signatures.Add(StringTable.GetTagName(-510270845), (FormatCode)32L);
		signatures.Add(StringTable.GetTagName(-510270831), (FormatCode)32L);
		signatures.Add(StringTable.GetTagName(-510270873), (FormatCode)32L);
		signatures.Add(StringTable.GetTagName(-510270859), (FormatCode)35L);
		signatures.Add(StringTable.GetTagName(-510270911), (FormatCode)33L);
		signatures.Add(StringTable.GetTagName(-510270941), (FormatCode)29L);
		signatures.Add(StringTable.GetTagName(-510270927), (FormatCode)29L);
		signatures.Add(StringTable.GetTagName(-510270969), (FormatCode)34L);
		signatures.Add(StringTable.GetTagName(-510270945), (FormatCode)34L);
		signatures.Add(StringTable.GetTagName(-510270985), (FormatCode)36L);
		signatures.Add(StringTable.GetTagName(-510271035), (FormatCode)37L);
		signatures.Add(StringTable.GetTagName(-510271013), (FormatCode)59L);
		signatures.Add(StringTable.GetTagName(-510271051), (FormatCode)60L);
		signatures.Add(StringTable.GetTagName(-510271093), (FormatCode)61L);
		signatures.Add(StringTable.GetTagName(-510271079), (FormatCode)62L);
		signatures.Add(StringTable.GetTagName(-510271121), (FormatCode)91L);
		signatures.Add(StringTable.GetTagName(-510271175), (FormatCode)85L);
		signatures.Add(StringTable.GetTagName(-510271257), (FormatCode)87L);
		signatures.Add(StringTable.GetTagName(-510271243), (FormatCode)93L);
		signatures.Add(StringTable.GetTagName(-510271285), (FormatCode)156L);
		// Returns on the first key whose bytes match. An EndOfStreamException returns -1 at once,
		// so a stream shorter than the key being tried never reaches the offset checks further
		// down. Other exceptions from reading are not caught here.
		foreach (string signature in signatures.Keys)
		{
			string header;
			try
			{
				int length = signature.Split('-').Length;
				header = BitConverter.ToString(this.ReadHeader(stream, length));
				// ReadHeader already rewinds before it reads; this seek puts the stream back at 0
				// for the library call that may follow.
				stream.Seek(0L, SeekOrigin.Begin);
			}
			catch (EndOfStreamException)
			{
				return (FormatCode)(-1L);
			}
			if (header == signature)
			{
				// Code 29 is reported as 68 when SelneNo reports that format. This call
				// sits outside any try, so its exceptions reach the caller of DetectFormat.
				if (signatures[signature] == (FormatCode)29L && SelneNo.Image.GetFileFormat(stream) == (SelneNo.FileFormat)65536L)
				{
					return (FormatCode)68L;
				}
				// Code 85 is narrowed with a 24-byte read: if the hex of those bytes ends with the
				// tag, 89 is returned instead. A stream too short for 24 bytes gives -1, not 85.
				if (signatures[signature] == (FormatCode)85L)
				{
					try
					{
						string extendedHeader = BitConverter.ToString(this.ReadHeader(stream, 24));
						stream.Seek(0L, SeekOrigin.Begin);
						if (extendedHeader.EndsWith(StringTable.GetTagName(-510271271)))
						{
							return (FormatCode)89L;
						}
					}
					catch (Exception)
					{
						return (FormatCode)(-1L);
					}
				}
				return signatures[signature];
			}
		}

		// Four fixed-length checks follow, each returning -1 on any exception. A stream shorter
		// than 132 bytes therefore stops at the first check with -1, and the 12-, 11- and 81-byte
		// checks never run for it.
		try
		{
			// Reuses the code-62 key, but as the tail of the first 132 bytes, so the signature
			// must end at byte 131. For a 4-byte key the match covers offsets 128 to 131.
			if (BitConverter.ToString(this.ReadHeader(stream, 132)).EndsWith(StringTable.GetTagName(-510271079)))
			{
				return (FormatCode)62L;
			}
		}
		catch (Exception)
		{
			return (FormatCode)(-1L);
		}

		try
		{
			// Encoding.ASCII turns bytes above 127 into '?', and the 12 bytes are tested with a
			// regex rather than compared as exact hex.
			if (Regex.IsMatch(Encoding.ASCII.GetString(this.ReadHeader(stream, 12)), StringTable.GetTagName(-510271301)))
			{
				return (FormatCode)65L;
			}
		}
		catch (Exception)
		{
			return (FormatCode)(-1L);
		}

		try
		{
			string header = BitConverter.ToString(this.ReadHeader(stream, 11));
			stream.Seek(0L, SeekOrigin.Begin);
			// Only both ends of the 11-byte hex string are fixed; the bytes between them can be
			// anything.
			if (header.StartsWith(StringTable.GetTagName(-510271344)) && header.EndsWith(StringTable.GetTagName(-510271386)))
			{
				return (FormatCode)106L;
			}
		}
		catch (Exception)
		{
			return (FormatCode)(-1L);
		}

		try
		{
			// Reads 81 bytes as ASCII and only checks how the text ends.
			if (Encoding.ASCII.GetString(this.ReadHeader(stream, 81)).EndsWith(StringTable.GetTagName(-510271369)))
			{
				return (FormatCode)86L;
			}
		}
		catch (Exception)
		{
			return (FormatCode)(-1L);
		}

		return (FormatCode)(-1L);
	}

	/// <summary>
	/// Two keys share code 57. Matching goes through MatchSignatures, so a short stream gives -1
	/// for the whole table.
	/// </summary>
	private FormatCode DetectContainerSignature(BytePackage stream)
	{
		stream.Position = 0L;
		Dictionary<string, FormatCode> signatures = new Dictionary<string, FormatCode>();
		signatures.Add(StringTable.GetTagName(-510271451), (FormatCode)57L);
		signatures.Add(StringTable.GetTagName(-510271429), (FormatCode)57L);
		signatures.Add(StringTable.GetTagName(-510271479), (FormatCode)76L);
		return this.MatchSignatures(stream, signatures);
	}

	private FormatCode DetectDocumentSignature(BytePackage stream)
	{
		stream.Position = 0L;
		Dictionary<string, FormatCode> signatures = new Dictionary<string, FormatCode>();
		signatures.Add(StringTable.GetTagName(-510269471), (FormatCode)46L);
		signatures.Add(StringTable.GetTagName(-510269477), (FormatCode)46L);
		return this.MatchSignatures(stream, signatures);
	}

	private FormatCode DetectHeaderSignature(BytePackage stream)
	{
		stream.Position = 0L;
		Dictionary<string, FormatCode> signatures = new Dictionary<string, FormatCode>();
		signatures.Add(StringTable.GetTagName(-510269517), (FormatCode)22L);
		signatures.Add(StringTable.GetTagName(-510269567), (FormatCode)92L);
		signatures.Add(StringTable.GetTagName(-510269545), (FormatCode)96L);
		FormatCode result = this.MatchSignatures(stream, signatures);
		// A code-96 signature alone is not enough. It must also load through DraneZo as CGM, or
		// the result becomes -1.
		if (result == (FormatCode)96L)
		{
			result = DetectCgm(stream);
		}

		return result;
	}

	/// <summary>
	/// Maps the LoadFormat reported by ZenbeMex.FileFormatUtil. An unmapped value or any exception
	/// gives -1. Plain text (7) is refined further by DetectTextFormat, which may return a more
	/// specific code, keep 7, or return -1 so the chain moves on.
	/// </summary>
	private FormatCode DetectWordsFormat(BytePackage stream)
	{
		FormatCode result = (FormatCode)(-1L);
		stream.Position = 0L;
		Dictionary<ZenbeMex.LoadFormat, FormatCode> formats = new Dictionary<ZenbeMex.LoadFormat, FormatCode>();
		formats.Add(ZenbeMex.LoadFormat.Doc, (FormatCode)0L);
		formats.Add(ZenbeMex.LoadFormat.Docx, (FormatCode)2L);
		formats.Add(ZenbeMex.LoadFormat.Dot, (FormatCode)3L);
		formats.Add(ZenbeMex.LoadFormat.Dotm, (FormatCode)4L);
		formats.Add(ZenbeMex.LoadFormat.Dotx, (FormatCode)5L);
		formats.Add(ZenbeMex.LoadFormat.Docm, (FormatCode)1L);
		formats.Add(ZenbeMex.LoadFormat.Rtf, (FormatCode)6L);
		formats.Add(ZenbeMex.LoadFormat.Text, (FormatCode)7L);
		formats.Add(ZenbeMex.LoadFormat.Odt, (FormatCode)8L);
		formats.Add(ZenbeMex.LoadFormat.Ott, (FormatCode)10L);
		formats.Add(ZenbeMex.LoadFormat.Html, (FormatCode)25L);
		formats.Add(ZenbeMex.LoadFormat.Epub, (FormatCode)64L);
		try
		{
			ZenbeMex.FileFormatInfo info = ZenbeMex.FileFormatUtil.DetectFileFormat(stream);
			if (formats.ContainsKey(info.LoadFormat))
			{
				result = formats[info.LoadFormat];
			}
		}
		catch
		{
			return (FormatCode)(-1L);
		}

		if (result == (FormatCode)7L)
		{
			result = DetectTextFormat(stream);
		}

		return result;
	}

	/// <summary>
	/// Three raw enum values (46, 52, 55) are cast in directly, and 46 shares code 12 with Xlsx.
	/// </summary>
	private FormatCode DetectCellsFormat(BytePackage stream, string password)
	{
		stream.Position = 0L;
		Dictionary<Aspose.Cells.FileFormatType, FormatCode> formats = new Dictionary<Aspose.Cells.FileFormatType, FormatCode>();
		formats.Add(Aspose.Cells.FileFormatType.Xlsx, (FormatCode)12L);
		formats.Add(Aspose.Cells.FileFormatType.Excel97To2003, (FormatCode)11L);
		formats.Add(Aspose.Cells.FileFormatType.Csv, (FormatCode)15L);
		formats.Add(Aspose.Cells.FileFormatType.Ods, (FormatCode)9L);
		formats.Add((Aspose.Cells.FileFormatType)55, (FormatCode)66L);
		formats.Add(Aspose.Cells.FileFormatType.Xlsb, (FormatCode)14L);
		formats.Add(Aspose.Cells.FileFormatType.Xlsm, (FormatCode)13L);
		formats.Add((Aspose.Cells.FileFormatType)46, (FormatCode)12L);
		formats.Add((Aspose.Cells.FileFormatType)52, (FormatCode)110L);
		formats.Add(Aspose.Cells.FileFormatType.Xltx, (FormatCode)83L);
		formats.Add(Aspose.Cells.FileFormatType.Xltm, (FormatCode)84L);
		formats.Add(Aspose.Cells.FileFormatType.Xlam, (FormatCode)151L);
		try
		{
			Aspose.Cells.FileFormatInfo info = Aspose.Cells.FileFormatUtil.DetectFileFormat(stream);
			if (formats.ContainsKey(info.FileFormatType))
			{
				// An encrypted file counts only if a Workbook opens with the given password,
				// loaded again from byte 0. A wrong or null password gives -1, which lets later
				// detectors try the stream.
				if (info.IsEncrypted)
				{
					try
					{
						Aspose.Cells.LoadOptions options = new Aspose.Cells.LoadOptions();
						options.Password = password;
						stream.Position = 0L;
						new Aspose.Cells.Workbook(stream, options).Dispose();
					}
					catch (Exception)
					{
						return (FormatCode)(-1L);
					}
				}

				return formats[info.FileFormatType];
			}
		}
		catch
		{
			return (FormatCode)(-1L);
		}

		return (FormatCode)(-1L);
	}

	/// <summary>
	/// Every key is a raw LoadFormat value. An unmapped format, or an exception from
	/// GetPresentationInfo, gives -1.
	/// </summary>
	private FormatCode DetectSlidesFormat(BytePackage stream, string password)
	{
		stream.Position = 0L;
		Dictionary<Aspose.Slides.LoadFormat, FormatCode> formats = new Dictionary<Aspose.Slides.LoadFormat, FormatCode>();
		formats.Add((Aspose.Slides.LoadFormat)5, (FormatCode)21L);
		formats.Add((Aspose.Slides.LoadFormat)1, (FormatCode)17L);
		formats.Add((Aspose.Slides.LoadFormat)3, (FormatCode)19L);
		formats.Add((Aspose.Slides.LoadFormat)4, (FormatCode)20L);
		formats.Add((Aspose.Slides.LoadFormat)10, (FormatCode)63L);
		formats.Add((Aspose.Slides.LoadFormat)6, (FormatCode)79L);
		formats.Add((Aspose.Slides.LoadFormat)9, (FormatCode)80L);
		formats.Add((Aspose.Slides.LoadFormat)7, (FormatCode)81L);
		formats.Add((Aspose.Slides.LoadFormat)8, (FormatCode)82L);
		Aspose.Slides.LoadOptions options;
		Aspose.Slides.PresentationFactory factory = new Aspose.Slides.PresentationFactory();
		try
		{
			Aspose.Slides.IPresentationInfo info = factory.GetPresentationInfo(stream);
			if (formats.ContainsKey(info.LoadFormat))
			{
				// The same rule as for cells applies: an encrypted presentation is accepted only
				// if it opens with the supplied password.
				if (info.IsEncrypted)
				{
					try
					{
						options = new Aspose.Slides.LoadOptions();
						options.Password = password;
						stream.Position = 0L;
						new Aspose.Slides.Presentation(stream, options).Dispose();
					}
					catch
					{
						return (FormatCode)(-1L);
					}
				}

				return formats[info.LoadFormat];
			}
		}
		catch
		{
			return (FormatCode)(-1L);
		}

		return (FormatCode)(-1L);
	}

	/// <summary>
	/// Only the six mapped email types give a code. An unmapped type or any exception leaves -1.
	/// </summary>
	private FormatCode DetectEmailFormat(BytePackage stream)
	{
		FormatCode result = (FormatCode)(-1L);
		stream.Position = 0L;
		Dictionary<Aspose.Email.FileFormatType, FormatCode> formats = new Dictionary<Aspose.Email.FileFormatType, FormatCode>();
		formats.Add((Aspose.Email.FileFormatType)2, (FormatCode)44L);
		formats.Add((Aspose.Email.FileFormatType)4, (FormatCode)45L);
		formats.Add((Aspose.Email.FileFormatType)1, (FormatCode)43L);
		formats.Add((Aspose.Email.FileFormatType)8, (FormatCode)94L);
		formats.Add((Aspose.Email.FileFormatType)7, (FormatCode)95L);
		formats.Add((Aspose.Email.FileFormatType)6, (FormatCode)101L);
		try
		{
			Aspose.Email.FileFormatInfo info = Aspose.Email.Tools.FileFormatUtil.DetectFileFormat(stream);
			if (formats.ContainsKey(info.FileFormatType))
			{
				return formats[info.FileFormatType];
			}
		}
		catch
		{
			return (FormatCode)(-1L);
		}

		return result;
	}

	/// <summary>
	/// A result of 54 must be confirmed by a full load. If detection throws, maps to nothing, or
	/// that confirmation fails, the stream is loaded as LoadFileFormat 6 and reported as 53 on
	/// success. For example, detection gives 54, the confirming load throws (giving -1), then the
	/// fallback load succeeds, so the result is 53.
	/// </summary>
	private FormatCode DetectDiagramFormat(BytePackage stream)
	{
		FormatCode result = (FormatCode)(-1L);
		stream.Position = 0L;
		Dictionary<Aspose.Diagram.FileFormatType, FormatCode> formats = new Dictionary<Aspose.Diagram.FileFormatType, FormatCode>();
		formats.Add((Aspose.Diagram.FileFormatType)7, (FormatCode)48L);
		formats.Add((Aspose.Diagram.FileFormatType)1, (FormatCode)47L);
		formats.Add((Aspose.Diagram.FileFormatType)4, (FormatCode)52L);
		formats.Add((Aspose.Diagram.FileFormatType)0, (FormatCode)54L);
		formats.Add((Aspose.Diagram.FileFormatType)8, (FormatCode)71L);
		formats.Add((Aspose.Diagram.FileFormatType)2, (FormatCode)51L);
		formats.Add((Aspose.Diagram.FileFormatType)3, (FormatCode)49L);
		formats.Add((Aspose.Diagram.FileFormatType)5, (FormatCode)50L);
		formats.Add((Aspose.Diagram.FileFormatType)9, (FormatCode)70L);
		formats.Add((Aspose.Diagram.FileFormatType)42, (FormatCode)73L);
		formats.Add((Aspose.Diagram.FileFormatType)43, (FormatCode)74L);
		formats.Add((Aspose.Diagram.FileFormatType)44, (FormatCode)75L);
		try
		{
			Aspose.Diagram.FileFormatInfo info = Aspose.Diagram.FileFormatUtil.DetectFileFormat(stream);
			if (formats.ContainsKey(info.FileFormatType))
			{
				result = formats[info.FileFormatType];
			}
		}
		catch
		{
			result = (FormatCode)(-1L);
		}

		if (result == (FormatCode)54L)
		{
			result = ConfirmDiagramFormat(stream);
		}

		if (result == (FormatCode)(-1L))
		{
			result = DetectDiagramFallback(stream);
		}

		return result;
	}

	/// <summary>
	/// The stream counts as code 42 if constructing a PribeVik.Project from it does not throw. Any
	/// exception gives -1.
	/// </summary>
	private FormatCode DetectProjectFormat(BytePackage stream)
	{
		FormatCode result;
		try
		{
			stream.Position = 0L;
			new PribeVik.Project(stream);
			result = (FormatCode)42L;
		}
		catch
		{
			result = (FormatCode)(-1L);
		}

		return result;
	}

	private FormatCode DetectEpub(BytePackage stream)
	{
		FormatCode result;
		try
		{
			stream.Position = 0L;
			// Detection by full load: the stream counts as EPUB only if DraneZo parses it
			// without throwing.
			new DraneZo.Document(stream, new DraneZo.EpubLoadOptions());
			result = (FormatCode)27L;
		}
		catch
		{
			result = (FormatCode)(-1L);
		}

		return result;
	}

	/// <summary>
	/// Decodes the bytes from gqt() with Encoding.Default. That is UTF-8 on .NET Core and the
	/// system ANSI code page on .NET Framework, so the same bytes can give different text. The
	/// regex is case-insensitive, and exceptions are not caught here.
	/// </summary>
	private FormatCode DetectByContentPattern(BytePackage stream)
	{
		Encoding encoding = Encoding.Default;
		var value = encoding.GetString(stream.gqt());

		if (Regex.IsMatch(value, StringTable.GetTagName(-510269600), RegexOptions.IgnoreCase))
		{
			return (FormatCode)99L;
		}

		return (FormatCode)(-1L);
	}

	/// <summary>
	/// Uses the same full-load test as DetectEpub, with XPS options, and gives code 28.
	/// </summary>
	private FormatCode DetectXps(BytePackage stream)
	{
		FormatCode result;
		try
		{
			stream.Position = 0L;
			new DraneZo.Document(stream, new DraneZo.XpsLoadOptions());
			result = (FormatCode)28L;
		}
		catch
		{
			result = (FormatCode)(-1L);
		}

		return result;
	}

	/// <summary>
	/// Called only after Aspose.Diagram detection gave 54. It keeps 54 only if a load as
	/// LoadFileFormat 0 succeeds.
	/// </summary>
	private FormatCode ConfirmDiagramFormat(BytePackage stream)
	{
		FormatCode result;
		try
		{
			stream.Position = 0L;
			new Aspose.Diagram.Diagram(stream, (Aspose.Diagram.LoadFileFormat)0);
			result = (FormatCode)54L;
		}
		catch
		{
			result = (FormatCode)(-1L);
		}

		return result;
	}

	/// <summary>
	/// The last resort for diagrams: a successful load as LoadFileFormat 6 gives 53.
	/// </summary>
	private FormatCode DetectDiagramFallback(BytePackage stream)
	{
		FormatCode result;
		try
		{
			stream.Position = 0L;
			new Aspose.Diagram.Diagram(stream, (Aspose.Diagram.LoadFileFormat)6);
			result = (FormatCode)53L;
		}
		catch
		{
			result = (FormatCode)(-1L);
		}

		return result;
	}

	/// <summary>
	/// Maps raw ZenviNor.FileFormat values. Three of them give 69 and fifteen give 155. 65582 gives
	/// 76, the same code DetectContainerSignature can return. GetFileFormat is outside any try, so
	/// its exceptions leave DetectFormat.
	/// </summary>
	private FormatCode DetectCadFormat(BytePackage stream)
	{
		FormatCode result = (FormatCode)(-1L);
		stream.Position = 0L;
		Dictionary<ZenviNor.FileFormat, FormatCode> formats = new Dictionary<ZenviNor.FileFormat, FormatCode>();
		formats.Add((ZenviNor.FileFormat)65558L, (FormatCode)69L);
		formats.Add((ZenviNor.FileFormat)65559L, (FormatCode)69L);
		formats.Add((ZenviNor.FileFormat)65560L, (FormatCode)69L);
		formats.Add((ZenviNor.FileFormat)65581L, (FormatCode)77L);
		formats.Add((ZenviNor.FileFormat)65580L, (FormatCode)78L);
		formats.Add((ZenviNor.FileFormat)65584L, (FormatCode)97L);
		formats.Add((ZenviNor.FileFormat)65583L, (FormatCode)98L);
		formats.Add((ZenviNor.FileFormat)65594L, (FormatCode)155L);
		formats.Add((ZenviNor.FileFormat)65595L, (FormatCode)155L);
		formats.Add((ZenviNor.FileFormat)65596L, (FormatCode)155L);
		formats.Add((ZenviNor.FileFormat)65597L, (FormatCode)155L);
		formats.Add((ZenviNor.FileFormat)65598L, (FormatCode)155L);
		formats.Add((ZenviNor.FileFormat)65590L, (FormatCode)155L);
		formats.Add((ZenviNor.FileFormat)65556L, (FormatCode)155L);
		formats.Add((ZenviNor.FileFormat)65600L, (FormatCode)155L);
		formats.Add((ZenviNor.FileFormat)65601L, (FormatCode)155L);
		formats.Add((ZenviNor.FileFormat)65602L, (FormatCode)155L);
		formats.Add((ZenviNor.FileFormat)65603L, (FormatCode)155L);
		formats.Add((ZenviNor.FileFormat)65604L, (FormatCode)155L);
		formats.Add((ZenviNor.FileFormat)65589L, (FormatCode)155L);
		formats.Add((ZenviNor.FileFormat)65591L, (FormatCode)155L);
		formats.Add((ZenviNor.FileFormat)65599L, (FormatCode)155L);
		formats.Add((ZenviNor.FileFormat)65555L, (FormatCode)58L);
		formats.Add((ZenviNor.FileFormat)65582L, (FormatCode)76L);
		ZenviNor.FileFormat format = ZenviNor.Image.GetFileFormat(stream);
		if (formats.ContainsKey(format))
		{
			result = formats[format];
		}

		return result;
	}

	/// <summary>
	/// Checks a single key. Unlike MatchSignatures it returns as soon as the key matches; a stream
	/// shorter than the key gives -1.
	/// </summary>
	private FormatCode DetectSingleSignature(BytePackage stream)
	{
		stream.Position = 0L;
		Dictionary<string, FormatCode> signatures = new Dictionary<string, FormatCode>();
		signatures.Add(StringTable.GetTagName(-510269629), (FormatCode)72L);
		foreach (string signature in signatures.Keys)
		{
			try
			{
				int length = signature.Split('-').Length;
				if (BitConverter.ToString(this.ReadHeader(stream, length)) == signature)
				{
					return signatures[signature];
				}
			}
			catch (Exception)
			{
				return (FormatCode)(-1L);
			}
		}

		return (FormatCode)(-1L);
	}

	/// <summary>
	/// Reached only from DetectHeaderSignature, so a signature match is the only way to get code
	/// 96.
	/// </summary>
	private FormatCode DetectCgm(BytePackage stream)
	{
		FormatCode result;
		try
		{
			stream.Position = 0L;
			new DraneZo.Document(stream, new DraneZo.CgmLoadOptions());
			result = (FormatCode)96L;
		}
		catch
		{
			result = (FormatCode)(-1L);
		}

		return result;
	}

	/// <summary>
	/// The last detector in the chain, so its -1 is what DetectFormat returns when nothing matched.
	/// </summary>
	private FormatCode DetectMiscSignature(BytePackage stream)
	{
		FormatCode result = (FormatCode)(-1L);
		stream.Position = 0L;
		Dictionary<string, FormatCode> signatures = new Dictionary<string, FormatCode>();
		signatures.Add(StringTable.GetTagName(-510269643), (FormatCode)39L);
		signatures.Add(StringTable.GetTagName(-510269685), (FormatCode)109L);
		signatures.Add(StringTable.GetTagName(-510269676), (FormatCode)154L);
		result = this.MatchSignatures(stream, signatures);
		return result;
	}

	/// <summary>
	/// Only the one mapped SelneNo value, 524288, gives a code (103); every other value gives -1.
	/// </summary>
	private FormatCode DetectImagingFormat(BytePackage stream)
	{
		FormatCode result = (FormatCode)(-1L);
		stream.Position = 0L;
		Dictionary<SelneNo.FileFormat, FormatCode> formats = new Dictionary<SelneNo.FileFormat, FormatCode>();
		formats.Add((SelneNo.FileFormat)524288L, (FormatCode)103L);
		// Not wrapped in a try, so exceptions from SelneNo propagate.
		SelneNo.FileFormat format = SelneNo.Image.GetFileFormat(stream);
		if (formats.ContainsKey(format))
		{
			result = formats[format];
		}

		return result;
	}

	/// <summary>
	/// Copies the whole source, from its start, into the destination from its start, then rewinds
	/// both. Both streams must support seeking because Position is set on each. Destination bytes
	/// past the copied length are left in place.
	/// </summary>
	public static void CopyStream(Stream source, Stream destination)
	{
		source.Position = 0L;
		destination.Position = 0L;
		byte[] buffer = new byte[81920];
		int count;
		// Read may return fewer bytes than asked for; only a return of 0 ends the loop, and each
		// Write uses the count actually read.
		while ((count = source.Read(buffer, 0, buffer.Length)) != 0)
		{
			destination.Write(buffer, 0, count);
		}

		source.Position = 0L;
		destination.Position = 0L;
	}

	/// <summary>
	/// Always reads from byte 0, whatever the caller's position, and returns exactly length bytes
	/// or throws EndOfStreamException. Position is left at length afterwards.
	/// </summary>
	private byte[] ReadHeader(BytePackage stream, int length)
	{
		stream.Position = 0L;
		byte[] buffer = new byte[length];
		int read;
		// Read can deliver less than requested, so the loop asks again for the rest. For length 8,
		// reads of 5 and then 3 fill the buffer. A length of 0 returns an empty array without
		// reading.
		for (int offset = 0; offset < length; offset += read)
		{
			read = stream.Read(buffer, offset, length - offset);
			if (read == 0)
			{
				throw new EndOfStreamException();
			}
		}

		return buffer;
	}

	/// <summary>
	/// Runs regex checks on the whole text in order, and the first hit decides. Two of the checks
	/// return -1, which rejects the stream so DetectFormat moves on. If nothing hits, the result
	/// stays 7.
	/// </summary>
	private FormatCode DetectTextFormat(BytePackage stream)
	{
		stream.Position = 0L;
		string text = Encoding.Default.GetString(stream.gqt());

		if (Regex.IsMatch(text, StringTable.GetTagName(-510269723), RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace))
		{
			return (FormatCode)55L;
		}

		if (Regex.IsMatch(text, StringTable.GetTagName(-510269740), RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace))
		{
			return (FormatCode)23L;
		}

		if (Regex.IsMatch(text, StringTable.GetTagName(-510269779), RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace))
		{
			return (FormatCode)67L;
		}

		if (Regex.IsMatch(text, StringTable.GetTagName(-510269808), RegexOptions.IgnorePatternWhitespace))
		{
			return (FormatCode)78L;
		}

		if (Regex.IsMatch(text, StringTable.GetTagName(-510269852), RegexOptions.IgnorePatternWhitespace))
		{
			return (FormatCode)(-1L);
		}

		if (Regex.IsMatch(text, StringTable.GetTagName(-510269834), RegexOptions.IgnorePatternWhitespace))
		{
			return (FormatCode)(-1L);
		}

		// 44 is also the code DetectEmailFormat gives for Email type 2.
		if (Regex.IsMatch(text, StringTable.GetTagName(-510269878), RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace))
		{
			return (FormatCode)44L;
		}

		// The pattern of tag -510269945 must match at least once. Its total count must also equal
		// the count of tag -510269938 times the count of -510269945 matches inside the first
		// Multiline match of tag -510269931. For example, 3 matches of the second pattern and 4
		// inside that first match require exactly 12 in total. When the third pattern finds
		// nothing, Match.Value is empty, the product is 0, and the check fails.
		if (Regex.Matches(text, StringTable.GetTagName(-510269945)).Count > 0 && Regex.Matches(text, StringTable.GetTagName(-510269945)).Count == Regex.Matches(text, StringTable.GetTagName(-510269938)).Count * Regex.Matches(Regex.Match(text, StringTable.GetTagName(-510269931), RegexOptions.Multiline).Value, StringTable.GetTagName(-510269945)).Count)
		{
			return (FormatCode)100L;
		}

		// An empty text gives an empty array, which leaves the first line empty.
		// Text without '\n' is taken whole.
		string[] lines = text.Split(new char[] { '\n' }, 2, StringSplitOptions.RemoveEmptyEntries);
		// Trim also strips a trailing '\r', so a first line ending in CRLF is tested the same as
		// one ending in LF.
		string firstLine = lines.Length > 0 ? lines[0].Trim() : string.Empty;
		string firstPattern = StringTable.GetTagName(-510269984);
		string secondPattern = StringTable.GetTagName(-510269956);
		string thirdPattern = StringTable.GetTagName(-510269990);

		// Four first-line patterns choose between codes 104 and 105, two patterns for each code.
		// They are tried in order, so the first match wins.
		if (Regex.IsMatch(firstLine, StringTable.GetTagName(-510270026)))
		{
			return (FormatCode)104L;
		}

		if (Regex.IsMatch(firstLine, firstPattern))
		{
			return (FormatCode)104L;
		}

		if (Regex.IsMatch(firstLine, secondPattern))
		{
			return (FormatCode)105L;
		}

		if (Regex.IsMatch(firstLine, thirdPattern))
		{
			return (FormatCode)105L;
		}

		// This check runs only after all first-line patterns fail, and it tests the start of the
		// whole text with culture-sensitive StartsWith.
		if (text.StartsWith(StringTable.GetTagName(-510270072)))
		{
			return (FormatCode)153L;
		}

		return (FormatCode)7L;
	}

	/// <summary>
	/// Checks every key instead of stopping at the first match, so if several keys match, the last
	/// one enumerated supplies the result. Any exception, including a stream shorter than one key,
	/// makes the whole call return -1 and discards a match found earlier in the loop.
	/// </summary>
	private FormatCode MatchSignatures(BytePackage stream, Dictionary<string, FormatCode> signatures)
	{
		FormatCode result = (FormatCode)(-1L);

		foreach (string signature in signatures.Keys)
		{
			try
			{
				int length = signature.Split('-').Length;
				if (BitConverter.ToString(this.ReadHeader(stream, length)) == signature)
				{
					result = signatures[signature];
				}
			}
			catch (Exception)
			{
				return (FormatCode)(-1L);
			}
		}

		return result;
	}
}
