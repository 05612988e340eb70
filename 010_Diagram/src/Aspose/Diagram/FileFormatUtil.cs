/*
 * Works out a document's format from its leading bytes, using the file extension as a hint, and
 * maps between extensions, format enums and load or save formats. Both DetectFileFormat overloads
 * go through BuildFormatInfo, which reads the first eight bytes and branches. A compound document
 * is judged by which named streams its root storage holds, and a package opened through
 * DocumentPart by the content types in its [Content_Types].xml. A PDF is judged by its leading
 * bytes, and anything else by SniffTextFormat's text sniffing and then image detection. The stream
 * must be seekable, since the code reads ahead and seeks back. The other helpers are static lookup
 * tables that fall back to a default for unmatched input.
 */
using System;
using System.IO;
using System.Text;
using Aspose.Diagram.ImportExport;
using Aspose.Diagram.Const;
using Aspose.Diagram.Ole;
namespace Aspose.Diagram
{
    /// <summary>
    /// File format utility class.
    /// </summary>
	public class FileFormatUtil
	{
		public FileFormatUtil()
		{
		}
        
		/// <summary>
		/// Detects file format from stream.
		/// </summary>
		/// <param name="stream">The stream.</param>
		public static FileFormatInfo DetectFileFormat(System.IO.Stream stream)
		{
			// Passes no file name, so the extension pre-pass and fallback in BuildFormatInfo never
			// apply, and content that matches no rule ends as Unknown.
			return BuildFormatInfo(null, stream, null);
		}

