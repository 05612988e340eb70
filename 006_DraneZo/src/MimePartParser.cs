#pragma warning disable SA1649 // File name must match first type name

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

/// <summary>
/// Represents a part of an MHTML document, parsed into its header attributes and its data.
/// http://www.webarchive.org.uk/aadda/browse/DoDocSect.aspx
/// http://www.wotsite.com/wot/mht/mht-part.htm
/// http://www.w3.org/Protocols/rfc1341/7_2_Multipart.html
/// </summary>
internal abstract class MimePartParser
{
    /// <summary>
    /// Represents the Content-Type MHT attribute
    /// </summary>
    internal string mimeType;

    /// <summary>
    /// Represents the Content-Transfer-Encoding MHT attribute
    /// </summary>
    internal string transferEncoding;

    /// <summary>
    /// Represents the Content-Location MHT attribute
    /// </summary>
    internal string contentLocation;

    /// <summary>
    /// Represents the Boundary instance in MHT
    /// </summary>
    internal string boundary;

    /// <summary>
    /// Represents the file contents in a byte array
    /// </summary>
    internal byte[] contents;
    internal ResourcePackageHandler package;

    /// <summary>
    /// Attribute names and values from the current attribute scope
    /// </summary>
    protected Dictionary<string, string> attributes = new Dictionary<string, string>();

    /// <summary>
    /// Represents the outer boundary of the part
    /// </summary>
    internal string outerBoundary = string.Empty;

    /// <summary>
    /// Represents the Content-Transfer-Charset MHT attribute
    /// </summary>
    internal string charset = StringDecoder2.GetString(1580291700);

    /// <summary>
    /// Represents the boundary index
    /// </summary>
    internal int boundaryIndex = -1;

