/*
 * Asks a remote server for the status of a certificate: a request is built from the issuer and the
 * certificate's serial number, posted over HTTP to a URL taken from the settings or else read from
 * one of the certificate's extensions, and the reply is parsed into a CertificateWrapper.
 * GetStatus also rebuilds the same identifier locally and compares it with the one in the reply
 * before returning a status item, while SendOcspRequest returns the parsed reply unchecked. The
 * other classes are independent helpers: an XML item writer, a fixed-size byte buffer, a codec
 * factory, a character-code subtable, a viewport-unit length converter, a console reader source,
 * an expression evaluator, a format-name provider and a shared default node.
 */
using DraneZo;
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Text;

internal sealed partial class OcspClient
{
    /// <summary>
    /// May be null; every use checks it first. When present it supplies the request timeout and a
    /// server URL that overrides the one found in the certificate.
    /// </summary>
    private OcspSettings settings;

    /// <summary>
    /// Size of each chunk ReadToEnd asks for; it limits one Read call, not the total reply size.
    /// </summary>
    private readonly int bufferSize = 32768;

    internal OcspClient(OcspSettings settings)
    {
        this.settings = settings;
    }

    /// <summary>
    /// Returns the parsed reply without comparing its certificate identifier with the request,
    /// unlike GetStatus.
    /// </summary>
    internal CertificateWrapper SendOcspRequest(X509Certificate2 certificate, X509Certificate2 issuer)
    {
        var response = this.RequestOcspResponse(certificate, issuer);
        return this.ParseResponse(response);
    }

    /// <summary>
    /// Precondition: the chain holds at least two entries, index 0 being the certificate and index
    /// 1 its issuer; only the stream overload of GetStatus checks the count.
    /// </summary>
    internal CertificateWrapper SendOcspRequest(CertificateHolder holder)
    {
        if (holder == null)
            throw new ArgumentMissingException(StringDecoder2.GetString(1581074973));

        // Both certificates are rebuilt from their raw bytes, so the request works on new
        // X509Certificate2 objects rather than the chain entries.
        return this.SendOcspRequest(
            new X509Certificate2(holder.Chain[0].GetRawCertData()),
            new X509Certificate2(holder.Chain[1].GetRawCertData()));
    }

    internal OcspResponseItem GetStatus(CertificateHolder holder)
    {
        if (holder == null)
            throw new ArgumentMissingException(StringDecoder2.GetString(1581074973));

        return this.GetStatus(
            new X509Certificate2(holder.Chain[0].GetRawCertData()),
            new X509Certificate2(holder.Chain[1].GetRawCertData()));
    }

    /// <summary>
    /// Loads the chain from the stream with the given password and rejects chains shorter than two
    /// before delegating, because the holder overload reads indexes 0 and 1.
    /// </summary>
    internal OcspResponseItem GetStatus(Stream stream, string password)
    {
        var holder = new CertificateHolder(stream, password);
        if (holder.Chain.Count < 2)
            throw new ArgumentMissingException(StringDecoder2.GetString(1581074979));

        return this.GetStatus(holder);
    }

    /// <summary>
    /// Request then parse with verification; the verification throws rather than returning a
    /// mismatched status.
    /// </summary>
    private OcspResponseItem GetStatus(X509Certificate2 certificate, X509Certificate2 issuer)
    {
        var ocspResponse = this.RequestOcspResponse(certificate, issuer);
        return this.ParseResponse(certificate, issuer, ocspResponse);
    }