		/// <summary>
		/// Detects file format from file.
		/// </summary>
		/// <param name="filePath">The path to file.</param>
		/// <returns>The FileFormatInfo.</returns>
		public static FileFormatInfo DetectFileFormat(string filePath)
		{
		    // FileShare.ReadWrite lets the file be opened even while another handle has it open
		    // for writing; the using block closes the file after BuildFormatInfo returns.
		    using (var sr = System.IO.File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
		    {
		        return BuildFormatInfo(filePath, sr, null);
		    }
		}

		/// <summary>
		/// Returns the last path segment, e.g. "dir/x.vsdx" gives "x.vsdx".
		/// </summary>
		internal static string GetFileNameFromPath(string fileName)
		{
			return System.IO.Path.GetFileName(fileName);
		}

		/// <summary>
		/// GetExtension keeps the leading dot ("a/b.VSD" gives ".VSD"), which is the form the
		/// extension switches in this class expect, though only some of them lowercase it first.
		/// </summary>
		internal static string GetFileExtensionFromPath(string fileName)
		{
			return System.IO.Path.GetExtension(fileName);
		}
		/// <summary>
		/// Translates the file format by name.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="fi">The fi.</param>
		/// <returns></returns>
		internal static FileFormatType ResolveFileFormatType(string fileName, FileFormatType fi)
		{
			// Despite the parameter name, the switch matches a dotted extension, not a whole file
			// name. ".XLSX" is lowercased and yields Xlsx, while "book.xlsx" matches nothing and
			// returns fi unchanged. fi is also returned for null and for extensions missing from
			// the table, such as ".vss".
			FileFormatType result = fi;
			if (fileName != null)
			{
                var temp = fileName.ToLower();
			    switch (temp)
			    {
                    case ".xls":
                    case ".xlt":
			            return FileFormatType.Excel97To2003;
			        case ".xlsx":
			            return FileFormatType.Xlsx;
			        case ".xlsm":
			            return FileFormatType.Xlsm;
			        case ".xlam":
			            return FileFormatType.Xlam;
			        case ".xml":
			            return FileFormatType.Excel2003XML;
			        case ".xltx":
			            return FileFormatType.Xltx;
			        case ".xlsb":
			            return FileFormatType.Xlsb;
			        case ".xltm":
			            return FileFormatType.Xltm;
                    case ".mht":
                    case ".mhtml":
                        return FileFormatType.Html;
			        case ".txt":
			            return FileFormatType.TabDelimited;
			        case ".csv":
			            return FileFormatType.CSV;
			        case ".pdf":
			            return FileFormatType.Pdf;
			        case ".ods":
			            return FileFormatType.ODS;
			        case ".xps":
			            return FileFormatType.XPS;
			        case ".tiff":
			            return FileFormatType.TIFF;
			        case ".svg":
			            return FileFormatType.SVG;
			        case ".dif":
			            return FileFormatType.Dif;
			        case ".docx":
			            return FileFormatType.Docx;
			        case ".docm":
			            return FileFormatType.Docm;
			        case ".dotm":
			            return FileFormatType.Dotm;
			        case ".dotx":
			            return FileFormatType.Dotx;
			        case ".sldx":
			            return FileFormatType.SLDX;
			        case ".pptm":
			            return FileFormatType.Pptm;
			        case ".ppsx":
			            return FileFormatType.Ppsx;
			        case ".pptx":
			            return FileFormatType.Pptx;
			        case ".ppsm":
			            return FileFormatType.Ppsm;
			        case ".potx":
			            return FileFormatType.Potx;
			        case ".potm":
			            return FileFormatType.Potm;
			        case ".doc":
			            return FileFormatType.Doc;
			        case ".ppt":
			            return FileFormatType.Ppt;
			        case ".msg":
			            return FileFormatType.MapiMessage;
			        case ".vsd":
			            return FileFormatType.VSD;
			        case ".vsdx":
			            return FileFormatType.VSDX;
			        case ".vdx":
			            return FileFormatType.VDX;
			    }
			}
		    
			return result;
		}

		internal static SaveFileFormat GetSaveFormatByExtension(string fileExtension)
		{
			// Unlike ResolveFileFormatType, the extension is compared exactly as given, so ".VSDX"
			// matches no case and, like null or any unlisted extension, yields the default Vsd.
			SaveFileFormat result = SaveFileFormat.Vsd;
			if (fileExtension != null)
			{
			    switch (fileExtension)
			    {
                    case ".pdf":
			            return SaveFileFormat.Pdf;
			        case ".svg":
			            return SaveFileFormat.Svg;
			        case ".vdx":
			        // Four extensions, plain ".xml" among them, share the Vdx save format.
			        case ".xml":
			        case ".vsx":
			        case ".vtx":
			            return SaveFileFormat.Vdx;
			        case ".vsd":
			        case ".vsl":
			        case ".vss":
			        case ".vst":
			            return SaveFileFormat.Vsd;
			        case ".html":
			        case ".htm":
			            return SaveFileFormat.Html;
			        case ".vsdx":
			        case ".vstx":
			        case ".vssx":
			        case ".vsdm":
			        case ".vssm":
			        case ".vstm":
			            return SaveFileFormat.Vsdx;
			    }
			}
		    
			return result;
		}
		internal static LoadFileFormat GetLoadFormatByExtension(string format)
		{
			// Same extension groups as GetSaveFormatByExtension without the .pdf and .svg cases;
			// the match is case-sensitive, and anything else, null included, gives Vsd.
			LoadFileFormat result = LoadFileFormat.Vsd;
			if (format != null)
			{
			    switch (format)
			    {
			        case ".vdx":
			        case ".xml":
			        case ".vsx":
			        case ".vtx":
			            return LoadFileFormat.Vdx;
			        case ".vsd":
			        case ".vsl":
			        case ".vss":
			        case ".vst":
			            return LoadFileFormat.Vsd;
			        case ".html":
			        case ".htm":
			            return LoadFileFormat.Html;
			        case ".vsdx":
			        case ".vstx":
			        case ".vssx":
			        case ".vsdm":
			        case ".vssm":
			        case ".vstm":
			            return LoadFileFormat.Vsdx;
			    }
			}
		    
			return result;
		}

		internal static string GetExtensionForFormat(FileFormatType format, string fileExtension)
		{
			// Inverse of ResolveFileFormatType for the listed types, but not an exact round trip:
			// TIFF gives ".tif" although only ".tiff" resolves back, and Html gives ".htm"
			// although only ".mht"/".mhtml" resolve to Html. Types with no case, such as VDX or
			// Xlam, return the caller's fileExtension unchanged, which may be null.
			switch (format)
			{
			    case FileFormatType.CSV:
			        return ".csv";
			    case FileFormatType.Excel97To2003:
			        return ".xls";
			    case FileFormatType.Html:
			        return ".htm";
			    case FileFormatType.ODS:
			        return ".ods";
			    case FileFormatType.Pdf:
			        return ".pdf";
			    case FileFormatType.Excel2003XML:
			        return ".xml";
			    case FileFormatType.TabDelimited:
			        return ".txt";
			    case FileFormatType.Xlsb:
			        return ".xlsb";
			    case FileFormatType.Xlsm:
			        return ".xlsm";
			    case FileFormatType.Xlsx:
			        return ".xlsx";
			    case FileFormatType.Xltx:
			        return ".xltx";
			    case FileFormatType.Xltm:
			        return ".xltm";
			    case FileFormatType.Dif:
			        return ".dif";
			    case FileFormatType.Doc:
			        return ".doc";
			    case FileFormatType.Docx:
			        return ".docx";
			    case FileFormatType.Docm:
			        return ".docm";
			    case FileFormatType.Dotx:
			        return ".dotx";
			    case FileFormatType.Dotm:
			        return ".dotm";
			    case FileFormatType.MSEquation:
			        return ".eqn";
			    case FileFormatType.MapiMessage:
			        return ".msg";
			    case FileFormatType.Pptm:
			        return ".pptm";
			    case FileFormatType.Pptx:
			        return ".pptx";
			    case FileFormatType.Potx:
			        return ".potx";
			    case FileFormatType.Potm:
			        return ".potm";
			    case FileFormatType.Ppsx:
			        return ".ppsx";
			    case FileFormatType.Ppsm:
			        return ".ppsm";
			    case FileFormatType.SVG:
			        return ".svg";
			    case FileFormatType.TIFF:
			        return ".tif";
			    case FileFormatType.XPS:
			        return ".xps";
			    case FileFormatType.VSD:
			        return ".vsd";
			    case FileFormatType.VSDX:
			        return ".vsdx";
			    case FileFormatType.SLDX:
			        return ".sldx";
			    default:
			        return fileExtension;
			}
		}

		internal static string ReadFixedString(BinaryReader reader, int count, bool isUnicode)
		{
		    string result;

			// count is in characters. The Unicode path reads count*2 bytes as little-endian
			// UTF-16, so count 5 consumes 10 bytes. The other path reads count bytes as ASCII,
			// where any byte above 0x7F decodes to '?'. If the stream ends early, ReadBytes
			// returns fewer bytes and the string is shorter, so callers' equality checks just
			// fail.
			if (isUnicode)
			{
				byte[] values = reader.ReadBytes(count*2);

				result = System.Text.Encoding.Unicode.GetString(values);
			}
			else
			{
				byte[] values = reader.ReadBytes(count);
				result = System.Text.Encoding.ASCII.GetString(values);
			}
			return result;
		}
		internal static bool IsCompoundFileHeader(byte[] values)
		{
			// Needs at least eight bytes. BitConverter reads them in the machine's byte order, and
			// the result is compared with the same constant BuildFormatInfo uses to recognise a
			// compound document.
			if (values == null || values.Length < 8)
				return false;
			long val = System.BitConverter.ToInt64(values, 0);
			return val == -2226271756974174256;
		}
		internal static int SniffTextFormat(System.IO.Stream stream, BinaryReader reader, long val)
		{
			// val holds the first eight bytes as read by ReadInt64, so its low byte is the
			// stream's first byte. Each recognised prefix is consumed by shifting val right and
			// seeking the stream forward by the same amount, which keeps the two aligned. Return
			// codes: 1 XML declaration, 2 HTML, 3 MIME or mso content, 5 and 8 two further
			// four-byte signatures, -1 nothing recognised.
			bool unicode = false;
			int prefix = 0;

			//just skip all this non-ASCII stuff
			if ((val & 0xffffffL) == 0xBFBBEFL)
			{
			    // A three-byte prefix is dropped so the checks below see the first byte after it.
			    stream.Seek(3, SeekOrigin.Current);
				val = val >> 24;
			}
			else if ((val & 0xffffL) == 0xfffeL || (val & 0xffffL) == 0xfeffL)
			{
				// For either two-byte pattern, the reader is rebuilt with Encoding.Unicode and
				// prefix is set to 1, so every later ReadFixedString call reads two bytes per
				// character.
				reader = new BinaryReader(stream, Encoding.Unicode);
				stream.Seek(2, SeekOrigin.Current);
				prefix = 1;
				val = val >> 16;
			}
            // Leading tab, line feed and carriage return bytes are skipped one at a time. For
            // input "\r\n<?xml" the loop runs twice, leaving the stream two bytes in and val's low
            // byte at '<'.
            while ((val & 0xffL) == 0xa || (val & 0xffL) == 0xd || (val & 0xffL) == 0x9)
            {
                val = val >> 8;
                stream.Seek(1, SeekOrigin.Current);
            }
			// Look at only the first byte of the whitespace stripped stream
			
			if((val & 0xffL) == '<')
			{
				string t;
				// Reads five characters starting at the '<' and lowercases them, so "<?XML"
				// matches as well as "<?xml", and "<!DOCTYPE" is cut to "<!doc".
				t = FileFormatUtil.ReadFixedString(reader, 5, (prefix > 0)).ToLower();
                if (t.Equals("<?xml"))
                {
                    // Each successful match rewinds to offset 0, not to the caller's original
                    // position, before returning its code.
                    stream.Seek(0, SeekOrigin.Begin);
                    return 1;
                }
                if (t.Equals("<html") || t.Equals("<!doc"))
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    return 2;
                }
				if ( t.Equals("<?mso"))
				{
					// Nine more characters make fourteen, enough to test the eleven-character
					// "<?mso-appli" prefix; any other "<?mso" text falls through to return -1.
					t += FileFormatUtil.ReadFixedString(reader, 9, (prefix > 0)).ToLower();
					if ( t.StartsWith("<?mso-appli", StringComparison.Ordinal))
					{
						//Assume any document that begin with "<?mso-appli" is an html document. ( Simple chk )
                        stream.Seek(0, SeekOrigin.Begin);
						return 2;
					}
				}				
			}
			else if ((val & 0xffL) == 'M')
			{
				// Four characters starting at the 'M' are read. The lowercasing makes no
				// difference because the comparison with "MIME" ignores case.
				string t = FileFormatUtil.ReadFixedString(reader, 4, (prefix > 0));
                t = t.ToLower();
				if (string.Equals(t, "MIME", StringComparison.OrdinalIgnoreCase))
				{
					stream.Seek(0, SeekOrigin.Begin);
					return 3;
				}
			}
			else if ((val & 0xffffffffffL) == 0x3A6D6F7246L)
			{
                // The StreamReader reads ahead and moves the stream, so this branch seeks back to
                // 0 before any return. Lines without ':' are skipped. The first line whose trimmed
                // key equals LoadOptions.CONTENT_LOCATION decides: code 3 if that line contains
                // "mso", otherwise the scan stops and -1 follows.
                StreamReader r = new StreamReader(stream);
				bool doLoop = true;
                while (doLoop && r.Peek() > -1)
                {			
					string buf = r.ReadLine();
					int p = buf.IndexOf(':');
					if(p!=-1)
					{
						string key = buf.Substring(0, p).Trim();
						if (key == LoadOptions.CONTENT_LOCATION)
						{
							stream.Seek(0, System.IO.SeekOrigin.Begin);
							// IndexOf(string) is case-sensitive here, so "MSO" does not count.
							if (buf.IndexOf("mso") != -1)
							{
								return 3;
							}
							doLoop = false;
						}
					}
				}
			}
            else
            {
                // Only the low four bytes of val are compared, after any prefix and whitespace
                // have been shifted out.
                long lfh = (val & 0xFFFFFFFF) ;
                if (lfh == 0x75716573L || lfh == 0x776F6C66L)
                {
                    return 5;
                }
                if (lfh == 0x46445025L)
                {
                    return 8;
                }
            }
            // Reset stream to initial state
			stream.Seek(0, System.IO.SeekOrigin.Begin);

			return -1;
		}