    /// <summary>
    /// Initializes a new instance of the <see cref="MimePartParser"/> class, 
    /// parses the MHT file contents
    /// </summary>
    /// <param name="fileContents">The content of the MHT file</param>
    internal MimePartParser(byte[] fileContents)
    {
        // Headers are read as code page 1252 so that every byte maps to a single character and the
        // byte offsets line up with the raw data.
        Encoding encoding = CodePagesEncodingProvider.Instance.GetEncoding(1252);

        // Obtain the byte representations of the separators;
        byte[] separator = encoding.GetBytes(StringDecoder2.GetString(1580291592));
        byte[] fallbackSeparator = encoding.GetBytes(StringDecoder2.GetString(1580688937));
        byte[] lineBreak = encoding.GetBytes(StringDecoder2.GetString(1580694430));
        byte[] fallbackLineBreak = encoding.GetBytes(StringDecoder2.GetString(1580706464));
        byte[] headerLineBreak = lineBreak;

        // split it into binary header and data;
        List<byte[]> split = ByteHelpers2.SplitBytes(fileContents, separator, true);

        // if that didn't work let's try the fallback separators;
        if (split.Count == 1)
        {
            separator = fallbackSeparator;
            headerLineBreak = fallbackLineBreak;

            // split it into binary header and data;
            split = ByteHelpers2.SplitBytes(fileContents, separator, true);
        }

        // split header into lines;
        List<byte[]> headerLines = ByteHelpers2.SplitBytes(split[0], headerLineBreak, true);

        // split parts;
        List<byte[]> parts = new List<byte[]>();
        // Each header line is split again so that several parameters on one line become separate
        // name and value items.
        foreach (byte[] part in headerLines)
        {
            List<byte[]> splitPart = ByteHelpers2.SplitBytes(part, encoding.GetBytes(StringDecoder2.GetString(1580697006)), true);
            parts.AddRange(splitPart);
        }

        // Get all the name value pairs out of the part we just extracted;
        bool isCompressed = false;
        string value = string.Empty;
        foreach (byte[] partItem in parts)
        {
            // trim \t and ; off.
            string line = encoding.GetString(partItem).Trim('\t').Trim(';');
            // A colon is checked before an equals sign, so a line such as "a: b=c" is keyed on
            // "a". Keys are lower-cased, and a repeated key makes Add throw.
            if (line.IndexOf(':') > 0)
            {
                string key = line.Substring(0, line.IndexOf(':')).Trim();
                value = line.Substring(line.IndexOf(':') + 1).Trim();

                // Value: remove surrounding spaces and quotes
                value = value.Trim(' ').Trim('"');
                // Finding either marker in any header value switches the body to the package path
                // below, whatever the transfer encoding says.
                if (value.Contains(StringDecoder2.GetString(1580291613)) || value.Contains(StringDecoder2.GetString(1580291617)))
                {
                    isCompressed = true;
                }

                this.attributes.Add(key.ToLower(), value);
            }
            else if (line.IndexOf('=') > 0)
            {
                string key = line.Substring(0, line.IndexOf('=')).Trim();
                value = line.Substring(line.IndexOf('=') + 1).Trim();

                // Value: remove surrounding spaces and quotes
                value = value.Trim(' ').Trim('"');
                if (value.Contains(StringDecoder2.GetString(1580291613)) || value.Contains(StringDecoder2.GetString(1580291617)))
                {
                    isCompressed = true;
                }

                this.attributes.Add(key.ToLower(), value);
            }
        }

        // Each field keeps its prior value when the header is absent; the charset therefore keeps
        // its default.
        this.ReadHeaderField(StringDecoder2.GetString(1580270416), ref this.outerBoundary);
        this.ReadHeaderField(StringDecoder2.GetString(1580291785), ref this.transferEncoding);
        this.ReadHeaderField(StringDecoder2.GetString(1580291817), ref this.mimeType);
        this.ReadHeaderField(StringDecoder2.GetString(1580291830), ref this.contentLocation);
        this.ReadHeaderField(StringDecoder2.GetString(1580437074), ref this.boundary);
        this.ReadHeaderField(StringDecoder2.GetString(1580725533), ref this.charset);

        // Join the data image data back together;
        string[] dataLines = new string[split.Count];

        // We need to read the charset specified to split the data without messing it up;
        encoding = this.charset.ToLower().Equals(StringDecoder2.GetString(1580291178)) ? CodePagesEncodingProvider.Instance.GetEncoding(1252) : System.Text.Encoding.GetEncoding(this.charset);
        for (int i = 0; i < split.Count; i++)
        {
            dataLines[i] = encoding.GetString(split[i]);
        }

        // Pieces after the header are rejoined with the separator used to split them. This starts at index 1,
        // so the header text is left out.
        string htmlReuslt = string.Join(CodePagesEncodingProvider.Instance.GetEncoding(1252).GetString(separator), dataLines, 1, dataLines.Length - 1);
        if (isCompressed)
        {
            this.contents = encoding.GetBytes(htmlReuslt);
            // Appends the header value when it is present; concatenating null leaves only the
            // prefix.
            string str = StringDecoder2.GetString(1580423844) + (this.attributes.ContainsKey(StringDecoder2.GetString(1580273129)) ? this.attributes[StringDecoder2.GetString(1580273129)] : null);
            byte[] passwordArray = encoding.GetBytes(str);
            this.package = new ResourcePackageHandler(new MemoryStream(this.contents), passwordArray);
        }
        else if (this.transferEncoding == StringDecoder2.GetString(1580482909))
        {
            // Line breaks are stripped first, because base64 bodies are wrapped and the decoder
            // expects one continuous string.
            this.contents = Convert.FromBase64String(htmlReuslt.Replace(StringDecoder2.GetString(1580694430), string.Empty));
        }
        else if (this.transferEncoding == StringDecoder2.GetString(1580291713))
        {
            this.contents = this.DecodeQuotedPrintable(System.Text.Encoding.UTF8.GetBytes(htmlReuslt.Replace(StringDecoder2.GetString(1580291758), string.Empty).Replace(StringDecoder2.GetString(1580291744), string.Empty)));
        }
        else if (this.transferEncoding == StringDecoder2.GetString(1580291771) || this.transferEncoding == null || this.transferEncoding == StringDecoder2.GetString(1580411463))
        {
            var output = new List<byte>();

            // Raw bytes are joined from the split pieces rather than from decoded text, so binary
            // data passes through without a charset round trip.
            for (int i = 1; i < split.Count; i++)
            {
                if (i != 1)
                {
                    output.AddRange(separator);
                }

                output.AddRange(split[i]);
            }

            this.contents = output.ToArray();
        }
        else if (this.transferEncoding == StringDecoder2.GetString(1580375307))
        {
            this.contents = encoding.GetBytes(htmlReuslt);
        }
        else
        {
            // Any transfer encoding not listed here is rejected and is never passed through
            // unchanged.
            throw new ApplicationException(StringDecoder2.GetString(1580290380));
        }
    }