    /// <summary>
    /// Sends the bytes with the given content type and Accept header and returns the whole reply
    /// body. Without settings the HttpWebRequest default timeout applies. Only SecurityException is
    /// rewrapped as PdfException; other failures such as a WebException propagate unchanged.
    /// </summary>
    private byte[] PostRequest(string url, byte[] data, string contentType, string accept)
    {
        try
        {
            var request = (HttpWebRequest)WebRequest.Create(url);

            request.Method = StringDecoder2.GetString(1580270106);
            request.ContentType = contentType;
            request.ContentLength = data.Length;
            request.Accept = accept;
            if (this.settings != null)
                request.Timeout = this.settings.RequestTimeout;

            // The body must be written and its stream closed before GetResponse is called, since
            // the length was declared up front in ContentLength.
            using (var requestStream = request.GetRequestStream())
                requestStream.Write(data, 0, data.Length);

            using (var responseStream = ((HttpWebResponse)request.GetResponse()).GetResponseStream())
                return this.ReadToEnd(responseStream);
        }
        catch (System.Security.SecurityException)
        {
            throw new PdfException(StringDecoder2.GetString(1581155132));
        }
    }

    //  method that converts input Stream to byte[]
    private byte[] ReadToEnd(Stream stream)
    {
        // Reads until Read returns 0, the end of stream. A 70000-byte reply might arrive as 32768,
        // 32768 and 4464 bytes, though a network stream may return smaller chunks; the loop does
        // not depend on chunk sizes.
        byte[] buffer; int bytesRead;
        //  using MemoryStream : allows writing and reading at the same time
        using (var outStream = new MemoryStream())
        {
            buffer = new byte[bufferSize];

            while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                // each iteration takes the bytes read and writes it to the outputstream
                outStream.Write(buffer, 0, bytesRead);

            // ToArray copies exactly the bytes written, so unused space in the last chunk never
            // reaches the caller.
            return outStream.ToArray();
        }
    }

    /// <summary>
    /// Finds the extension by its OID, requires it to be a non-empty SEQUENCE, and looks only
    /// inside its first inner sequence for an OBJECT IDENTIFIER child equal to the wanted value;
    /// the element right after it is returned as ASCII text. A missing extension, wrong shape or no
    /// match yields an empty string, which RequestOcspResponse then rejects; any parse error is
    /// rewrapped with the original as inner exception.
    /// </summary>
    private static string GetOcspUrl(X509Certificate2 certificate)
    {
        try
        {
            var extension = FindExtension(certificate, StringDecoder2.GetString(1581105564));
            if (extension == null)
                return string.Empty;

            //  sequence of sequences
            if (extension.GetTagType() != Asn1Tag.Sequence || extension.GetChildCount() == 0)
                return string.Empty;

            //  get first sequence in the outer sequence
            var innerSeq = extension[0];
            // The i + 1 bound check means a matching identifier that is the last child is skipped
            // instead of read past the end.
            for (int i = 0; i < innerSeq.GetChildCount(); i++)
            {
                if (innerSeq[i].GetTagType() == Asn1Tag.ObjectIdentifier
                    && innerSeq[i].DecodeObjectIdentifier() == StringDecoder2.GetString(1581107083)
                    && innerSeq.GetChildCount() > i + 1)
                    return AsciiToString(innerSeq[i + 1].EncodeContent());
            }
        }
        catch (Exception e)
        {
            throw new ArgumentMissingException(StringDecoder2.GetString(1581075180), e);
        }

        return string.Empty;
    }

    /// <summary>
    /// returns string representation of byte array that consists of ASCII codes
    /// </summary>
    private static string AsciiToString(byte[] array)
    {
        // Encoding.ASCII replaces bytes above 127 with '?', so non-ASCII content does not throw.
        return Encoding.ASCII.GetString(array, 0, array.Length);
    }

    /// <summary>
    /// Returns the first extension whose dotted OID string matches exactly, wrapped for ASN.1
    /// reading, or null when none matches.
    /// </summary>
    private static AsnElement FindExtension(X509Certificate2 certificate, string oid)
    {
        foreach (var extension in certificate.Extensions)
            if (extension.Oid.Value == oid)
                return new AsnElement(extension.RawData);

        return null;
    }

