using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Aspose.Email.Storage.Mbox;
using Aspose.Zip.Gzip;
using Aspose.Zip.Tar;

/// <summary>
/// Detects the format of a document stream.
/// </summary>
internal sealed class FileFormatDetector : IStyleFactory
{
	/// <summary>
	/// Constructor for class FileFormatDetector.
	/// </summary>
	public FileFormatDetector()
	{
	}
	/// <summary>
	/// Returns type of document file.
	/// </summary>
	/// <param name="stream">Stream with document file.</param>
	/// <returns>Detected file format.</returns>
	public DetectedFormat CreateStyle(ReadOnlyMemoryStream stream)
	{
		return DetectFormat(stream, null);
	}
	/// <summary>
	/// Returns type of document file.
	/// </summary>
	/// <param name="stream">Stream with document file.</param>
	/// <param name="password">Document password.</param>
	/// <returns>Detected file format.</returns>
	public DetectedFormat DetectFormat(ReadOnlyMemoryStream stream, string password)
	{
		DetectedFormat format = DetectPrimary(stream);
		if (format == (DetectedFormat)(-1L))
		{
			format = DetectSpecialFormats(stream);
		}
		if (format == (DetectedFormat)(-1L))
		{
			format = DetectTextSignature(stream);
		}
		if (format == (DetectedFormat)(-1L))
		{
			format = DetectPresentation(stream, password);
		}
		if (format == (DetectedFormat)(-1L))
		{
			format = DetectDiagram(stream);
		}
		if (format == (DetectedFormat)(-1L))
		{
			format = DetectSpreadsheet(stream, password);
		}
		if (format == (DetectedFormat)(-1L))
		{
			format = DetectAuxiliarySignature(stream);
		}
		if (format == (DetectedFormat)(-1L))
		{
			format = DetectEmail(stream);
		}
		if (format == (DetectedFormat)(-1L))
		{
			format = DetectWordProcessing(stream);
		}
		if (format == (DetectedFormat)(-1L))
		{
			format = DetectProject(stream);
		}
		if (format == (DetectedFormat)(-1L))
		{
			format = DetectEpub(stream);
		}
		if (format == (DetectedFormat)(-1L))
		{
			format = DetectXps(stream);
		}
		if (format == (DetectedFormat)(-1L))
		{
			format = DetectImage(stream);
		}
		if (format == (DetectedFormat)(-1L))
		{
			format = DetectArchive(stream);
		}
		if (format == (DetectedFormat)(-1L))
		{
			format = DetectCad(stream);
		}
		if (format == (DetectedFormat)(-1L))
		{
			format = DetectNoteSignature(stream);
		}
		if (format == (DetectedFormat)(-1L))
		{
			format = DetectTextPattern(stream);
		}
		if (format == (DetectedFormat)(-1L))
		{
			format = DetectFinalSignature(stream);
		}
		return format;
	}
	/// <summary>
	/// Returns type of file detected by its leading bytes, root element, GZip content or text markers.
	/// </summary>
	/// <param name="stream">Stream with document file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectPrimary(ReadOnlyMemoryStream stream)
	{
		DetectedFormat byLeadingBytes = DetectByLeadingBytes(stream);
		if (byLeadingBytes != (DetectedFormat)(-1L))
		{
			return byLeadingBytes;
		}
		DetectedFormat byRootAttribute = DetectXmlRootAttribute(stream);
		if (byRootAttribute != (DetectedFormat)(-1L))
		{
			return byRootAttribute;
		}
		DetectedFormat byGzipContent = DetectGzipContent(stream);
		if (byGzipContent != (DetectedFormat)(-1L))
		{
			return byGzipContent;
		}
		DetectedFormat byTextMarkers = DetectTextMarkers(stream);
		if (byTextMarkers != (DetectedFormat)(-1L))
		{
			return byTextMarkers;
		}
		return (DetectedFormat)(-1L);
	}
	/// <summary>
	/// Returns type of file detected by its signature.
	/// </summary>
	/// <param name="stream">Stream with document file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectFinalSignature(ReadOnlyMemoryStream stream)
	{
		stream.Position = 0L;
		Dictionary<string, DetectedFormat> dictionary = new Dictionary<string, DetectedFormat>();
		dictionary.Add(StringResolver.Resolve(-1069168817), (DetectedFormat)162L);
		return DetectBySignatures(stream, dictionary);
	}
	/// <summary>
	/// Returns type of file detected by its leading bytes.
	/// </summary>
	/// <param name="stream">Stream with document file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectByLeadingBytes(ReadOnlyMemoryStream stream)
	{
		stream.Position = 0L;
		Dictionary<string, DetectedFormat> dictionary = new Dictionary<string, DetectedFormat>();
		dictionary.Add(StringResolver.Resolve(-1069168783), (DetectedFormat)33L);
		dictionary.Add(StringResolver.Resolve(-1069168889), (DetectedFormat)33L);
		dictionary.Add(StringResolver.Resolve(-1069168875), (DetectedFormat)33L);
		dictionary.Add(StringResolver.Resolve(-1069168837), (DetectedFormat)33L);
		dictionary.Add(StringResolver.Resolve(-1069168951), (DetectedFormat)33L);
		dictionary.Add(StringResolver.Resolve(-1069168929), (DetectedFormat)33L);
		dictionary.Add(StringResolver.Resolve(-1069168915), (DetectedFormat)36L);
		dictionary.Add(StringResolver.Resolve(-1069168903), (DetectedFormat)34L);
		dictionary.Add(StringResolver.Resolve(-1069168997), (DetectedFormat)30L);
		dictionary.Add(StringResolver.Resolve(-1069168983), (DetectedFormat)30L);
		dictionary.Add(StringResolver.Resolve(-1069168961), (DetectedFormat)35L);
		dictionary.Add(StringResolver.Resolve(-1069169081), (DetectedFormat)35L);
		dictionary.Add(StringResolver.Resolve(-1069169041), (DetectedFormat)37L);
		dictionary.Add(StringResolver.Resolve(-1069169027), (DetectedFormat)38L);
		dictionary.Add(StringResolver.Resolve(-1069169147), (DetectedFormat)170L);
		dictionary.Add(StringResolver.Resolve(-1069169107), (DetectedFormat)60L);
		dictionary.Add(StringResolver.Resolve(-1069155889), (DetectedFormat)61L);
		dictionary.Add(StringResolver.Resolve(-1069155875), (DetectedFormat)62L);
		dictionary.Add(StringResolver.Resolve(-1069155869), (DetectedFormat)63L);
		dictionary.Add(StringResolver.Resolve(-1069155855), (DetectedFormat)92L);
		dictionary.Add(StringResolver.Resolve(-1069156029), (DetectedFormat)86L);
		dictionary.Add(StringResolver.Resolve(-1069155975), (DetectedFormat)88L);
		dictionary.Add(StringResolver.Resolve(-1069156081), (DetectedFormat)94L);
		dictionary.Add(StringResolver.Resolve(-1069156067), (DetectedFormat)159L);
		foreach (string signature in dictionary.Keys)
		{
			int length = signature.Split('-').Length;
			string header = string.Empty;
			try
			{
				header = BitConverter.ToString(ReadBytes(stream, length));
			}
			catch (EndOfStreamException)
			{
			}
			stream.Seek(0L, SeekOrigin.Begin);
			if (header == signature)
			{
				if (dictionary[signature] == (DetectedFormat)30L && SelneNo.Image.GetFileFormat(stream) == (SelneNo.FileFormat)65536L)
				{
					return (DetectedFormat)69L;
				}
				if (dictionary[signature] == (DetectedFormat)86L)
				{
					string extendedHeader = BitConverter.ToString(ReadBytes(stream, 24));
					stream.Seek(0L, SeekOrigin.Begin);
					if (extendedHeader.EndsWith(StringResolver.Resolve(-1069156061)))
					{
						return (DetectedFormat)90L;
					}
				}
				if (dictionary[signature] == (DetectedFormat)34L)
				{
					string content = ReadAscii(stream, 10000, false);
					stream.Seek(0L, SeekOrigin.Begin);
					if (content.Contains(StringResolver.Resolve(-1069156147)) && content.Contains(StringResolver.Resolve(-1069156134)))
					{
						return (DetectedFormat)178L;
					}
				}
				return dictionary[signature];
			}
		}
		try
		{
			if (BitConverter.ToString(ReadBytes(stream, 132)).EndsWith(StringResolver.Resolve(-1069155869)))
			{
				return (DetectedFormat)63L;
			}
		}
		catch (Exception)
		{
		}
		try
		{
			if (Regex.IsMatch(Encoding.ASCII.GetString(ReadBytes(stream, 12)), StringResolver.Resolve(-1069156137)))
			{
				return (DetectedFormat)66L;
			}
		}
		catch (Exception)
		{
		}
		try
		{
			string shortHeader = BitConverter.ToString(ReadBytes(stream, 11));
			stream.Seek(0L, SeekOrigin.Begin);
			if (shortHeader.StartsWith(StringResolver.Resolve(-1069156100)) && shortHeader.EndsWith(StringResolver.Resolve(-1069156222)))
			{
				return (DetectedFormat)111L;
			}
		}
		catch (Exception)
		{
			return (DetectedFormat)(-1L);
		}
		try
		{
			if (Encoding.ASCII.GetString(ReadBytes(stream, 90)).EndsWith(StringResolver.Resolve(-1069156205)))
			{
				return (DetectedFormat)165L;
			}
		}
		catch (Exception)
		{
		}
		try
		{
			if (Encoding.ASCII.GetString(ReadBytes(stream, 81)).EndsWith(StringResolver.Resolve(-1069156264)))
			{
				return (DetectedFormat)87L;
			}
		}
		catch (Exception)
		{
			return (DetectedFormat)(-1L);
		}
		return (DetectedFormat)(-1L);
	}
	/// <summary>
	/// Returns type of text-based file detected by markers in its first lines.
	/// </summary>
	/// <param name="stream">Stream with document file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectTextMarkers(ReadOnlyMemoryStream stream)
	{
		stream.Position = 0L;
		int num = 0;
		string line;
		bool flag = false;
		bool flag2 = false;
		StreamReader streamReader = new StreamReader(stream);
		while (num < 1000 && !streamReader.EndOfStream)
		{
			line = streamReader.ReadLine();
			if (line != null)
			{
				if (num == 0 && !line.Contains(StringResolver.Resolve(-1069156338)))
				{
					return (DetectedFormat)(-1L);
				}
				if (line.Contains(StringResolver.Resolve(-1069156324)))
				{
					flag = true;
				}
				if (line.Contains(StringResolver.Resolve(-1069156320)))
				{
					flag2 = true;
				}
				num++;
			}
		}
		if (!flag || !flag2)
		{
			return (DetectedFormat)(-1L);
		}
		return (DetectedFormat)175L;
	}
	/// <summary>
	/// Returns type of file packed into a GZip archive.
	/// </summary>
	/// <param name="stream">Stream with archive file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectGzipContent(ReadOnlyMemoryStream stream)
	{
		stream.Position = 0L;
		if (DetectCompressed(stream) == (DetectedFormat)157L)
		{
			stream.Position = 0L;
			try
			{
				using (Stream gzipStream = new GzipArchive(stream, false).Open())
				using (MemoryStream memoryStream = new MemoryStream())
				{
					byte[] array = new byte[8192];
					int length;
					while (0 < (length = gzipStream.Read(array, 0, array.Length)))
					{
						memoryStream.Write(array, 0, length);
					}
					memoryStream.Position = 0L;
					using (ReadOnlyMemoryStream content = new ReadOnlyMemoryStream(memoryStream))
					{
						DetectedFormat format = DetectByLeadingBytes(content);
						if (format == (DetectedFormat)61L)
						{
							return (DetectedFormat)172L;
						}
						if (format == (DetectedFormat)62L)
						{
							return (DetectedFormat)173L;
						}
						if (DetectXml(content.ToBytes()) == (DetectedFormat)56L)
						{
							return (DetectedFormat)169L;
						}
					}
				}
			}
			catch
			{
				return (DetectedFormat)(-1L);
			}
		}
		return (DetectedFormat)(-1L);
	}
	/// <summary>
	/// Returns type of XML file detected by an attribute of its root element.
	/// </summary>
	/// <param name="stream">Stream with XML file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectXmlRootAttribute(ReadOnlyMemoryStream stream)
	{
		stream.Position = 0L;
		try
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(stream);
			if (xmlDocument.DocumentElement.Attributes[StringResolver.Resolve(-1069156300)]?.Value == StringResolver.Resolve(-1069156264))
			{
				return (DetectedFormat)166L;
			}
		}
		catch
		{
			return (DetectedFormat)(-1L);
		}
		return (DetectedFormat)(-1L);
	}
	/// <summary>
	/// Returns type of file detected by plotter commands, line patterns, ZIP entries or signatures.
	/// </summary>
	/// <param name="stream">Stream with document file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectSpecialFormats(ReadOnlyMemoryStream stream)
	{
		stream.Position = 0L;
		Dictionary<string, DetectedFormat> dictionary = new Dictionary<string, DetectedFormat>();
		dictionary.Add(StringResolver.Resolve(-1069155362), (DetectedFormat)59L);
		dictionary.Add(StringResolver.Resolve(-1069155348), (DetectedFormat)58L);
		dictionary.Add(StringResolver.Resolve(-1069155342), (DetectedFormat)58L);
		dictionary.Add(StringResolver.Resolve(-1069155456), (DetectedFormat)77L);
		DetectedFormat format = DetectHpgl(stream);
		if (format == (DetectedFormat)(-1L))
		{
			format = DetectHeaderMarker(stream);
		}
		if (format == (DetectedFormat)(-1L))
		{
			format = DetectLinePattern(stream);
		}
		if (format == (DetectedFormat)(-1L))
		{
			format = DetectFixedColumnRecords(stream);
		}
		if (format == (DetectedFormat)(-1L))
		{
			format = DetectZipEntryContent(stream);
		}
		if (format == (DetectedFormat)(-1L))
		{
			return DetectBySignatures(stream, dictionary);
		}
		return format;
	}
	/// <summary>
	/// Returns type of ZIP-based file detected by the content of a known entry.
	/// </summary>
	/// <param name="stream">Stream with archive file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectZipEntryContent(ReadOnlyMemoryStream stream)
	{
		stream.Position = 0L;
		if (DetectCompressed(stream) == (DetectedFormat)40L)
		{
			stream.Position = 0L;
			foreach (Aspose.Zip.ArchiveEntry entry in new Aspose.Zip.Archive(stream).Entries)
			{
				if (!Path.GetFileName(entry.Name).Equals(StringResolver.Resolve(-1069155416), StringComparison.InvariantCultureIgnoreCase))
				{
					continue;
				}
				using (Stream entryStream = entry.Open())
				{
					if (ReadToEnd(entryStream, null, false).Contains(StringResolver.Resolve(-1069155395)))
					{
						return (DetectedFormat)171L;
					}
				}
			}
		}
		return (DetectedFormat)(-1L);
	}
	/// <summary>
	/// Returns content of a specified stream.
	/// </summary>
	/// <param name="stream">The stream.</param>
	/// <param name="encoding">The character encoding to use.</param>
	/// <param name="rewind">if set to true the stream current position will be set to beginning.</param>
	/// <returns>
	/// The content of a specified stream.
	/// </returns>
	private string ReadToEnd(Stream stream, Encoding encoding, bool rewind)
	{
		if (rewind)
		{
			stream.Position = 0L;
		}
		return new StreamReader(stream, (encoding != null) ? encoding : Encoding.UTF8).ReadToEnd();
	}
	/// <summary>
	/// Returns type of file made of fixed 80-column records.
	/// </summary>
	/// <param name="stream">Stream with document file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectFixedColumnRecords(ReadOnlyMemoryStream stream)
	{
		stream.Position = 0L;
		DetectedFormat result = (DetectedFormat)(-1L);
		int num = 0;
		StreamReader streamReader = new StreamReader(stream);
		string text = string.Empty;
		while (num < 1000 && !streamReader.EndOfStream)
		{
			if (!string.IsNullOrEmpty(text) && text.Length != 80)
			{
				break;
			}
			if (!string.IsNullOrEmpty(text) && text[72] == 'S')
			{
				result = (DetectedFormat)103L;
				break;
			}
			text = streamReader.ReadLine();
			num++;
		}
		return result;
	}
	/// <summary>
	/// Returns type of file whose line matches a known pattern.
	/// </summary>
	/// <param name="stream">Stream with document file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectLinePattern(ReadOnlyMemoryStream stream)
	{
		stream.Position = 0L;
		int num = 0;
		DetectedFormat result = (DetectedFormat)(-1L);
		string text = StringResolver.Resolve(-1069155495);
		StreamReader streamReader = new StreamReader(stream);
		string text2 = string.Empty;
		while (num < 1000 && !streamReader.EndOfStream)
		{
			text2 = streamReader.ReadLine();
			num++;
			if (!string.IsNullOrEmpty(text2) && Regex.IsMatch(text2, text))
			{
				result = (DetectedFormat)100L;
				break;
			}
		}
		stream.Position = 0L;
		return result;
	}
	/// <summary>
	/// Returns type of file with a known marker in its first bytes.
	/// </summary>
	/// <param name="stream">Stream with document file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectHeaderMarker(ReadOnlyMemoryStream stream)
	{
		if (ReadAscii(stream, 100, false).Contains(StringResolver.Resolve(-1069155582)))
		{
			return (DetectedFormat)99L;
		}
		return (DetectedFormat)(-1L);
	}
	/// <summary>
	/// Detects HPGL and HPGL/2 file formats.
	/// </summary>
	/// <param name="stream">Stream with HPGL or HPGL/2 file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectHpgl(ReadOnlyMemoryStream stream)
	{
		stream.Position = 0L;
		int num = 1000;
		bool flag = false;
		byte[] array = new byte[num];
		while (stream.Read(array, 0, num) > 0)
		{
			string text = BitConverter.ToString(array);
			byte[] array2 = new byte[2] { 27, 37 };
			byte[] array3 = new byte[3] { 27, 37, 45 };
			if ((text.StartsWith(BitConverter.ToString(array2)) && array[3] >= 48 && array[3] <= 51 && array[4] == 66) || (text.StartsWith(BitConverter.ToString(array3)) && array[4] >= 48 && array[4] <= 51 && array[5] == 66))
			{
				return (DetectedFormat)98L;
			}
			byte[] array4 = new byte[3] { 27, 46, 89 };
			byte[] bytes = new byte[3] { 27, 46, 40 };
			if (text.StartsWith(BitConverter.ToString(array4)) || text.StartsWith(BitConverter.ToString(bytes)))
			{
				return (DetectedFormat)98L;
			}
			string text2 = Encoding.Default.GetString(array, 0, num).Replace(StringResolver.Resolve(-1069163763), string.Empty).Replace(StringResolver.Resolve(-1069155553), string.Empty);
			if (text2.Contains(StringResolver.Resolve(-1069155561)) || text2.Contains(StringResolver.Resolve(-1069155550)) || text2.Contains(StringResolver.Resolve(-1069155522)) || text2.Contains(StringResolver.Resolve(-1069155639)))
			{
				return (DetectedFormat)98L;
			}
			byte[] bytes2 = new byte[13]
			{
				27, 37, 45, 49, 50, 51, 52, 53, 88, 64,
				80, 74, 76
			};
			if (text.Contains(BitConverter.ToString(bytes2)))
			{
				flag = true;
			}
			if (flag && Regex.IsMatch(text2, StringResolver.Resolve(-1069155643), RegexOptions.IgnoreCase))
			{
				return (DetectedFormat)98L;
			}
		}
		return (DetectedFormat)(-1L);
	}
	/// <summary>
	/// Returns type of file detected by its signature.
	/// </summary>
	/// <param name="stream">Стрим с документом.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectAuxiliarySignature(ReadOnlyMemoryStream stream)
	{
		stream.Position = 0L;
		Dictionary<string, DetectedFormat> dictionary = new Dictionary<string, DetectedFormat>();
		dictionary.Add(StringResolver.Resolve(-1069155592), (DetectedFormat)47L);
		return DetectBySignatures(stream, dictionary);
	}
	/// <summary>
	/// Returns type of file detected by its signature; CGM candidates are verified by loading.
	/// </summary>
	/// <param name="stream">Stream with document file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectTextSignature(ReadOnlyMemoryStream stream)
	{
		stream.Position = 0L;
		Dictionary<string, DetectedFormat> dictionary = new Dictionary<string, DetectedFormat>();
		dictionary.Add(StringResolver.Resolve(-1069155678), (DetectedFormat)23L);
		dictionary.Add(StringResolver.Resolve(-1069155664), (DetectedFormat)93L);
		dictionary.Add(StringResolver.Resolve(-1069155770), (DetectedFormat)97L);
		DetectedFormat format = DetectBySignatures(stream, dictionary);
		if (format == (DetectedFormat)97L)
		{
			format = DetectCgm(stream);
		}
		return format;
	}
	/// <summary>
	/// Returns type of Word file of supported Word file formats.
	/// </summary>
	/// <param name="stream">Stream with document file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectWordProcessing(ReadOnlyMemoryStream stream)
	{
		DetectedFormat format = (DetectedFormat)(-1L);
		stream.Position = 0L;
		Dictionary<ZenbeMex.LoadFormat, DetectedFormat> dictionary = new Dictionary<ZenbeMex.LoadFormat, DetectedFormat>();
		dictionary.Add(ZenbeMex.LoadFormat.Doc, (DetectedFormat)0L);
		dictionary.Add(ZenbeMex.LoadFormat.Docx, (DetectedFormat)2L);
		dictionary.Add(ZenbeMex.LoadFormat.Dot, (DetectedFormat)3L);
		dictionary.Add(ZenbeMex.LoadFormat.Dotm, (DetectedFormat)4L);
		dictionary.Add(ZenbeMex.LoadFormat.Dotx, (DetectedFormat)5L);
		dictionary.Add(ZenbeMex.LoadFormat.Docm, (DetectedFormat)1L);
		dictionary.Add(ZenbeMex.LoadFormat.Rtf, (DetectedFormat)6L);
		dictionary.Add((ZenbeMex.LoadFormat)63, (DetectedFormat)138L);
		dictionary.Add(ZenbeMex.LoadFormat.Odt, (DetectedFormat)8L);
		dictionary.Add(ZenbeMex.LoadFormat.Ott, (DetectedFormat)10L);
		dictionary.Add(ZenbeMex.LoadFormat.Html, (DetectedFormat)26L);
		dictionary.Add((ZenbeMex.LoadFormat)52, (DetectedFormat)65L);
		dictionary.Add(ZenbeMex.LoadFormat.Text, (DetectedFormat)7L);
		dictionary.Add((ZenbeMex.LoadFormat)53, (DetectedFormat)174L);
		dictionary.Add(ZenbeMex.LoadFormat.WordML, (DetectedFormat)0L);
		try
		{
			ZenbeMex.FileFormatInfo fileFormatInfo = ZenbeMex.FileFormatUtil.DetectFileFormat(stream);
			if (dictionary.ContainsKey(fileFormatInfo.LoadFormat))
			{
				format = dictionary[fileFormatInfo.LoadFormat];
			}
		}
		catch
		{
			return (DetectedFormat)(-1L);
		}
		DetectedFormat refined;
		if (format == (DetectedFormat)7L)
		{
			refined = DetectArchive(stream);
			if (refined != (DetectedFormat)(-1L))
			{
				return refined;
			}
			refined = DetectText(stream);
			if (refined != (DetectedFormat)(-1L))
			{
				return refined;
			}
		}
		return format;
	}
	/// <summary>
	/// Returns type of Excel file of supported Excel file formats.
	/// </summary>
	/// <param name="stream">Stream with spreadsheet file.</param>
	/// <param name="password">Document password.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectSpreadsheet(ReadOnlyMemoryStream stream, string password)
	{
		stream.Position = 0L;
		Dictionary<Aspose.Cells.FileFormatType, DetectedFormat> dictionary = new Dictionary<Aspose.Cells.FileFormatType, DetectedFormat>();
		dictionary.Add(Aspose.Cells.FileFormatType.Xlsx, (DetectedFormat)12L);
		dictionary.Add(Aspose.Cells.FileFormatType.Excel97To2003, (DetectedFormat)11L);
		dictionary.Add(Aspose.Cells.FileFormatType.CSV, (DetectedFormat)15L);
		dictionary.Add((Aspose.Cells.FileFormatType)14, (DetectedFormat)9L);
		dictionary.Add((Aspose.Cells.FileFormatType)55, (DetectedFormat)67L);
		dictionary.Add(Aspose.Cells.FileFormatType.Xlsb, (DetectedFormat)14L);
		dictionary.Add(Aspose.Cells.FileFormatType.Xlsm, (DetectedFormat)13L);
		dictionary.Add((Aspose.Cells.FileFormatType)46, (DetectedFormat)12L);
		dictionary.Add(Aspose.Cells.FileFormatType.Xltx, (DetectedFormat)84L);
		dictionary.Add(Aspose.Cells.FileFormatType.Xltm, (DetectedFormat)85L);
		dictionary.Add((Aspose.Cells.FileFormatType)52, (DetectedFormat)115L);
		dictionary.Add(Aspose.Cells.FileFormatType.Xlam, (DetectedFormat)158L);
		dictionary.Add((Aspose.Cells.FileFormatType)59, (DetectedFormat)162L);
		dictionary.Add((Aspose.Cells.FileFormatType)60, (DetectedFormat)163L);
		dictionary.Add((Aspose.Cells.FileFormatType)56, (DetectedFormat)168L);
		dictionary.Add((Aspose.Cells.FileFormatType)62, (DetectedFormat)168L);
		try
		{
			Aspose.Cells.FileFormatInfo fileFormatInfo = Aspose.Cells.FileFormatUtil.DetectFileFormat(stream);
			if (dictionary.ContainsKey(fileFormatInfo.FileFormatType))
			{
				if (fileFormatInfo.IsEncrypted)
				{
					try
					{
						Aspose.Cells.LoadOptions loadOptions = new Aspose.Cells.LoadOptions();
						loadOptions.Password = password;
						stream.Position = 0L;
						new Aspose.Cells.Workbook(stream, loadOptions);
					}
					catch (Exception)
					{
						return (DetectedFormat)(-1L);
					}
				}
				return dictionary[fileFormatInfo.FileFormatType];
			}
		}
		catch
		{
			return (DetectedFormat)(-1L);
		}
		return (DetectedFormat)(-1L);
	}
	/// <summary>
	/// Returns type of PowerPoint file of supported PowerPoint file formats.
	/// </summary>
	/// <param name="stream">Stream with presentation file.</param>
	/// <param name="password">Document password.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectPresentation(ReadOnlyMemoryStream stream, string password)
	{
		stream.Position = 0L;
		Dictionary<Aspose.Slides.LoadFormat, DetectedFormat> dictionary = new Dictionary<Aspose.Slides.LoadFormat, DetectedFormat>();
		dictionary.Add((Aspose.Slides.LoadFormat)5, (DetectedFormat)21L);
		dictionary.Add((Aspose.Slides.LoadFormat)13, (DetectedFormat)22L);
		dictionary.Add((Aspose.Slides.LoadFormat)1, (DetectedFormat)17L);
		dictionary.Add((Aspose.Slides.LoadFormat)3, (DetectedFormat)19L);
		dictionary.Add((Aspose.Slides.LoadFormat)4, (DetectedFormat)20L);
		dictionary.Add((Aspose.Slides.LoadFormat)10, (DetectedFormat)64L);
		dictionary.Add((Aspose.Slides.LoadFormat)6, (DetectedFormat)80L);
		dictionary.Add((Aspose.Slides.LoadFormat)9, (DetectedFormat)81L);
		dictionary.Add((Aspose.Slides.LoadFormat)7, (DetectedFormat)82L);
		dictionary.Add((Aspose.Slides.LoadFormat)8, (DetectedFormat)83L);
		Aspose.Slides.PresentationFactory presentationFactory = new Aspose.Slides.PresentationFactory();
		try
		{
			Aspose.Slides.IPresentationInfo presentationInfo = presentationFactory.GetPresentationInfo(stream);
			if (dictionary.ContainsKey(presentationInfo.LoadFormat))
			{
				if (presentationInfo.IsEncrypted)
				{
					try
					{
						Aspose.Slides.LoadOptions loadOptions = new Aspose.Slides.LoadOptions();
						loadOptions.Password = password;
						stream.Position = 0L;
						using (new Aspose.Slides.Presentation(stream, loadOptions))
						{
						}
					}
					catch
					{
						return (DetectedFormat)(-1L);
					}
				}
				return dictionary[presentationInfo.LoadFormat];
			}
		}
		catch
		{
			return (DetectedFormat)(-1L);
		}
		return (DetectedFormat)(-1L);
	}
	/// <summary>
	/// Returns type of email file.
	/// </summary>
	/// <param name="stream">Stream with email file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectEmail(ReadOnlyMemoryStream stream)
	{
		DetectedFormat format = DetectEmailSignature(stream);
		if (format == (DetectedFormat)(-1L))
		{
			stream.Position = 0L;
			Dictionary<Aspose.Email.FileFormatType, DetectedFormat> dictionary = new Dictionary<Aspose.Email.FileFormatType, DetectedFormat>();
			dictionary.Add((Aspose.Email.FileFormatType)10, (DetectedFormat)176L);
			dictionary.Add((Aspose.Email.FileFormatType)2, (DetectedFormat)45L);
			dictionary.Add((Aspose.Email.FileFormatType)4, (DetectedFormat)46L);
			dictionary.Add((Aspose.Email.FileFormatType)1, (DetectedFormat)44L);
			dictionary.Add((Aspose.Email.FileFormatType)8, (DetectedFormat)95L);
			dictionary.Add((Aspose.Email.FileFormatType)7, (DetectedFormat)96L);
			dictionary.Add((Aspose.Email.FileFormatType)6, (DetectedFormat)106L);
			try
			{
				Aspose.Email.FileFormatInfo fileFormatInfo = Aspose.Email.Tools.FileFormatUtil.DetectFileFormat(stream);
				if (dictionary.ContainsKey(fileFormatInfo.FileFormatType))
				{
					format = dictionary[fileFormatInfo.FileFormatType];
				}
			}
			catch
			{
				return (DetectedFormat)(-1L);
			}
		}
		if (format == (DetectedFormat)(-1L))
		{
			stream.Position = 0L;
			format = DetectMbox(stream);
		}
		return format;
	}
	/// <summary>
	/// Returns type of email mbox file.
	/// </summary>
	/// <param name="stream">Stream with mbox file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectMbox(ReadOnlyMemoryStream stream)
	{
		try
		{
			MboxLoadOptions mboxLoadOptions = new MboxLoadOptions();
			mboxLoadOptions.LeaveOpen = true;
			string header = ReadAscii(stream, 5000, false);
			if (header.Contains(StringResolver.Resolve(-1069155753)))
			{
				return (DetectedFormat)(-1L);
			}
			if (!header.Contains(StringResolver.Resolve(-1069155742)) && !header.Contains(StringResolver.Resolve(-1069155725)))
			{
				return (DetectedFormat)(-1L);
			}
			int num = 1;
			using (MboxrdStorageReader mboxrdStorageReader = new MboxrdStorageReader(stream, mboxLoadOptions))
			{
				Aspose.Email.MailMessage mailMessage = mboxrdStorageReader.ReadNextMessage();
				while (mailMessage != null)
				{
					mailMessage = mboxrdStorageReader.ReadNextMessage();
					num++;
				}
			}
			if (num == 0)
			{
				return (DetectedFormat)(-1L);
			}
			if (num > 1)
			{
				return (DetectedFormat)176L;
			}
			return (DetectedFormat)45L;
		}
		catch
		{
			try
			{
				MboxLoadOptions mboxLoadOptions2 = new MboxLoadOptions();
				mboxLoadOptions2.LeaveOpen = true;
				using (MboxoStorageReader mboxoStorageReader = new MboxoStorageReader(stream, mboxLoadOptions2))
				{
					mboxoStorageReader.ReadNextMessage();
				}
				return (DetectedFormat)176L;
			}
			catch
			{
				return (DetectedFormat)(-1L);
			}
		}
	}
	/// <summary>
	/// Returns type of email file detected by its signature.
	/// </summary>
	/// <param name="stream">Stream with email message file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectEmailSignature(ReadOnlyMemoryStream stream)
	{
		return DetectBySignatures(stream, new Dictionary<string, DetectedFormat> { { StringResolver.Resolve(-1069155825), (DetectedFormat)167L } });
	}
	/// <summary>
	/// Returns type of diagram file.
	/// </summary>
	/// <param name="stream">Stream with diagram file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectDiagram(ReadOnlyMemoryStream stream)
	{
		DetectedFormat result = (DetectedFormat)(-1L);
		stream.Position = 0L;
		Dictionary<Aspose.Diagram.FileFormatType, DetectedFormat> dictionary = new Dictionary<Aspose.Diagram.FileFormatType, DetectedFormat>();
		dictionary.Add((Aspose.Diagram.FileFormatType)7, (DetectedFormat)49L);
		dictionary.Add((Aspose.Diagram.FileFormatType)1, (DetectedFormat)48L);
		dictionary.Add((Aspose.Diagram.FileFormatType)4, (DetectedFormat)53L);
		dictionary.Add((Aspose.Diagram.FileFormatType)0, (DetectedFormat)55L);
		dictionary.Add((Aspose.Diagram.FileFormatType)8, (DetectedFormat)72L);
		dictionary.Add((Aspose.Diagram.FileFormatType)2, (DetectedFormat)52L);
		dictionary.Add((Aspose.Diagram.FileFormatType)3, (DetectedFormat)50L);
		dictionary.Add((Aspose.Diagram.FileFormatType)5, (DetectedFormat)51L);
		dictionary.Add((Aspose.Diagram.FileFormatType)9, (DetectedFormat)71L);
		dictionary.Add((Aspose.Diagram.FileFormatType)42, (DetectedFormat)74L);
		dictionary.Add((Aspose.Diagram.FileFormatType)43, (DetectedFormat)75L);
		dictionary.Add((Aspose.Diagram.FileFormatType)44, (DetectedFormat)76L);
		try
		{
			Aspose.Diagram.FileFormatInfo fileFormatInfo = Aspose.Diagram.FileFormatUtil.DetectFileFormat(stream);
			if (dictionary.ContainsKey(fileFormatInfo.FileFormatType))
			{
				result = dictionary[fileFormatInfo.FileFormatType];
			}
		}
		catch
		{
			result = (DetectedFormat)(-1L);
		}
		if (result == (DetectedFormat)55L)
		{
			result = VerifyDiagram(stream);
		}
		if (result == (DetectedFormat)(-1L))
		{
			result = DetectDiagramByLoading(stream);
		}
		return result;
	}
	/// <summary>
	/// Returns type of project management files of supported project management file formats.
	/// </summary>
	/// <param name="stream">Stream with project management file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectProject(ReadOnlyMemoryStream stream)
	{
		string header = StringResolver.Resolve(-1069155817);
		if (Encoding.Default.GetString(ReadBytes(stream, header.Length)).Equals(header))
		{
			return (DetectedFormat)160L;
		}
		DetectedFormat result = (DetectedFormat)(-1L);
		Dictionary<PribeVik.FileFormat, DetectedFormat> dictionary = new Dictionary<PribeVik.FileFormat, DetectedFormat>();
		dictionary.Add((PribeVik.FileFormat)10, (DetectedFormat)160L);
		dictionary.Add((PribeVik.FileFormat)5, (DetectedFormat)43L);
		dictionary.Add((PribeVik.FileFormat)6, (DetectedFormat)43L);
		dictionary.Add((PribeVik.FileFormat)3, (DetectedFormat)43L);
		dictionary.Add((PribeVik.FileFormat)4, (DetectedFormat)43L);
		dictionary.Add((PribeVik.FileFormat)8, (DetectedFormat)42L);
		dictionary.Add((PribeVik.FileFormat)9, (DetectedFormat)42L);
		dictionary.Add((PribeVik.FileFormat)7, (DetectedFormat)42L);
		dictionary.Add((PribeVik.FileFormat)11, (DetectedFormat)179L);
		try
		{
			PribeVik.ProjectFileInfo projectFileInfo = PribeVik.Project.GetProjectFileInfo(stream);
			if (dictionary.ContainsKey(projectFileInfo.ProjectFileFormat))
			{
				result = dictionary[projectFileInfo.ProjectFileFormat];
			}
		}
		catch
		{
			result = (DetectedFormat)(-1L);
		}
		return result;
	}
	/// <summary>
	/// Returns type of EPUB file.
	/// </summary>
	/// <param name="stream">Stream with EPUB file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectEpub(ReadOnlyMemoryStream stream)
	{
		try
		{
			stream.Position = 0L;
			new DraneZo.Document(stream, new DraneZo.EpubLoadOptions());
			return (DetectedFormat)28L;
		}
		catch
		{
			return (DetectedFormat)(-1L);
		}
	}
	/// <summary>
	/// Returns type of text file detected by a text pattern.
	/// </summary>
	/// <param name="stream">Stream with text file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectTextPattern(ReadOnlyMemoryStream stream)
	{
		if (Regex.IsMatch(Encoding.Default.GetString(stream.ToBytes()), StringResolver.Resolve(-1069154866), RegexOptions.IgnoreCase))
		{
			return (DetectedFormat)104L;
		}
		return (DetectedFormat)(-1L);
	}
	/// <summary>
	/// Returns type of XPS file.
	/// </summary>
	/// <param name="stream">Stream with XPS file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectXps(ReadOnlyMemoryStream stream)
	{
		try
		{
			stream.Position = 0L;
			new DraneZo.Document(stream, new DraneZo.XpsLoadOptions());
			return (DetectedFormat)29L;
		}
		catch
		{
			return (DetectedFormat)(-1L);
		}
	}
	/// <summary>
	/// Verifies a Visio file by loading it.
	/// </summary>
	/// <param name="stream">Stream with diagram file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat VerifyDiagram(ReadOnlyMemoryStream stream)
	{
		try
		{
			stream.Position = 0L;
			new Aspose.Diagram.Diagram(stream, (Aspose.Diagram.LoadFileFormat)0);
			return (DetectedFormat)55L;
		}
		catch
		{
			return (DetectedFormat)(-1L);
		}
	}
	/// <summary>
	/// Returns type of Visio file that loads in an alternative format.
	/// </summary>
	/// <param name="stream">Stream with diagram file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectDiagramByLoading(ReadOnlyMemoryStream stream)
	{
		try
		{
			stream.Position = 0L;
			new Aspose.Diagram.Diagram(stream, (Aspose.Diagram.LoadFileFormat)6);
			return (DetectedFormat)54L;
		}
		catch
		{
			return (DetectedFormat)(-1L);
		}
	}
	/// <summary>
	/// Returns type of CAD file of supported CAD file formats.
	/// </summary>
	/// <param name="stream">Stream with CAD file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectCad(ReadOnlyMemoryStream stream)
	{
		DetectedFormat result = (DetectedFormat)(-1L);
		stream.Position = 0L;
		Dictionary<ZenviNor.FileFormat, DetectedFormat> dictionary = new Dictionary<ZenviNor.FileFormat, DetectedFormat>();
		dictionary.Add((ZenviNor.FileFormat)29L, (DetectedFormat)70L);
		dictionary.Add((ZenviNor.FileFormat)30L, (DetectedFormat)70L);
		dictionary.Add((ZenviNor.FileFormat)31L, (DetectedFormat)70L);
		dictionary.Add((ZenviNor.FileFormat)52L, (DetectedFormat)78L);
		dictionary.Add((ZenviNor.FileFormat)51L, (DetectedFormat)79L);
		dictionary.Add((ZenviNor.FileFormat)56L, (DetectedFormat)98L);
		dictionary.Add((ZenviNor.FileFormat)78L, (DetectedFormat)100L);
		dictionary.Add((ZenviNor.FileFormat)55L, (DetectedFormat)103L);
		dictionary.Add((ZenviNor.FileFormat)66L, (DetectedFormat)164L);
		dictionary.Add((ZenviNor.FileFormat)67L, (DetectedFormat)164L);
		dictionary.Add((ZenviNor.FileFormat)68L, (DetectedFormat)164L);
		dictionary.Add((ZenviNor.FileFormat)69L, (DetectedFormat)164L);
		dictionary.Add((ZenviNor.FileFormat)70L, (DetectedFormat)164L);
		dictionary.Add((ZenviNor.FileFormat)57L, (DetectedFormat)164L);
		dictionary.Add((ZenviNor.FileFormat)58L, (DetectedFormat)164L);
		dictionary.Add((ZenviNor.FileFormat)59L, (DetectedFormat)164L);
		dictionary.Add((ZenviNor.FileFormat)60L, (DetectedFormat)164L);
		dictionary.Add((ZenviNor.FileFormat)61L, (DetectedFormat)164L);
		dictionary.Add((ZenviNor.FileFormat)64L, (DetectedFormat)164L);
		dictionary.Add((ZenviNor.FileFormat)65L, (DetectedFormat)164L);
		dictionary.Add((ZenviNor.FileFormat)28L, (DetectedFormat)164L);
		dictionary.Add((ZenviNor.FileFormat)25L, (DetectedFormat)59L);
		dictionary.Add((ZenviNor.FileFormat)26L, (DetectedFormat)59L);
		dictionary.Add((ZenviNor.FileFormat)27L, (DetectedFormat)59L);
		dictionary.Add((ZenviNor.FileFormat)54L, (DetectedFormat)77L);
		dictionary.Add((ZenviNor.FileFormat)77L, (DetectedFormat)99L);
		dictionary.Add((ZenviNor.FileFormat)32L, (DetectedFormat)58L);
		dictionary.Add((ZenviNor.FileFormat)33L, (DetectedFormat)58L);
		dictionary.Add((ZenviNor.FileFormat)34L, (DetectedFormat)58L);
		dictionary.Add((ZenviNor.FileFormat)35L, (DetectedFormat)58L);
		dictionary.Add((ZenviNor.FileFormat)36L, (DetectedFormat)58L);
		dictionary.Add((ZenviNor.FileFormat)37L, (DetectedFormat)58L);
		dictionary.Add((ZenviNor.FileFormat)38L, (DetectedFormat)58L);
		dictionary.Add((ZenviNor.FileFormat)39L, (DetectedFormat)58L);
		dictionary.Add((ZenviNor.FileFormat)40L, (DetectedFormat)58L);
		dictionary.Add((ZenviNor.FileFormat)41L, (DetectedFormat)58L);
		dictionary.Add((ZenviNor.FileFormat)42L, (DetectedFormat)58L);
		dictionary.Add((ZenviNor.FileFormat)43L, (DetectedFormat)58L);
		dictionary.Add((ZenviNor.FileFormat)44L, (DetectedFormat)58L);
		dictionary.Add((ZenviNor.FileFormat)45L, (DetectedFormat)58L);
		dictionary.Add((ZenviNor.FileFormat)46L, (DetectedFormat)58L);
		dictionary.Add((ZenviNor.FileFormat)47L, (DetectedFormat)58L);
		dictionary.Add((ZenviNor.FileFormat)48L, (DetectedFormat)58L);
		dictionary.Add((ZenviNor.FileFormat)49L, (DetectedFormat)58L);
		dictionary.Add((ZenviNor.FileFormat)50L, (DetectedFormat)58L);
		ZenviNor.FileFormat fileFormat = ZenviNor.Image.GetFileFormat(stream);
		if (dictionary.ContainsKey(fileFormat))
		{
			result = dictionary[fileFormat];
		}
		return result;
	}
	/// <summary>
	/// Returns type of file detected by its signature.
	/// </summary>
	/// <param name="stream">Stream with document file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectNoteSignature(ReadOnlyMemoryStream stream)
	{
		stream.Position = 0L;
		Dictionary<string, DetectedFormat> dictionary = new Dictionary<string, DetectedFormat>();
		dictionary.Add(StringResolver.Resolve(-1069154839), (DetectedFormat)73L);
		foreach (string key in dictionary.Keys)
		{
			int num = key.Split('-').Length;
			if (BitConverter.ToString(ReadBytes(stream, num)) == key)
			{
				return dictionary[key];
			}
		}
		return (DetectedFormat)(-1L);
	}
	/// <summary>
	/// Returns type of CGM file.
	/// </summary>
	/// <param name="stream">Stream with CGM file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectCgm(ReadOnlyMemoryStream stream)
	{
		try
		{
			stream.Position = 0L;
			new DraneZo.Document(stream, new DraneZo.CgmLoadOptions());
			return (DetectedFormat)97L;
		}
		catch
		{
			return (DetectedFormat)(-1L);
		}
	}
	/// <summary>
	/// Returns type of compressed or TAR file.
	/// </summary>
	/// <param name="stream">Stream with archive file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectArchive(ReadOnlyMemoryStream stream)
	{
		DetectedFormat format = DetectCompressed(stream);
		if (format != (DetectedFormat)(-1L))
		{
			return format;
		}
		try
		{
			stream.Seek(0L, SeekOrigin.Begin);
			MemoryStream memoryStream = new MemoryStream();
			CopyStream(stream, memoryStream);
			using (TarArchive tarArchive = new TarArchive(memoryStream))
			{
				return (DetectedFormat)39L;
			}
		}
		catch
		{
			return (DetectedFormat)(-1L);
		}
	}
	/// <summary>
	/// Returns type of compressed file of supported compressed file formats.
	/// </summary>
	/// <param name="stream">Stream with archive file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectCompressed(ReadOnlyMemoryStream stream)
	{
		stream.Position = 0L;
		return DetectBySignatures(stream, new Dictionary<string, DetectedFormat>
		{
			{
				StringResolver.Resolve(-1069180744),
				(DetectedFormat)40L
			},
			{
				StringResolver.Resolve(-1069154925),
				(DetectedFormat)114L
			},
			{
				StringResolver.Resolve(-1069154900),
				(DetectedFormat)157L
			},
			{
				StringResolver.Resolve(-1069154883),
				(DetectedFormat)41L
			}
		});
	}
	/// <summary>
	/// Returns type of image file of supported image file formats.
	/// </summary>
	/// <param name="stream">Stream with image file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectImage(ReadOnlyMemoryStream stream)
	{
		DetectedFormat result = (DetectedFormat)(-1L);
		stream.Position = 0L;
		Dictionary<SelneNo.FileFormat, DetectedFormat> dictionary = new Dictionary<SelneNo.FileFormat, DetectedFormat>();
		dictionary.Add((SelneNo.FileFormat)524288L, (DetectedFormat)108L);
		dictionary.Add((SelneNo.FileFormat)16777216L, (DetectedFormat)177L);
		SelneNo.FileFormat fileFormat = SelneNo.Image.GetFileFormat(stream);
		if (dictionary.ContainsKey(fileFormat))
		{
			result = dictionary[fileFormat];
		}
		return result;
	}
	/// <summary>
	/// Переносит содержимое одного потока в другой.
	/// </summary>
	/// <param name="source">Исходный поток.</param>
	/// <param name="target">Целевой поток.</param>
	public static void CopyStream(Stream source, Stream target)
	{
		source.Position = 0L;
		target.Position = 0L;
		byte[] array = new byte[81920];
		int num;
		while ((num = source.Read(array, 0, array.Length)) != 0)
		{
			target.Write(array, 0, num);
		}
		source.Position = 0L;
		target.Position = 0L;
	}
	/// <summary>
	/// Returns an array of bytes from the beginning of a stream.
	/// </summary>
	/// <param name="stream">Stream to read bytes from.</param>
	/// <param name="count">The number of bytes to read.</param>
	/// <returns>The array of bytes read from stream.</returns>
	private byte[] ReadBytes(ReadOnlyMemoryStream stream, int count)
	{
		return ReadHeader(stream, count, true);
	}
	/// <summary>
	/// Returns ASCII string from the beginning of a stream.
	/// </summary>
	/// <param name="stream">Stream to read bytes from.</param>
	/// <param name="count">The number of bytes to read.</param>
	/// <param name="throwOnEnd">if set to true a stream shorter than count raises an end of stream error.</param>
	/// <returns>The ASCII string from stream.</returns>
	private string ReadAscii(ReadOnlyMemoryStream stream, int count, bool throwOnEnd)
	{
		return Encoding.ASCII.GetString(ReadHeader(stream, count, throwOnEnd));
	}
	/// <summary>
	/// Returns up to the given number of bytes from the beginning of a stream.
	/// </summary>
	/// <param name="stream">Stream to read bytes from.</param>
	/// <param name="count">The number of bytes to read.</param>
	/// <param name="throwOnEnd">if set to true a stream shorter than count raises an end of stream error.</param>
	/// <returns>The array of bytes read from stream.</returns>
	private byte[] ReadHeader(ReadOnlyMemoryStream stream, int count, bool throwOnEnd)
	{
		stream.Position = 0L;
		byte[] array = new byte[count];
		int num = 0;
		int num2;
		while (num < count)
		{
			num2 = stream.Read(array, num, count - num);
			if (num2 == 0 & throwOnEnd)
			{
				throw new EndOfStreamException();
			}
			if (num2 == 0)
			{
				break;
			}
			num += num2;
		}
		if (num == count)
		{
			return array;
		}
		byte[] array2 = new byte[num];
		Buffer.BlockCopy(array, 0, array2, 0, num);
		return array2;
	}
	/// <summary>
	/// Returns type of markup document detected by a pattern.
	/// </summary>
	/// <param name="bytes">Document bytes.</param>
	/// <returns>Document file type.</returns>
	private DetectedFormat DetectXml(byte[] bytes)
	{
		if (Regex.IsMatch(Encoding.Default.GetString(bytes), StringResolver.Resolve(-1069155003), RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace))
		{
			return (DetectedFormat)56L;
		}
		return (DetectedFormat)(-1L);
	}
	/// <summary>
	/// Returns type of text file.
	/// </summary>
	/// <param name="stream">Stream with text file.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectText(ReadOnlyMemoryStream stream)
	{
		stream.Position = 0L;
		StringComparison stringComparison = StringComparison.InvariantCultureIgnoreCase;
		string @string = Encoding.Default.GetString(stream.ToBytes());
		if (DetectXml(stream.ToBytes()) != (DetectedFormat)(-1L))
		{
			return (DetectedFormat)56L;
		}
		if (Regex.IsMatch(@string, StringResolver.Resolve(-1069154956), RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace))
		{
			return (DetectedFormat)24L;
		}
		if (Regex.IsMatch(@string, StringResolver.Resolve(-1069155043), RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace))
		{
			return (DetectedFormat)68L;
		}
		if (Regex.IsMatch(@string, StringResolver.Resolve(-1069155024), RegexOptions.IgnorePatternWhitespace))
		{
			return (DetectedFormat)79L;
		}
		if (Regex.IsMatch(@string, StringResolver.Resolve(-1069155132), RegexOptions.IgnorePatternWhitespace))
		{
			return (DetectedFormat)(-1L);
		}
		if (Regex.IsMatch(@string, StringResolver.Resolve(-1069155114), RegexOptions.IgnorePatternWhitespace))
		{
			return (DetectedFormat)(-1L);
		}
		if (Regex.IsMatch(@string, StringResolver.Resolve(-1069155114), RegexOptions.IgnorePatternWhitespace))
		{
			return (DetectedFormat)(-1L);
		}
		if (@string.IndexOf(StringResolver.Resolve(-1069155817), stringComparison) != -1)
		{
			return (DetectedFormat)160L;
		}
		if (@string.IndexOf(StringResolver.Resolve(-1069155078), stringComparison) != -1 && @string.IndexOf(StringResolver.Resolve(-1069155083), stringComparison) != -1 && @string.IndexOf(StringResolver.Resolve(-1069155200), stringComparison) != -1 && @string.IndexOf(StringResolver.Resolve(-1069155171), stringComparison) != -1)
		{
			return (DetectedFormat)45L;
		}
		if (Regex.Matches(@string, StringResolver.Resolve(-1069155155)).Count > 0 && Regex.Matches(@string, StringResolver.Resolve(-1069155155)).Count == Regex.Matches(@string, StringResolver.Resolve(-1069155164)).Count * Regex.Matches(Regex.Match(@string, StringResolver.Resolve(-1069155149), RegexOptions.Multiline).Value, StringResolver.Resolve(-1069155155)).Count)
		{
			return (DetectedFormat)105L;
		}
		char[] separator = new char[1] { '\n' };
		string[] lines = @string.Split(separator, 2, StringSplitOptions.RemoveEmptyEntries);
		string text = (lines.Length > 0) ? lines[0].Trim() : string.Empty;
		string pattern = StringResolver.Resolve(-1069155250);
		string pattern2 = StringResolver.Resolve(-1069155222);
		string pattern3 = StringResolver.Resolve(-1069155216);
		if (Regex.IsMatch(text, StringResolver.Resolve(-1069155300)))
		{
			return (DetectedFormat)109L;
		}
		if (Regex.IsMatch(text, pattern))
		{
			return (DetectedFormat)109L;
		}
		if (Regex.IsMatch(text, pattern2))
		{
			return (DetectedFormat)110L;
		}
		if (Regex.IsMatch(text, pattern3))
		{
			return (DetectedFormat)110L;
		}
		if (Regex.IsMatch(@string, StringResolver.Resolve(-1069155290), RegexOptions.Singleline))
		{
			return (DetectedFormat)(-1L);
		}
		if (Regex.IsMatch(@string, StringResolver.Resolve(-1069154354), RegexOptions.Singleline))
		{
			return (DetectedFormat)(-1L);
		}
		if (Regex.IsMatch(@string, StringResolver.Resolve(-1069156338), RegexOptions.Singleline))
		{
			return (DetectedFormat)93L;
		}
		if (Regex.IsMatch(@string, StringResolver.Resolve(-1069154331), RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace))
		{
			return (DetectedFormat)(-1L);
		}
		if (@string.StartsWith(StringResolver.Resolve(-1069154429)))
		{
			return (DetectedFormat)179L;
		}
		return (DetectedFormat)7L;
	}
	/// <summary>
	/// Determines file type by first bytes in stream.
	/// </summary>
	/// <param name="stream">Stream with document file.</param>
	/// <param name="signatures">Collection of file signature and file type.</param>
	/// <returns>Detected file format.</returns>
	private DetectedFormat DetectBySignatures(ReadOnlyMemoryStream stream, Dictionary<string, DetectedFormat> signatures)
	{
		DetectedFormat result = (DetectedFormat)(-1L);
		foreach (string key in signatures.Keys)
		{
			int num = key.Split('-').Length;
			if (BitConverter.ToString(ReadHeader(stream, num, false)) == key)
			{
				result = signatures[key];
			}
		}
		return result;
	}
}