        /// <summary>
        /// With a null stream, signature keeps its compound value, so the compound branch inspects
        /// the caller's PackageFolder directly and no stream position is touched. fileName is only
        /// read for its extension.
        /// </summary>
        internal static FileFormatInfo BuildFormatInfo(string fileName, Stream stream, PackageFolder file)
		{
			//Instantiate File Format Info

			FileFormatInfo i = new FileFormatInfo();
			// Position restored at the end of the compound branch.
			long curPos = 0;

			BinaryReader reader = null;
			// Starts at the compound-document value so that a call without a stream goes straight
			// to the compound branch.
			long signature = -2226271756974174256L;
		    
			if (fileName != null)
			{
                // Extension pre-pass that sets a provisional type, which a signature branch may
                // overwrite. A ".vss" compound file whose root holds the contents stream ends as
                // VSD, while one matching no stream test stays VSS.
                switch (System.IO.Path.GetExtension(fileName).ToLower())
				{
                    case ".csv":
						i.FormatType = FileFormatType.CSV;
						break;
                    case ".txt":
						i.FormatType = FileFormatType.TabDelimited;
						break;
                    case ".vss":
                        i.FormatType = FileFormatType.VSS;
                        break;
                    case ".vst":
                        i.FormatType = FileFormatType.VST;
                        break;
                    case ".vtx":
                        i.FormatType = FileFormatType.VTX;
                        break;
                    case ".vsx":
                        i.FormatType = FileFormatType.VSX;
                        break;
				}
			}
			// If the given file is seekable save its position
			if (stream != null)
			{
				// Streams of eight bytes or fewer are reported as Unknown at once, discarding any
				// extension-derived type, so a 5-byte ".csv" file comes back Unknown. Reading
				// Length needs a seekable stream.
				if (stream.Length <= 8)
				{
					i.FormatType = FileFormatType.Unknown;
					return i;
				}
				curPos = stream.Position;				
                reader = new BinaryReader(stream);
                // BinaryReader reads the eight bytes little-endian, and the seek back leaves the
                // stream at curPos for the branches below.
                signature = reader.ReadInt64();
                stream.Seek(-8, SeekOrigin.Current);
			}
		    
			if (signature == -2226271756974174256L)
			{
			    try
			    {
			        if (file == null)
			        {
                        // Parsing is only needed when no opened root storage was supplied. Any
                        // failure is rethrown as InvalidDataException, with the original as the
                        // inner exception.
                        file = new CompoundDocument(stream).GetRootStorage();
			        }
			    }
			    catch (Exception ex)
			    {
			        throw new InvalidDataException("The compound file could not be opened.", ex);
			    }
				// From here on, file is used without a null check. The catch above reports a
				// compound document that could not be opened.
				i.ClassId = file.GetFolderId();

				// The stream tests form an else-if chain in this order, so the first named stream
				// found fixes the type. A root holding none of them keeps the extension-derived or
				// Unknown type.
				if (file.GetStream(OleIdConst.WORDDOCSTREAM) != null)
				{
					i.FormatType = FileFormatType.Excel97To2003;
					MemoryStream WordStream = file.GetStream(OleIdConst.WORDDOCSTREAM);
					WordStream.Seek(0, System.IO.SeekOrigin.Begin);
				}
				else if (file.GetStream(OleIdConst.FLASHWORKSPACE) != null)
				{
					i.FormatType = FileFormatType.VDW;
				}
				else if (file.GetStream(OleIdConst.CONTENTSSTREAM) != null)
				{
					MemoryStream ms = file.GetStream(OleIdConst.CONTENTSSTREAM);
					byte[] bo = new byte[6];
					ms.Read(bo, 0, bo.Length);

					i.FormatType = FileFormatType.VSD;
				}
				else if (file.GetStream(OleIdConst.WORDDOCUMENTSTREAM) != null)
				{
					i.FormatType = FileFormatType.Doc;
				}
				else if (file.GetStream(OleIdConst.POWERPOINTSTREAM) != null)
				{
					i.FormatType = FileFormatType.Ppt;
				}
				else if (file.GetStream(OleIdConst.DRUWFILELEGACYSTREAM) != null)
				{
					i.FormatType = FileFormatType.Ooxml;
					// Only this branch marks the result as encrypted.
					i.Encrypted = true;
				}
				else if (file.GetStream(OleIdConst.WORKBOOKSTREAM) != null)
				{
					MemoryStream st = file.GetStream(OleIdConst.WORKBOOKSTREAM);

					byte[] bt = new byte[6];
					st.Read(bt, 0, bt.Length);

					// The workbook stream counts only when its first six bytes equal this exact
					// sequence; otherwise the type is left as it was.
					if (bt[0] == 0x09 && bt[1] == 0x08 && bt[2] == 0x10 && bt[3] == 0x00 && bt[4] == 0x00 && bt[5] == 0x06)
					{
						i.FormatType = FileFormatType.Excel97To2003;
						st.Seek(0, System.IO.SeekOrigin.Begin);
                        st.Seek(0, System.IO.SeekOrigin.Begin);
					}
				}
				else if (file.GetStream(OleIdConst.OLE10NATIVESTREAM) != null)
				{
					i.FormatType = FileFormatType.Ole10Native;
				}
				else if (file.GetStream(OleIdConst.EQUATIONCONTENTSSTREAM) != null)
				{
					i.FormatType = FileFormatType.MSEquation;
				}
				else if (file.GetFolder(OleIdConst.NAMEID) != null)
				{
					i.FormatType = FileFormatType.MapiMessage;
				}
				else if (file.GetFolderId().CompareTo(new Guid(OleIdConst.MAPI)) == 0)
				{
					i.FormatType = FileFormatType.MapiMessage;
				}

				// Runs after the chain and overrides whatever it chose: any root entry whose name
				// starts with the MAPISTREAM prefix makes the file a MapiMessage.
				// StartsWith(string) here uses the current culture.
				foreach ( string key in file.Keys)
				{
					if (key.StartsWith(OleIdConst.MAPISTREAM))
					{
						i.FormatType = FileFormatType.MapiMessage;
						break;
					}
				}
			    
				// stream is null when only a PackageFolder was passed; otherwise the caller's
				// stream returns to its entry position.
				if (stream != null)
				{
					stream.Seek(curPos, System.IO.SeekOrigin.Begin);
				}
			}
			else if ((signature & 0xFFFFFFFF) == 0x04034B50L)
			{
				// The whole stream is copied into memory and the package is opened over the copy,
				// so closing the package and the MemoryStream afterwards leaves the caller's
				// stream open.
				MemoryStream ms = new MemoryStream();
				DataConversionHelper.CopyStreamAndRewind(stream, ms);
				var package = DocumentPart.Open(ms);

				// DetectOpenXmlFormat returns false only when no content-types reader could be
				// opened. In that case ODS is chosen if FindEntry still locates
				// ZonePath.CONTENT_TYPES_PATH; otherwise the type stays Unknown, as that method
				// reset it.
				if (!DetectOpenXmlFormat(package, i))
				{                    
				    if(package.FindEntry(ZonePath.CONTENT_TYPES_PATH, true)!= -1)
				        i.FormatType = FileFormatType.ODS;
				}
				package.Close();
				ms.Close();
			}
			else if ((signature & 0xFFFFFFFF) == 0x46445025L)
			{
				// The low four bytes match the same signature SniffTextFormat reports as code 8.
				i.FormatType = FileFormatType.Pdf;
			}
            else
            {
                // Codes 5 and 8 have no case of their own and fall through to image detection.
                int ff = SniffTextFormat(stream, reader, signature);
                // SniffTextFormat leaves the stream at offset 0 for codes 1, 2, 3 and -1, so each
                // case below reads from the start.
                switch (ff)
                {
                    case 1:
                        // MoveToContent positions on the root element. Its exact, case-sensitive
                        // name picks Excel2003XML or VDX, and any other root becomes generic XML.
                        PullParser x = new PullParser(stream);
                        x.MoveToContent();
                        if (x.Name() == "Workbook")
                        {
                            i.FormatType = FileFormatType.Excel2003XML;
                        }
                        else if (x.Name() == "WorkspaceDocument")
                        {
                            i.FormatType = FileFormatType.VDX;
                        }
                        else
                        {
                            i.FormatType = FileFormatType.XML;
                        }
                        // Rewinds after parsing so the stream is left at offset 0, like the other
                        // text cases.
                        stream.Seek(0, System.IO.SeekOrigin.Begin);
                        break;
                    case 2:
                    case 3:
                        i.FormatType = FileFormatType.Html;
                        break;
                    default:
                        // MapImageFormat turns any unlisted detector result into Unknown, which
                        // triggers the extension fallback below.
                        ImageFormat2 fmt = ImageFormatDetector.DetectFormatFromStream(stream);
                        i.FormatType = FileFormatUtil.MapImageFormat(fmt);
                        break;
                }
				// If Detected format is unknown then try to obtain it from file extension
				if ( i.FormatType == FileFormatType.Unknown && fileName != null)
				{
					switch (System.IO.Path.GetExtension(fileName).ToLower())
					{
                        case ".csv":
							i.FormatType = FileFormatType.CSV;
							break;
                        case ".txt":
							i.FormatType = FileFormatType.TabDelimited;
							break;
                        case ".vss":
                            i.FormatType = FileFormatType.VSS;
                            break;
                        case ".vst":
                            i.FormatType = FileFormatType.VST;
                            break;
                        case ".vtx":
                            i.FormatType = FileFormatType.VTX;
                            break;
                        case ".vsx":
                            i.FormatType = FileFormatType.VSX;
                            break;
					}
				}
			}
			return i;
		}
        internal static FileFormatType MapImageFormat(ImageFormat2 fmt)
        {
            // Covers seven image kinds; every other ImageFormat2 value maps to Unknown.
            switch (fmt)
            {
                
                case ImageFormat2.Bmp: return FileFormatType.Bmp;
                case ImageFormat2.Png: return FileFormatType.Png;
                case ImageFormat2.Jpeg: return FileFormatType.Jpg;
                case ImageFormat2.Emf: return FileFormatType.Emf;
                case ImageFormat2.Wmf: return FileFormatType.Wmf;
                case ImageFormat2.Gif: return FileFormatType.Gif;
                case ImageFormat2.Tiff: return FileFormatType.TIFF;
                default: return FileFormatType.Unknown;
            }
        }
        private static bool DetectOpenXmlFormat(DocumentPart package, FileFormatInfo i)
		{
		    // A null reader means the content-types part could not be opened, and that is the only
		    // false result.
		    PullParser ctp = EncodingDetector2.OpenPartReader(package, "/[Content_Types].xml", true);
			// Resetting first means an extension-derived guess from BuildFormatInfo never survives
			// this path.
			i.FormatType = FileFormatType.Unknown;
			if (ctp == null)
			    return false;
			ctp.MoveToContent();
			// A root element with no children yields true with type Unknown.
			if (ctp.IsEmpty())
				return true;
			// Read steps past the root start tag. Each pass then skips non-element nodes and
			// inspects one element's content-type attribute.
			ctp.Read();			
			while (ctp.NodeType() != XmlNodeType.EndDocument)
			{
				ctp.MoveToContent();		
				if (ctp.NodeType() != XmlNodeType.Element)
				{
					ctp.Skip();
					continue;
				}
				// Values matching none of the cases leave the type Unknown and the scan moves on.
				string contentType = ctp.GetAttribute(OpcData.CONTENT_TYPE); 
				switch(contentType)
				{
					// Excel
					case OpcData.EXCEL_MAIN_GLOBAL:
						i.FormatType = FileFormatType.Xlsx;
						break;
					case OpcData.EXCEL_MAIN_GLOBAL_10:
						i.FormatType = FileFormatType.Xltx;
						break;
					case OpcData.EXCEL_MAIN_MACROU_GLOBAL:
						i.FormatType = FileFormatType.Xlsm;
						break;
					case OpcData.EXCEL_MAIN_MACROU_GLOBAL_10:
						i.FormatType = FileFormatType.Xltm;
						break;
						// Word
					case OpcData.WORD_MAIN_GLOBAL:
						 i.FormatType = FileFormatType.Docm;
						break;
					case OpcData.WORD_DOC_GLOBAL_MAIN_7:
                         i.FormatType = FileFormatType.Docx;
						break;
					case OpcData.WORD_TEMPLATE_GLOBAL:
						i.FormatType = FileFormatType.Dotm;
						break;
					case OpcData.WORD_MAIN_TEMPLATE_GLOBAL_7:
                        i.FormatType = FileFormatType.Dotx;
						break;
						// Power Point
					case OpcData.POWERPOINT_MAIN_GLOBAL:
						i.FormatType = FileFormatType.Pptm;
						break;
				    case OpcData.POWERPRIONT_MAIN_GLOBAL_10:
				        i.FormatType = FileFormatType.Potx;
				        break;
                    case OpcData.POWERPOINT_MAIN_GLOBAL_MACROTEMPLATE:
                        i.FormatType = FileFormatType.Potm;
                        break;
                    case OpcData.POWERPOINT_SLIDESHOW_GLOBAL_MACRO:
                        i.FormatType = FileFormatType.Ppsm;
                        break;
					case OpcData.POWERPOINT_MAIN_GLOBAL_12:
						i.FormatType = FileFormatType.Ppsx;
						break;
					case OpcData.POWERPOINT_MAIN_GLOBAL_8:
						i.FormatType = FileFormatType.Pptx;
						break;
				    case OpcData.POWERPOINT_SLIDE_GLOBAL:
				        i.FormatType = FileFormatType.SLDX;
				        break;
						
						// Vector
					case OpcData.VECTOR_DRAWING:
						i.FormatType = FileFormatType.VSDX;
						break;
					case OpcData.VECTOR_TEMPLATE:
						i.FormatType = FileFormatType.VSTX;
						break;
					case OpcData.VECTOR_STENCIL:
						i.FormatType = FileFormatType.VSSX;
						break;
					case OpcData.VECTOR_MACRO_DRAWING:
						i.FormatType = FileFormatType.VSDM;
						break;
					case OpcData.VECTOR_MACRO_STENCIL:
						i.FormatType = FileFormatType.VSSM;
						break;
					case OpcData.VECTOR_MACRO_TEMPLATE:
						i.FormatType = FileFormatType.VSTM;
						break;

					default: break;
				}

				// The first recognised content type wins and ends the scan; otherwise Skip moves
				// past the element and its children. A package whose entries match no case still
				// returns true, with type Unknown.
				if (i.FormatType != FileFormatType.Unknown)
				    break;
				ctp.Skip();
			}				
			return true;
        }
        internal static LoadFileFormat ToLoadFormat(FileFormatType type)
        {
            // Drawing, stencil and template variants of each family fold onto one load format,
            // while the three macro-enabled package types keep their own. Every other type,
            // Unknown and non-drawing formats included, gives Vdx.
            switch (type)
            {
                case FileFormatType.VSD:
                case FileFormatType.VSS:
                case FileFormatType.VST:
                case FileFormatType.VDW:
                    return LoadFileFormat.Vsd;
                case FileFormatType.VDX:
                case FileFormatType.VSX:
                case FileFormatType.VTX:
                    return LoadFileFormat.Vdx;
                case FileFormatType.VSDX:
                case FileFormatType.VSTX:
                case FileFormatType.VSSX:
                    return LoadFileFormat.Vsdx;
                case FileFormatType.VSDM:
                    return LoadFileFormat.Vsdm;
                case FileFormatType.VSSM:
                    return LoadFileFormat.Vssm;
                case FileFormatType.VSTM:
                    return LoadFileFormat.Vstm;
                default:
                    return LoadFileFormat.Vdx;
            }
        }
        internal static System.Guid GetControlClassId(Aspose.Diagram.ActiveXControls.ControlType ct)
        {
            // Each control type maps to a fixed class GUID. Label and TextBox share one, and any
            // other value gets the GUID in the default case.
            switch(ct)
            {
                case Aspose.Diagram.ActiveXControls.ControlType.CommandButton:
                    return new Guid("{D7053240-CE69-11CD-A777-00DD01143C57}");
                case Aspose.Diagram.ActiveXControls.ControlType.Image:
                    return new Guid("{4C599241-6926-101B-9992-00000B65C6F9}");
                case Aspose.Diagram.ActiveXControls.ControlType.ScrollBar:
                    return new Guid("{DFD181E0-5E2F-11CE-A449-00AA004A803D}");
                case Aspose.Diagram.ActiveXControls.ControlType.CheckBox:
                    return new Guid("{8BD21D40-EC42-11CE-9E0D-00AA006002F3}");
                case Aspose.Diagram.ActiveXControls.ControlType.ComboBox:
                    return new Guid("{8BD21D30-EC42-11CE-9E0D-00AA006002F3}");
                case Aspose.Diagram.ActiveXControls.ControlType.ListBox:
                    return new Guid("{8BD21D20-EC42-11CE-9E0D-00AA006002F3}");
                case Aspose.Diagram.ActiveXControls.ControlType.ToggleButton:
                    return new Guid("{8BD21D60-EC42-11CE-9E0D-00AA006002F3}");
                case Aspose.Diagram.ActiveXControls.ControlType.SpinButton:
                    return new Guid("{79176FB0-B7F2-11CE-97EF-00AA006D2776}");
                case Aspose.Diagram.ActiveXControls.ControlType.RadioButton:
                    return new Guid("{8BD21D50-EC42-11CE-9E0D-00AA006002F3}");
                case Aspose.Diagram.ActiveXControls.ControlType.Label:
                case Aspose.Diagram.ActiveXControls.ControlType.TextBox:
                    return new Guid("{4C599240-6926-101B-9992-00000B65C6F9}");
                default:
                    return new Guid("{97B4E953-D383-414D-80AD-C2122273F159}");
            }
        }
	}
}