    /// <summary>
    /// A non-empty URL in the settings takes precedence over the one in the certificate. The
    /// certificate itself contributes only its serial number and, when needed, the URL; the issuer
    /// is what the request identifier is built from.
    /// </summary>
    private byte[] RequestOcspResponse(X509Certificate2 certificate, X509Certificate2 issuer)
    {
        string serverUrl;

        if (this.settings != null && this.settings.ServerUrl != null && this.settings.ServerUrl != string.Empty)
            serverUrl = this.settings.ServerUrl;
        else
            serverUrl = GetOcspUrl(certificate);

        if (serverUrl == null || serverUrl == string.Empty)
            throw new ArgumentMissingException(StringDecoder2.GetString(1581075191));

        // X509Certificate.GetSerialNumber returns the serial bytes in little-endian order, and
        // they are passed to BindingResult as returned.
        var serverResponse = this.PostRequest(serverUrl, this.CreateRequest(issuer, new BindingResult(certificate.GetSerialNumber())).GetRawData(),
            StringDecoder2.GetString(1581075108), StringDecoder2.GetString(1581077829));
        return serverResponse;
    }

    /// <summary>
    /// The reply is accepted only when GetPageCount reports 0; any other count raises an exception
    /// whose message includes that count. The "as" cast yields null when ReadObject returns some
    /// other type.
    /// </summary>
    private CertificateWrapper ParseResponse(byte[] data)
    {
        var basicResponse = new PdfSourceHandle(data);
        if (basicResponse.GetPageCount() == 0)
            return basicResponse.ReadObject() as CertificateWrapper;

        throw new Exception(StringDecoder2.GetString(1581077861) + basicResponse.GetPageCount().ToString() + StringDecoder2.GetString(1580704890));
    }

    /// <summary>
    /// Status is read only when the reply has exactly one extension; with zero or several the
    /// result is null.
    /// </summary>
    private OcspResponseItem ParseResponse(X509Certificate2 certificate, X509Certificate2 issuer, byte[] data)
    {
        var response = this.ParseResponse(data);
        OcspResponseItem result = null;

        if (response.GetExtensions().Length == 1)
        {
            var basicResponse = response.GetExtensions()[0];

            // Verification runs before the status is read, so a mismatched reply ends in an
            // exception and never yields a status.
            this.VerifyCertificateId(certificate, issuer, basicResponse.GetPublicKey());

            result = basicResponse.GetSignature();
        }

        return result;
    }

    /// <summary>
    /// Rebuilds the identifier from the issuer and serial number with the same algorithm name
    /// CreateRequest uses, so a reply for the requested certificate produces equal values. The byte
    /// arrays from GetPublicKeyBytes are compared first, then the GetPrivateKeyBlob values with
    /// Equals; each mismatch throws its own exception.
    /// </summary>
    private void VerifyCertificateId(X509Certificate2 certificate, X509Certificate2 issuer, CertificateKey responseId)
    {
        var certId = new CertificateKey(StringDecoder2.GetString(1581107125), issuer, new BindingResult(certificate.GetSerialNumber()));

        var hash1 = certId.GetPublicKeyBytes();
        var hash2 = responseId.GetPublicKeyBytes();
        if (!BytesEqual(hash1, hash2))
            throw new ArgumentMissingException(StringDecoder2.GetString(1581077875));

        if (!certId.GetPrivateKeyBlob().Equals(responseId.GetPrivateKeyBlob()))
            throw new ArgumentMissingException(StringDecoder2.GetString(1581077793));
    }

    /// <summary>
    /// Wraps the issuer and serial number in a CertificateKey and hands it to the CertificateKey
    /// overload of CreateRequest, which builds the request object.
    /// </summary>
    private CertificateWrapper2 CreateRequest(X509Certificate2 issuer, BindingResult serialNumber)
    {
        var certId = new CertificateKey(StringDecoder2.GetString(1581107125), issuer, serialNumber);
        return this.CreateRequest(certId);
    }