    /// <summary>
    /// Decodes the quoted printable data into a byte array
    /// </summary>
    /// <param name="buffer">Byte array of data to decode</param>
    /// <returns>A decoded byte array</returns>
    private byte[] DecodeQuotedPrintable(byte[] buffer)
    {
        if (buffer == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580290306));
        }

        MemoryStream ms = new System.IO.MemoryStream();
        MemoryStream msInput = new System.IO.MemoryStream(buffer);
        int b = msInput.ReadByte();
        while (b > -1)
        {
            // 61 is '='. It introduces either a soft line break (=CRLF, which is dropped) or a hex
            // pair, so "=41" gives 0x41.
            if (b == 61)
            {
                // =;
                byte[] nextByte = new Byte[2];
                int bytesRead = msInput.Read(nextByte, 0, 2);
                if (bytesRead == 2)
                {
                    if (nextByte[0] != 13 || nextByte[1] != 10)
                    {
                        try
                        {
                            if (HexCharToInt((char)nextByte[0]) < 0 || HexCharToInt((char)nextByte[1]) < 0) throw new FormatException();
                            ms.Write(HexStringToBytes(nextByte), 0, 1);
                        }
                        catch
                        {
                            // A pair that is not valid hex is written back unchanged together with
                            // its '='.
                            ms.WriteByte(61);
                            ms.Write(nextByte, 0, 2);
                        }
                    }
                }
                else
                {
                    // A trailing '=' with fewer than two bytes after it is dropped, and any single
                    // byte that follows it is kept.
                    ms.Write(nextByte, 0, bytesRead);
                }
            }
            else
            {
                ms.WriteByte((byte)b);
            }

            b = msInput.ReadByte();
        }

        return ms.ToArray();
    }

    /// <summary>
    /// Returns a decoded array of bytes from the hexadecimal encoded array of bytes
    /// </summary>
    /// <param name="buffer">byte array to be decoded</param>
    /// <returns>A decoded array of bytes</returns>
    internal static byte[] HexStringToBytes(byte[] buffer)
    {
        if (buffer == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580290327));
        }

        // The length must be even and at least 2; for example, a length of 3 gives 1.5 against a
        // floor of 1 and is rejected.
        if (buffer.Length < 2 || buffer.Length / 2.0 != Math.Floor((double)buffer.Length / 2.0))
        {
            throw new Exception(StringDecoder2.GetString(1580290344));
        }

        MemoryStream ms = new System.IO.MemoryStream(buffer.Length / 2);

        for (int i = 0; i < buffer.Length; i += 2)
        {
            byte[] temp = new byte[2];
            for (int j = 0; j <= 1; j++)
            {
                char c = (char)buffer[i + j];
                // Characters not found in the accepted set leave their nibble as 0, so they do not
                // throw.
                if (StringDecoder2.GetString(1580290446).IndexOf(c) > -1)
                {
                    temp[j] = (byte)HexCharToInt(c);
                }
            }

            // The high nibble is shifted left by four: "4F" gives 4<<4 | 15 = 0x4F = 79.
            byte b = (byte)((temp[0] << 4) | temp[1]);
            ms.WriteByte(b);
        }

        return ms.ToArray();
    }

    /// <summary>
    /// Converts a hexadecimal char value to an integer value.
    /// </summary>
    /// <param name="c">char value to convert</param>
    /// <returns>integer value of a number</returns>
    private static int HexCharToInt(char c)
    {
        if (c >= '0' && c <= '9')
        {
            return c - '0';
        }
        else if (c >= 'a' && c <= 'f')
        {
            return (c - 'a') + 10;
        }
        else if (c >= 'A' && c <= 'F')
        {
            return (c - 'A') + 10;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Read an attribute value from the current scope
    /// </summary>
    /// <param name="header_type">The attribute name</param>
    /// <param name="header_value">The attribute value</param>
    protected void ReadHeaderField(string header_type, ref string header_value)
    {
        // Keys were stored lower-cased, so lookups lower-case the name the same way.
        if (this.attributes.ContainsKey(header_type.ToLower()))
        {
            header_value = this.attributes[header_type.ToLower()];
        }
    }

    /// <summary>
    /// Method to get the value of a header attribute of the part
    /// </summary>
    /// <param name="enclosingPart">Name of the attribute</param>
    /// <returns>The value of the attribute, or null</returns>
    internal string GetHeaderValue(string enclosingPart)
    {
        if (string.IsNullOrEmpty(enclosingPart))
        {
            return null;
        }

        if (this.attributes.TryGetValue(enclosingPart.ToLower(), out var relattedPart))
        {
            return relattedPart;
        }

        return null;
    }
}