    /// <summary>
    /// The same reference, including both null, counts as equal; exactly one null or different
    /// lengths does not. Otherwise bytes are compared in order, so {1, 2} against {1, 3} returns
    /// false at index 1.
    /// </summary>
    private static bool BytesEqual(byte[] first, byte[] second)
    {
        if (first == second)
            return true;

        if (first == null || second == null)
            return false;

        if (first.Length != second.Length)
            return false;

        for (int i = 0; i < first.Length; i++)
            if (first[i] != second[i])
                return false;
        return true;
    }
}

/// <summary>
/// Writes a root element holding one child element per item. Calls must run in order: BeginDocument
/// once, WriteItem any number of times, then EndDocument; the writer comes from XslTransformBase.
/// </summary>
internal sealed class XmlDocumentWriter4 : XslTransformBase
{
    public void BeginDocument()
    {
        this.writer.WriteStartDocument();
        this.writer.WriteStartElement(StringDecoder2.GetString(1580693716));
    }

    public void WriteItem(uint id, string value)
    {
        this.writer.WriteStartElement(StringDecoder2.GetString(1580859576));
        // The invariant culture keeps the written id independent of the current thread culture.
        this.writer.WriteAttributeString(StringDecoder2.GetString(1580718051), id.ToString(System.Globalization.CultureInfo.InvariantCulture));
        this.writer.WriteAttributeString(StringDecoder2.GetString(1580909479), value);
        writer.WriteEndElement();
    }

    public void EndDocument()
    {
        // Closes the root opened in BeginDocument; XmlWriter.WriteEndDocument then closes any
        // element still open.
        this.writer.WriteEndElement();
        this.writer.WriteEndDocument();
    }

    /// <summary>
    /// Stylesheet name reported to XslTransformBase.
    /// </summary>
    public override string GetStylesheetName()
    {
        return StringDecoder2.GetString(1580909265);
    }
}

/// <summary>
/// Byte array whose length is fixed by the constructor; every method loops over that stored size,
/// not over Buffer.Length.
/// </summary>
internal sealed class ByteBuffer6
{
    public byte[] Buffer;
    private int size;

    public ByteBuffer6(int size)
    {
        this.size = size;
        this.Buffer = new byte[this.size];
        this.Clear();
    }

    /// <summary>
    /// Deep copy: the new instance gets its own array holding the same bytes.
    /// </summary>
    public ByteBuffer6 Clone()
    {
        var matrix = new ByteBuffer6(this.size);
        for (int i = 0; i < this.size; i++)
            matrix.Buffer[i] = this.Buffer[i];
        return matrix;
    }

    public void Clear()
    {
        for (int i = 0; i < this.size; i++)
            this.Buffer[i] = 0;
    }

    public int GetSize()
    {
        return this.size;
    }

    /// <summary>
    /// Copies this instance's size bytes from the source, so the source buffer must be at least as
    /// long or indexing throws.
    /// </summary>
    public void CopyFrom(ByteBuffer6 source)
    {
        for (int i = 0; i < this.size; i++)
            this.Buffer[i] = source.Buffer[i];
    }

    /// <summary>
    /// Stores high * 2 + low: high 1 and low 1 give 3, high 1 and low 0 give 2. The byte cast keeps
    /// only the low 8 bits, so high 200 and low 0 give 400, stored as 144.
    /// </summary>
    public void SetEntry(uint index, int high, int low)
    {
        this.Buffer[index] = (byte)((high << 1) + low);
    }
}

/// <summary>
/// Maps a filter kind to a codec; only FlateDecode gets DeflateEncoder, while None and every other
/// kind get ByteCopyTransform.
/// </summary>
internal sealed class ObjectFactory8
{
    public static ByteCodec2 Create(ObjectKind3 kind)
    {
        switch (kind)
        {
            case ObjectKind3.None:
                return new ByteCopyTransform();

            case ObjectKind3.FlateDecode:
                return new DeflateEncoder();

            default:
                return new ByteCopyTransform();
        }
    }

    /// <summary>
    /// Turns the name into a kind with FilterKindNames.FromName, then uses the kind overload.
    /// </summary>
    internal static ByteCodec2 Create(string name)
    {
        return Create(FilterKindNames.FromName(name));
    }

    /// <summary>
    /// A text cursor supplies the filter name through ReadLine. Any other source is replaced by its
    /// GetEpg result and the method recurses until a text cursor is reached; the cast throws if
    /// GetEpg returns something that is not an IStreamObject.
    /// </summary>
    public static ByteCodec2 Create(IStreamObject source)
    {
        if (source is ITextCursor)
            return Create(((ITextCursor)source).ReadLine());

        return Create((IStreamObject)source.GetEpg());
    }
}

/// <summary>
/// Subtable mapping a contiguous range of character codes to 16-bit values stored in an array.
/// </summary>
internal sealed class CharMapSubtable2 : CharacterCodeEntry
{
    private ushort firstCode;
    private ushort entryCount;
    private ushort[] glyphIds;
    /// <summary>
    /// Skips two 16-bit fields, reads the first code and the entry count, then that many 16-bit
    /// values, and lets the base class read its own part afterwards, so the read order must match
    /// the stored layout.
    /// </summary>
    internal override void __n4deed728285d7e8fddd012cd(BinaryStreamReader reader)
    {
        reader.ReadUInt16();
        reader.ReadUInt16();
        this.firstCode = reader.ReadUInt16();
        this.entryCount = reader.ReadUInt16();
        this.glyphIds = new ushort[this.entryCount];

        for (int i = 0; i < this.entryCount; i++)
            this.glyphIds[i] = reader.ReadUInt16();

        base.__n4deed728285d7e8fddd012cd(reader);
    }

    /// <summary>
    /// Codes outside the range from firstCode up to firstCode + entryCount, end excluded, return 0.
    /// With firstCode 32 and count 3, codes 32 to 34 read entries 0 to 2 and code 35 returns 0. The
    /// sum is computed as int, so it cannot wrap at 65535.
    /// </summary>
    public override int GetAdvance(char code)
    {
        if (code < this.firstCode || code >= firstCode + this.entryCount)
            return 0;
        return this.glyphIds[code - this.firstCode];
    }

    /// <summary>
    /// For each code in the range, a stored value of 0 counts as no mapping and is skipped. The
    /// others are looked up in the slot table and registered as a Margins2; each pair whose
    /// __n084659a3caeee90d4cc2fb0c result is 0 is also passed to SetFallback, in code order.
    /// </summary>
    internal override KeyedRegistry __naffe9d6c082526b6b57bf92b(SlotTable3 slots)
    {
        // The owner must be an EntryTable7, or the cast throws.
        var table = new KeyedRegistry(((EntryTable7)GetOwner()).HasEntries());

        for (var i = firstCode; i < firstCode + this.entryCount; i++)
        {
            var gid = GetAdvance((char)i);
            if (gid == 0) continue;

            var metrics = slots.GetEntry(gid);
            var pair = new Margins2((char)i, gid, metrics.Index, metrics.dhur);

            table.Register(pair);

            if (pair.__n084659a3caeee90d4cc2fb0c() == 0)
                table.SetFallback(pair);
        }
        return table;
    }
}

/// <summary>
/// Converts lengths between points and the viewport units vw, vh, vmin and vmax. The start
/// dimension serves as the viewport width and the end dimension as its height, since vw conversions
/// read start and vh conversions read end; all arithmetic goes through their point values.
/// </summary>
internal sealed class RelativeLengthConverter : Measurement3
{
    #region Fields

    private LengthConverter startDimension;
    private LengthConverter endDimension;
    private CssUnit2 primaryUnit;
    private CssUnit2 secondaryUnit;

    #endregion

    #region Constructor

    /// <summary>
    /// Width divided by height in points, fixed in the constructor. An 800 by 400 point viewport
    /// gives 2, so 10vw (80pt) equals 20vh.
    /// </summary>
    private readonly double ratio = 1;
    /// <summary>
    /// Rejects invalid units and null dimensions before any state is set. The primary unit is the
    /// one vmin equals, the smaller side, and the secondary the one vmax equals: 800 by 400 gives
    /// primary Vh and secondary Vw, while equal sides give primary Vw and secondary Vh.
    /// </summary>
    public RelativeLengthConverter(CssUnit2 unit, double value, LengthConverter start, LengthConverter end) : base(unit)
    {
        if (!IsValidUnit(unit))
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1580495548), unit));
        }

        if (start == null)
        {
            throw new ApplicationException(StringDecoder2.GetString(1580498273));
        }

        if (end == null)
        {
            throw new ApplicationException(StringDecoder2.GetString(1580498177));
        }

        this.SetStartDimension(start);
        this.SetEndDimension(end);

        this.ratio = (start.ConvertTo(CssUnit2.Point)) / (end.ConvertTo(CssUnit2.Point));

        // Determine whether the vertical or height dimension of the viewport
        // was scaled more by the user the definition of the
        // viewport. When calculating the percent use this dimension. We need
        // to ratio the percent by the absolute unit used to define the viewport to
        // the absolute unit the user wants to measure.
        if (start.ConvertTo(CssUnit2.Point) > end.ConvertTo(CssUnit2.Point))
        {
            this.SetPrimaryUnit(CssUnit2.Vh);
            this.SetSecondaryUnit(CssUnit2.Vw);
        }
        else
        {
            this.SetPrimaryUnit(CssUnit2.Vw);
            this.SetSecondaryUnit(CssUnit2.Vh);
        }

        this.SetValue(value);
    }

    #endregion

    #region Properties

    // The width and height of the viewport.
    internal LengthConverter GetStartDimension()
    {
        return this.startDimension;
    }

    internal void SetStartDimension(LengthConverter dimension)
    {
        this.startDimension = dimension;
    }

    internal LengthConverter GetEndDimension()
    {
        return this.endDimension;
    }

    internal void SetEndDimension(LengthConverter dimension)
    {
        this.endDimension = dimension;
    }

    private CssUnit2 GetPrimaryUnit()
    {
        return this.primaryUnit;
    }

    private void SetPrimaryUnit(CssUnit2 unit)
    {
        this.primaryUnit = unit;
    }

    private CssUnit2 GetSecondaryUnit()
    {
        return this.secondaryUnit;
    }

    private void SetSecondaryUnit(CssUnit2 unit)
    {
        this.secondaryUnit = unit;
    }
    #endregion

    #region Methods

    /// <summary>
    /// Only the unit and the two dimensions are carried over; the value of the copy starts at 0.
    /// </summary>
    public static RelativeLengthConverter Duplicate(RelativeLengthConverter source)
    {
        return new RelativeLengthConverter(source.GetUnit(), 0,
            source.GetStartDimension(), source.GetEndDimension());
    }

    protected override int Scale()
    {
        return 1000;
    }

    protected override CssUnit2 DisplayUnit()
    {
        return CssUnit2.Point;
    }

    protected override UnitKind Kind()
    {
        return UnitKind.ViewportRelative;
    }

    public override bool IsValidUnit(CssUnit2 unit)
    {
        return unit == CssUnit2.Vh || unit == CssUnit2.Vw || unit == CssUnit2.Vmax || unit == CssUnit2.Vmin || unit == CssUnit2.Point;
    }

    /// <summary>
    /// Same-unit requests return the value unchanged. Viewport-to-viewport cases scale by ratio or
    /// its inverse, using the primary and secondary units to decide which side vmin and vmax stand
    /// for. Converting to points multiplies by the chosen side over 100, and converting from points
    /// divides by it.
    /// </summary>
    protected override double Convert(CssUnit2 from, CssUnit2 to, double value)
    {
        if (!this.IsValidUnit(from))
        {
            throw new ArgumentException(StringDecoder2.GetString(1580498208));
        }

        if (!this.IsValidUnit(to))
        {
            throw new ArgumentException(StringDecoder2.GetString(1580498208));
        }

        // Just return the same value if the units are the same.
        if (from == to)
            return value;

        switch (from)
        {
            case CssUnit2.Vw:
                switch (to)
                {
                    case CssUnit2.Vh:
                        return value * this.ratio;
                    case CssUnit2.Vmin:
                        if (this.GetPrimaryUnit() == CssUnit2.Vw)
                            return value;
                        else
                            return (value * this.GetStartDimension().ConvertTo(CssUnit2.Point) /
                                    this.GetEndDimension().ConvertTo(CssUnit2.Point));
                    case CssUnit2.Vmax:
                        if (this.GetSecondaryUnit() != CssUnit2.Vw)
                            return value * this.ratio;
                        else
                            return value;
                    default:
                        // Here the target is Point: 10vw with an 800pt width gives 10 * 800 / 100
                        // = 80.
                        return value * this.GetStartDimension().ConvertTo(to) / 100D;
                }

            case CssUnit2.Vh:
                switch (to)
                {
                    case CssUnit2.Vw:
                        return value / this.ratio;
                    case CssUnit2.Vmin:
                        if (this.GetPrimaryUnit() != CssUnit2.Vh)
                            return value / this.ratio;
                        else
                            return value;
                    case CssUnit2.Vmax:
                        if (this.GetSecondaryUnit() != CssUnit2.Vh)
                            return value / this.ratio;
                        else
                            return value;
                    default:
                        return value * this.GetEndDimension().ConvertTo(to) / 100D;
                }

            case CssUnit2.Vmin:
                switch (to)
                {
                    case CssUnit2.Vw:
                        if (this.GetPrimaryUnit() != CssUnit2.Vw)
                            return value / this.ratio;
                        else
                            return value;
                    case CssUnit2.Vh:
                        if (this.GetPrimaryUnit() != CssUnit2.Vh)
                            return value * this.ratio;
                        else
                            return value;
                    // With 800 by 400, 10vmin is 10vh, i.e. 40pt; as vmax, i.e. vw, that is 40 / 8
                    // = 5, which is 10 / ratio.
                    case CssUnit2.Vmax:
                        if (this.GetSecondaryUnit() != CssUnit2.Vh)
                            return value / this.ratio;
                        else
                            return value * this.ratio;
                    default:
                        if (this.GetPrimaryUnit() != CssUnit2.Vh)
                            return value * this.GetStartDimension().ConvertTo(to) / 100D;
                        else
                            return value * this.GetEndDimension().ConvertTo(to) / 100D;
                }

            case CssUnit2.Vmax:
                switch (to)
                {
                    case CssUnit2.Vw:
                        if (this.GetSecondaryUnit() != CssUnit2.Vw)
                            return value / this.ratio;
                        else
                            return value;
                    case CssUnit2.Vh:
                        if (this.GetSecondaryUnit() != CssUnit2.Vh)
                            return value * this.ratio;
                        else
                            return value;
                    case CssUnit2.Vmin:
                        if (this.GetPrimaryUnit() != CssUnit2.Vh)
                            return value / this.ratio;
                        else
                            return value * this.ratio;
                    default:
                        if (this.GetSecondaryUnit() != CssUnit2.Vh)
                            return value * this.GetStartDimension().ConvertTo(to) / 100D;
                        else
                            return value * this.GetEndDimension().ConvertTo(to) / 100D;
                }

            // Value is percent, convert value back to unit passed so use
            // 100 as the viewport dimension.
            case CssUnit2.Point:
                switch (to)
                {
                    case CssUnit2.Vw:
                        // 80pt with an 800pt width gives 80 * 100 / 800 = 10vw.
                        return value * 100 / (this.GetStartDimension().ConvertTo(CssUnit2.Point));
                    case CssUnit2.Vh:
                        return value * 100 / (this.GetEndDimension().ConvertTo(CssUnit2.Point));
                    case CssUnit2.Vmin:
                        if (this.GetPrimaryUnit() != CssUnit2.Vh)
                            return value * 100 / (this.GetStartDimension().ConvertTo(CssUnit2.Point));
                        else
                            return value * 100 / (this.GetEndDimension().ConvertTo(CssUnit2.Point));
                    case CssUnit2.Vmax:
                        if (this.GetSecondaryUnit() != CssUnit2.Vh)
                            return value * 100 / (this.GetStartDimension().ConvertTo(CssUnit2.Point));
                        else
                            return value * 100 / (this.GetEndDimension().ConvertTo(CssUnit2.Point));
                }
                break;
        }

        throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580498383), this.GetUnit(), null);
    }

    #endregion
}

/// <summary>
/// Returns the process-wide Console.In reader on every call rather than opening a new one.
/// </summary>
internal sealed class ConsoleInput : IReaderSource
{
    public TextReader OpenReader()
    {
        return Console.In;
    }
}

internal sealed class ExpressionEvaluator2 : ModelBase
{
    /// <summary>
    /// The element may be null; the key set here is the default result the evaluation starts from.
    /// </summary>
    public ExpressionEvaluator2(string name, ReportElement element)
    {
        this.eqwd = name;
        this.target = element; isActive = false;
        this.key = StringDecoder2.GetString(1580722351);
    }

    /// <summary>
    /// The result starts as the key and is replaced in one of three cases. A name equal to one
    /// constant takes a property text from the target itself. A name ending in a suffix is read as
    /// an integer percentage of the target context's numeric property: with the property 250 and
    /// the number 10 before the suffix, 250 * 10 / 100 = 25. Any other numeric name is parsed as a
    /// length.
    /// </summary>
    public override void __nb8defe3c7382b964bf469f5e()
    {
        this.eqwe = this.key;

        var res = string.Empty;
        if (this.target != null)
            res = MarkupLoader.GetPropertyText(this.target.context, StringDecoder2.GetString(1580680880));

        if (eqwd.Equals(StringDecoder2.GetString(1580722336)))
        {
            this.eqwe = MarkupLoader.GetPropertyText(this.target, StringDecoder2.GetString(1580680880));
        }
        else if (eqwd.EndsWith(StringDecoder2.GetString(1580711229)))
        {
            // Convert.ToInt32 throws FormatException when the part before the suffix is not an
            // integer.
            var procent = Convert.ToInt32(eqwd.Replace(StringDecoder2.GetString(1580711229), string.Empty).Trim());
            if (UtilityHelpers.HasLength(res) && MarkupLoader.IsNumeric(res))
            {
                // Math.Round on a decimal rounds halves to even, so 25 at 10 percent gives 2.5,
                // stored as 2. The result is left unchanged when the property text is empty or not
                // numeric.
                this.eqwe = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(res) * (Convert.ToDecimal(procent) / Convert.ToDecimal(100)))));
            }
        }
        else if (MarkupLoader.IsNumeric(eqwd))
        {
            this.eqwe = Convert.ToString(UnitParser.ParseLength(StringDecoder2.GetString(1580680880), eqwd));
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
}

/// <summary>
/// Supplies the format name used by LocalizedTextBase.
/// </summary>
internal sealed class DisplayNameProvider6 : LocalizedTextBase
{
    protected override string GetFormatName()
    {
        return StringDecoder2.GetString(1580657844);
    }
}

internal sealed class SharedDefaults2
{
    /// <summary>
    /// Created once when the type is first used and shared by every caller.
    /// </summary>
    public static readonly INode Instance = new WrappedNode(Defaults4.ZeroMarker);
}
