/*
 * Holds several independent parts of a document-rendering library. Three CSS property handlers
 * each declare a property's kind, inheritance, initial value and keyword table, and two of them
 * change how a value is computed or resolved. A certificate verifier decodes one encoded signature
 * attribute, takes its signer certificate and a description of the expected certificate, and
 * checks a supplied certificate against that description. A TrueType glyph reader reads a font's
 * location and glyph tables. It either copies a remapped subset of glyphs into new table streams
 * or turns glyph outlines into paths. The remaining classes are small holders and an XML document
 * that does not resolve external resources.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DraneZo;

/// <summary>
/// Handles a non-inherited property whose only keyword maps to the Auto value, which is also its
/// initial value.
/// </summary>
internal sealed class CssValueValidator2 : ResolverBase4
{
    private static Registry2<CssValue3> keywords;

    static CssValueValidator2()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580457627), ValueCatalog.Palette.Auto);
    }

    public override String GetKeyName()
    {
        return StringDecoder2.GetString(1580376594);
    }

    public override ValueKind2 GetValueType() => ValueKind2.FontVariantCaps;

    public override Boolean IsInherited() => false;

    public override CssValue3 GetInitialValue() => ValueCatalog.Palette.Auto;

    public override Registry2<CssValue3> GetKeywords() => keywords;

    /// <summary>
    /// The base computation runs first, and only primitive results are screened afterwards.
    /// Primitive type 23 passes unchanged, and any primitive type other than 1 raises an error
    /// built from the measurement. Type 1 and non-primitive values are returned as computed.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement a, StyleEngine b)
    {
        CssValue3 v = base.ComputeValue(a, b);
        if (v.CSSValueType == 1)
        {
            CssPrimitiveValue p = (CssPrimitiveValue)v;
            if (p.PrimitiveType == 23)
            {
                return v;
            }
            if (p.PrimitiveType != 1)
            {
                throw PropertyHandlerBase.CreateFromToken(a);
            }
        }
        return v;
    }
}

/// <summary>
/// A missing, Initial or Auto value is resolved to the element's computed font-size. Any other
/// value goes through the base NamedColorParser resolution.
/// </summary>
internal sealed class AutoValueResolver2 : NamedColorParser
{
    public override String GetKeyName()
    {
        return StringDecoder2.GetString(1580692327);
    }

    public override ValueKind2 GetValueType() => ValueKind2.FontKerning;

    public override Boolean IsInherited() => false;

    public override CssValue3 GetInitialValue() => ValueCatalog.Palette.Initial;

    public override CssValue3 ResolveValue(Element6 a, StyleEngine b, TextBoundary c, CssStyleDeclaration d, CssValue3 e, Int32 f)
    {
        // For example, an element with no specified value gets its computed font-size, looked up
        // through the engine's index for that property.
        if (e == null || e == ValueCatalog.Palette.Initial || e == ValueCatalog.Palette.Auto)
        {
            return b.ComputeValue(a, c, b.GetPropertyIndex(ValueKind2.FontSize));
        }
        return base.ResolveValue(a, b, c, d, e, f);
    }
}

/// <summary>
/// Declares a non-inherited property with one keyword mapping to Normal, which is also its initial
/// value. Value computation is left entirely to the base class.
/// </summary>
internal sealed class CssKeywordProvider : ResolverBase4
{
    private static Registry2<CssValue3> keywords;

    static CssKeywordProvider()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Normal);
    }

    public override String GetKeyName()
    {
        return StringDecoder2.GetString(1580719880);
    }

    public override ValueKind2 GetValueType() => ValueKind2.FontVariant;

    public override Boolean IsInherited() => false;

    public override CssValue3 GetInitialValue() => ValueCatalog.Palette.Normal;

    public override Registry2<CssValue3> GetKeywords() => keywords;
}

internal sealed class SafeXmlDocument : System.Xml.XmlDocument
{
    public SafeXmlDocument()
    {
        // With no resolver, DTDs and external entities referenced by loaded XML are not fetched.
        XmlResolver = null;
    }
}

/// <summary>
/// The constructor extracts the single signed entry, the signer certificate and a CertificateSource
/// describing the expected certificate. VerifySignature later checks a candidate certificate
/// against that source. A failure at any step surfaces as ErrorCodeException.
/// </summary>
internal sealed class CertificateVerifier
{
    /// <summary>
    /// Stays null when the matched attribute value has no children or yields no primary item.
    /// </summary>
    private readonly CertificateSource responseSource;
    internal readonly CertificateBundle documentStore;
    internal readonly EncryptedContentNode certificateBundle;
    internal readonly ImageDataWrapper signerInfo;

    internal CertificateVerifier(Attribute2 attribute)
    {
        documentStore = new CertificateBundle(attribute.GetEncodedBytes());
        ICollection<EncryptedContentNode> entries = documentStore.GetEntries();
        // Exactly one entry is accepted; zero or several entries raise an error whose message
        // includes the count.
        if (entries.Count != 1)
        {
            throw new ErrorCodeException(String.Format(StringDecoder2.GetString(1581076694), entries.Count));
        }
        // The collection holds exactly one item here, so a single MoveNext positions the
        // enumerator on it.
        IEnumerator<EncryptedContentNode> enumerator = entries.GetEnumerator();
        enumerator.MoveNext();
        certificateBundle = enumerator.Current;
        try
        {
            // The signer is taken from the first certificate in the bundle info, and no other
            // certificate is consulted.
            AsnElement content = new AsnElement(documentStore.GetInfo().GetCertificates()[0].EncodeContent());
            signerInfo = new ImageDataWrapper(new CertificateStructure(content));
            AsnElement response = null;
            // Finds the first attribute that has at least two children and whose first child is an
            // object identifier equal to the first decoded identifier. The second child of that
            // attribute is its value.
            for (int i = 0; i < certificateBundle.Attributes.GetChildCount(); i++)
            {
                if (certificateBundle.Attributes[i].GetChildCount() > 1 && certificateBundle.Attributes[i][0].GetTagType() == Asn1Tag.ObjectIdentifier && certificateBundle.Attributes[i][0].DecodeObjectIdentifier() == StringDecoder2.GetString(1581076664))
                {
                    response = certificateBundle.Attributes[i][1];
                    break;
                }
            }
            // When the first identifier is present, its value is read as a sequence pair, and the
            // first leading item becomes a sequence-based source. The second identifier is tried
            // only when the first is absent.
            if (response != null)
            {
                if (response.GetChildCount() != 0)
                {
                    SequencePair pair = new SequencePair(response[0]);
                    responseSource = new CertificateSource(new AsnPairSequence(pair.ReadFirstItems()[0].ToSequence()));
                }
            }
            else
            {
                for (int i = 0; i < certificateBundle.Attributes.GetChildCount(); i++)
                {
                    if (certificateBundle.Attributes[i].GetChildCount() > 1 && certificateBundle.Attributes[i][0].GetTagType() == Asn1Tag.ObjectIdentifier && certificateBundle.Attributes[i][0].DecodeObjectIdentifier() == StringDecoder2.GetString(1581077339))
                    {
                        response = certificateBundle.Attributes[i][1];
                        break;
                    }
                }
                // Neither identifier was found, so there is nothing to compare a certificate
                // against.
                if (response == null)
                {
                    throw new ErrorCodeException(StringDecoder2.GetString(1581077370));
                }
                if (response.GetChildCount() != 0)
                {
                    // The value is wrapped as a one-element FilterParameters list, and its first
                    // primary item, if any, becomes a parameters-based source.
                    ItemLists lists = new ItemLists(new FilterParameters[] { new FilterParameters(response[0]) });
                    FilterParameters[] primary = lists.GetPrimary();
                    if (primary.Length != 0)
                    {
                        responseSource = new CertificateSource(primary[0]);
                    }
                }
            }
        }
        catch (ErrorCodeException)
        {
            // Errors that already have this type are rethrown unchanged, so their message is not
            // wrapped a second time.
            throw;
        }
        catch (Exception e)
        {
            // Any other failure during parsing becomes an ErrorCodeException that carries only the
            // original message.
            throw new ErrorCodeException(e.Message);
        }
    }

    internal AsnElement GetSignatureValue() => certificateBundle.SignatureValue;

    internal AsnElement GetCertificateList() => certificateBundle.Attributes;

    internal AsnElement GetRevocationData() => certificateBundle.RevocationData;

    /// <summary>
    /// Hashes the candidate's raw certificate encoding with the digest named by the source and
    /// requires the stored bytes to equal that hash. It then optionally matches serial number and
    /// issuer. Basic-constraint checking and X509Certificate2.Verify run last.
    /// </summary>
    internal void VerifySignature(X509Certificate2 certificate)
    {
        Byte[] hash;
        // The name is matched against four decoded names tied to SHA-1, SHA-256, SHA-384 and
        // SHA-512. An unrecognised name raises an error before any hashing happens.
        String algorithm = responseSource.GetDigestAlgorithmName();
        if (algorithm == StringDecoder2.GetString(1581076684))
        {
            hash = DigestAlgorithms.CreateHashAlgorithm(DigestHashAlgorithm.Sha1).ComputeHash(certificate.RawData);
        }
        else if (algorithm == StringDecoder2.GetString(1581076672))
        {
            hash = DigestAlgorithms.CreateHashAlgorithm(DigestHashAlgorithm.Sha256).ComputeHash(certificate.RawData);
        }
        else if (algorithm == StringDecoder2.GetString(1581077300))
        {
            hash = DigestAlgorithms.CreateHashAlgorithm(DigestHashAlgorithm.Sha384).ComputeHash(certificate.RawData);
        }
        else if (algorithm == StringDecoder2.GetString(1581077450))
        {
            hash = DigestAlgorithms.CreateHashAlgorithm(DigestHashAlgorithm.Sha512).ComputeHash(certificate.RawData);
        }
        else
        {
            throw new ErrorCodeException(StringDecoder2.GetString(1581077464));
        }
        if (!CertificateHelper.BytesEqual(responseSource.GetSignatureBytes(), hash))
        {
            throw new ErrorCodeException(StringDecoder2.GetString(1581077377));
        }
        // When the source has a chain element, two checks apply. Its encoded content must equal
        // the certificate's serial number bytes, and one of its children with tag number 4 must
        // encode exactly the certificate's issuer name. Either mismatch raises the same error.
        if (responseSource.GetCertificateChain() != null)
        {
            if (!CertificateHelper.BytesEqual(responseSource.GetCertificateChain().EncodeContent(), certificate.GetSerialNumber()))
            {
                throw new ErrorCodeException(StringDecoder2.GetString(1581077426));
            }
            // Each child is wrapped once up front, so the issuer loop can read tag numbers and
            // encodings.
            Operand2[] names = new Operand2[responseSource.GetCertificateChain().GetChildCount()];
            for (int i = 0; i != responseSource.GetCertificateChain().GetChildCount(); i++)
            {
                names[i] = Operand2.Wrap(responseSource.GetCertificateChain()[i]);
            }
            Boolean issuerFound;
            // The issuer name's raw bytes are re-wrapped as a sequence, so both sides are compared
            // in the same encoded form.
            AsnSequence issuer = new AsnSequence(new AsnElement(certificate.IssuerName.RawData));
            issuerFound = false;
            for (int i = 0; i != names.Length; i++)
            {
                if (names[i].ReadLongTagNumber() == 4 && CertificateHelper.BytesEqual(issuer.GetEncodedBytes(), names[i].GetEncodedBytes()))
                {
                    issuerFound = true;
                    break;
                }
            }
            if (!issuerFound)
            {
                throw new ErrorCodeException(StringDecoder2.GetString(1581077426));
            }
        }
        CertificateHelper.ValidateBasicConstraints(certificate);
        certificate.Verify();
    }

    internal AsnElement GetSigningCertificate()
    {
        // Returns the signer's source re-encoded. A missing signer or source raises an error
        // instead of returning null.
        if (signerInfo != null)
        {
            if (signerInfo.source != null)
            {
                return signerInfo.source.ToAsn1();
            }
        }
        throw new ErrorCodeException(StringDecoder2.GetString(1581077001));
    }

    /// <summary>
    /// Presents two parsed forms through one interface. Exactly one of sequence and parameters is
    /// non-null, depending on which constructor ran, and every getter branches on sequence.
    /// </summary>
    private sealed class CertificateSource
    {
        private readonly AsnPairSequence sequence;
        private readonly FilterParameters parameters;

        internal CertificateSource(AsnPairSequence sequence)
        {
            this.sequence = sequence;
            parameters = null;
        }

        internal CertificateSource(FilterParameters parameters)
        {
            this.parameters = parameters;
            sequence = null;
        }

        public String GetDigestAlgorithmName()
        {
            // A sequence-based source always reports the name that VerifySignature maps to SHA-1.
            if (sequence != null)
            {
                return StringDecoder2.GetString(1581076684);
            }
            // When the head identifier equals one particular decoded identifier, the name mapped
            // to SHA-256 is reported. Otherwise the identifier text itself is returned, and
            // VerifySignature accepts it only if it equals one of its four names.
            if (StringDecoder2.GetString(1581106753) == parameters.Head.DecodeObjectIdentifier())
            {
                return StringDecoder2.GetString(1581076672);
            }
            return parameters.Head.DecodeObjectIdentifier();
        }

        public Byte[] GetSignatureBytes()
        {
            // VerifySignature compares these bytes with the computed certificate hash.
            if (sequence != null)
            {
                return sequence.GetBytes();
            }
            else
            {
                return parameters.GetData();
            }
        }

        public AsnElement GetCertificateChain()
        {
            // May be null, in which case VerifySignature skips the serial and issuer checks.
            if (sequence != null)
            {
                return sequence.Certificates;
            }
            else
            {
                return parameters.Tail;
            }
        }
    }
}

internal sealed class EmptyResultFactory2 : IContentConverter
{
    /// <summary>
    /// Ignores the context and always reports an empty string with the flag set to true.
    /// </summary>
    public ConversionResult Resolve(INamedValueMap context)
    {
        return new ConversionResult(String.Empty, true);
    }
}

/// <summary>
/// Holds request options, a page list and an outline next to the node options passed to the base
/// class. Pages and outline stay null until their setters are called.
/// </summary>
internal sealed class ResourceContext4 : EmptyMarker, IPageList, IContentWriter, IPropertySet, IDisposable
{
    private RequestOptions options;
    private List<SpriteDecorator> pages;
    private IOutlineNode outline;

    public ResourceContext4(RequestOptions options, NodeOptions nodeOptions) : base(nodeOptions)
    {
        SetOptions(options);
    }

    public RequestOptions GetResources2() => options;

    private void SetOptions(RequestOptions value)
    {
        options = value;
    }

    public List<SpriteDecorator> GetPages() => pages;

    public void SetPages(List<SpriteDecorator> value) => pages = value;

    /// <summary>
    /// Returns a fixed kind regardless of the object's state.
    /// </summary>
    public override NodeKind8 Font() => NodeKind8.Annot;

    public IOutlineNode GetOutline() => outline;

    public void SetOutline(IOutlineNode value) => outline = value;
}

internal sealed partial class TrueTypeGlyphReader
{
    /// <summary>
    /// Every table access starts with an absolute seek on this reader's stream, so the glyph
    /// methods assume nothing about its current position.
    /// </summary>
    private ReaderAdapter reader;
    /// <summary>
    /// True when location entries are 16-bit values holding half the byte offset; false when they
    /// are 32-bit byte offsets.
    /// </summary>
    private Boolean shortFormat;
    /// <summary>
    /// Byte offsets of each glyph inside the glyph table, with one more entry than there are
    /// glyphs. Glyph n spans offsets[n] to offsets[n+1].
    /// </summary>
    private Int32[] offsets;
    /// <summary>
    /// Offsets into glyphStream for the rebuilt glyph table, filled by CopyGlyphs and written out
    /// by WriteLocations.
    /// </summary>
    private IntList newOffsets;
    private MemoryStream locationStream;
    private MemoryStream glyphStream;
    /// <summary>
    /// Receives one PackedTable entry per copied glyph, in the same order as the glyphs.
    /// </summary>
    private MemoryStream auxStream;

    internal TrueTypeGlyphReader(ReaderAdapter reader, Boolean shortFormat)
    {
        this.reader = reader;
        this.shortFormat = shortFormat;
    }

    internal MemoryStream GetFlagsStream() => locationStream;

    internal MemoryStream GetDataStream() => glyphStream;

    internal MemoryStream GetAuxStream() => auxStream;

    /// <summary>
    /// ReadLocations must run first because CopyGlyphs reads offsets, and WriteLocations needs the
    /// newOffsets that CopyGlyphs builds. The result is the glyph count: newOffsets has one
    /// trailing end offset, so 5 glyphs give 6 offsets and a result of 5. The remap may grow during
    /// copying.
    /// </summary>
    internal Int32 BuildTables(HeaderRecord3 location, HeaderRecord3 glyphs, PackedTable table, SortedList<Int32, Int32> remap)
    {
        ReadLocations(location);
        CopyGlyphs(glyphs, table, remap);
        WriteLocations();
        return newOffsets.GetCount() - 1;
    }

    /// <summary>
    /// Decodes each remapped glyph into its own path, walking new ids in ascending order. Results
    /// are keyed by position in that order, which equals the new id only when new ids run 0, 1, 2
    /// without gaps. Components are looked up by their ids in the original font.
    /// </summary>
    internal Dictionary<Int32, PathBuilder4> BuildGlyphs(HeaderRecord3 location, HeaderRecord3 glyphs, SortedList<Int32, Int32> remap, Int32 maxPoints)
    {
        ReadLocations(location);
        Dictionary<Int32, PathBuilder4> result = new Dictionary<Int32, PathBuilder4>();
        SortedList<Int32, Int32> inverted = InvertMap(remap);
        for (Int32 i = 0; i < inverted.Count; i++)
        {
            PathBuilder4 path = new PathBuilder4(maxPoints);
            Int32 glyphId = inverted.Values[i];
            ReadGlyph(glyphId, glyphs, path, -1);
            result[i] = path;
        }
        return result;
    }

    private void ReadGlyph(Int32 glyphId, HeaderRecord3 glyphs, PathBuilder4 path, Int32 componentIndex)
    {
        // Ids outside the location table and empty glyphs, whose consecutive offsets are equal,
        // add nothing to the path.
        if (glyphId < 0 || glyphId >= offsets.Length - 1 || offsets[glyphId] == offsets[glyphId + 1])
        {
            return;
        }
        reader.GetBaseStream().Position = (Int64)(glyphs.SecondValue + offsets[glyphId]);
        // Peeks at the contour count, then steps back, so the simple or composite reader starts at
        // the glyph header.
        Int16 contours = reader.ReadBigEndianInt16();
        reader.GetBaseStream().Position -= 2;
        // A negative count marks a composite. Composites are expanded only at the top level, where
        // componentIndex is -1. A composite met as a component matches neither branch and
        // contributes nothing.
        if (contours < 0)
        {
            if (componentIndex < 0)
            {
                ReadCompositeGlyph(path, glyphs);
                return;
            }
        }
        if (contours > 0)
        {
            ReadSimpleGlyph(path);
        }
    }

    private void ReadCompositeGlyph(PathBuilder4 path, HeaderRecord3 glyphs)
    {
        // Skips the contour count and the four bounding-box values of the glyph header.
        reader.ReadBigEndianInt16();
        reader.ReadBigEndianInt16();
        reader.ReadBigEndianInt16();
        reader.ReadBigEndianInt16();
        reader.ReadBigEndianInt16();
        Int32 componentIndex = 0;
        for (;;)
        {
            Int32 dx = 0, dy = 0;
            Single scaleX = 1, scale01 = 0, scale10 = 0, scaleY = 1;
            ComponentFlags flags = (ComponentFlags)reader.ReadBigEndianUInt16();
            Int32 glyphId = reader.ReadBigEndianUInt16();
            // Argument width and signedness follow the flags. With ArgsAreXyValues the arguments
            // are signed offsets. Otherwise they are unsigned values that are read only to move
            // past them.
            if ((flags & ComponentFlags.Arg1And2AreWords) != 0)
            {
                if ((flags & ComponentFlags.ArgsAreXyValues) != 0)
                {
                    dx = reader.ReadBigEndianInt16();
                    dy = reader.ReadBigEndianInt16();
                }
                else
                {
                    dx = reader.ReadBigEndianUInt16();
                    dy = reader.ReadBigEndianUInt16();
                }
            }
            else
            {
                if ((flags & ComponentFlags.ArgsAreXyValues) != 0)
                {
                    dx = reader.ReadSByte();
                    dy = reader.ReadSByte();
                }
                else
                {
                    dx = reader.ReadByte();
                    dy = reader.ReadByte();
                }
            }
            // At most one transform form applies. The flags are tested in this order, so a uniform
            // scale wins when several are set. With none of them set, the identity values stay.
            if ((flags & ComponentFlags.WeHaveAScale) != 0)
            {
                scaleX = scaleY = ReadF2Dot14();
            }
            else if ((flags & ComponentFlags.WeHaveAnXAndYScale) != 0)
            {
                scaleX = ReadF2Dot14();
                scaleY = ReadF2Dot14();
            }
            else if ((flags & ComponentFlags.WeHaveATwoByTwo) != 0)
            {
                scaleX = ReadF2Dot14();
                scale01 = ReadF2Dot14();
                scale10 = ReadF2Dot14();
                scaleY = ReadF2Dot14();
            }
            // The transform, and the offset when present, are set before the component glyph is
            // read.
            path.Points().SetTransform(scaleX, scale01, scale10, scaleY);
            if ((flags & ComponentFlags.ArgsAreXyValues) != 0)
            {
                path.Points().Translate(dx, dy);
            }
            // ReadGlyph seeks to the component's own data, so the position within this composite's
            // component list is saved and restored around the call.
            Int64 streamOffset = reader.GetBaseStream().Position;
            ReadGlyph(glyphId, glyphs, path, componentIndex);
            reader.GetBaseStream().Position = streamOffset;
            // After the last component, any trailing instructions are skipped by their length.
            // Both exits end the method.
            if ((flags & ComponentFlags.MoreComponents) == 0)
            {
                if ((flags & ComponentFlags.WeHaveInstructions) == 0)
                {
                    break;
                }
                Int32 instructionLength = reader.ReadBigEndianUInt16();
                reader.ReadBytes(instructionLength);
                return;
            }
            componentIndex++;
        }
    }

    /// <summary>
    /// Reads contour end indices, skips instructions and expands run-length flags. It then reads x
    /// and y values and adds each point with its on-curve bit and whether it closes a contour.
    /// </summary>
    private void ReadSimpleGlyph(PathBuilder4 path)
    {
        Int32 i, index, endPt, size;
        Byte[] flags;
        Int32[] endPts;
        Int32 j;
        Int32[] X;
        Int32[] Y;
        Boolean onContourEnd;
        Int32 contourIndex;
        // p is the contour count; the four values after it are the bounding box and are skipped.
        Int32 p = reader.ReadBigEndianInt16();
        reader.ReadBigEndianInt16();
        reader.ReadBigEndianInt16();
        reader.ReadBigEndianInt16();
        reader.ReadBigEndianInt16();
        endPts = new Int32[p];
        for (j = 0; j < p; j++)
        {
            endPts[j] = reader.ReadBigEndianUInt16();
        }
        // The point count is one more than the largest end index seen. For end indices 3 and 7,
        // size becomes 4 and then 8.
        size = 0;
        for (i = 0; i < endPts.Length; i++)
        {
            size = 1 + (size < endPts[i] ? endPts[i] : size);
        }
        Int32 instructionLength = reader.ReadBigEndianUInt16();
        reader.ReadBytes(instructionLength);
        flags = new Byte[size];
        for (i = 0; i < size; i++)
        {
            Byte flag = reader.ReadByte();
            flags[i] = flag;
            // Bit 3 means the next byte repeats this flag that many more times. Copies stop at
            // size, so a large count cannot run past the array.
            if (UtilityHelpers.ByteToBits(flags[i])[3])
            {
                Int32 repeat = reader.ReadByte();
                for (Int32 r = 0; r < repeat && i + 1 < size; r++)
                {
                    i++;
                    flags[i] = flag;
                }
            }
        }
        X = new Int32[size];
        for (index = 0; index < size; index++)
        {
            // Bit 1 selects a one-byte value whose sign comes from bit 4, where set means
            // positive. Without bit 1, a set bit 4 leaves the value at zero and reads nothing;
            // otherwise a signed 16-bit value follows. Values are stored per point as read, with
            // no summing in this method.
            Boolean[] a = UtilityHelpers.ByteToBits(flags[index]);
            if (a[1])
            {
                X[index] = reader.ReadByte() * (a[4] ? 1 : -1);
            }
            else
            {
                X[index] = a[4] ? X[index] : reader.ReadBigEndianInt16();
            }
        }
        Y = new Int32[size];
        for (endPt = 0; endPt < size; endPt++)
        {
            // Same scheme as for x, using bits 2 and 5.
            Boolean[] a = UtilityHelpers.ByteToBits(flags[endPt]);
            if (a[2])
            {
                Y[endPt] = reader.ReadByte() * (a[5] ? 1 : -1);
            }
            else
            {
                Y[endPt] = a[5] ? Y[endPt] : reader.ReadBigEndianInt16();
            }
        }
        // contourIndex advances each time a point index equals the next end index, marking that
        // point as the one that closes its contour.
        contourIndex = 0;
        for (Int32 a = 0; a < size; a++)
        {
            Boolean[] b = UtilityHelpers.ByteToBits(flags[a]);
            onContourEnd = contourIndex < endPts.Length && endPts[contourIndex] == a;
            if (onContourEnd)
            {
                contourIndex++;
            }
            path.Points().AddPoint(X[a], Y[a], b[0], onContourEnd);
        }
    }

    /// <summary>
    /// Converts a 2.14 fixed-point value: the arithmetic shift gives the signed integer part, and
    /// the low 14 bits give a positive fraction. For example, 0x7000 gives 1 + 0.75 = 1.75, and
    /// 0xC000 gives -1 + 0 = -1.
    /// </summary>
    private Single ReadF2Dot14()
    {
        Int16 value = reader.ReadBigEndianInt16();
        Int32 intPart = value >> 14;
        Single fraction = (value & 0x3FFF) / 16384f;
        return intPart + fraction;
    }

    private void ReadLocations(HeaderRecord3 location)
    {
        // SecondValue is the table's file offset and ThirdValue its byte length, so the entry
        // count is the length divided by 2 or 4. Short entries are doubled into byte offsets. For
        // example, a 12-byte short table gives 6 offsets and 5 glyphs.
        reader.GetBaseStream().Position = (Int64)location.SecondValue;
        if (shortFormat)
        {
            var count = location.ThirdValue / 2;
            offsets = new Int32[count];
            for (Int32 i = 0; i < count; i++)
            {
                offsets[i] = reader.ReadBigEndianUInt16() * 2;
            }
        }
        else
        {
            var count = location.ThirdValue / 4;
            offsets = new Int32[count];
            for (Int32 i = 0; i < count; i++)
            {
                offsets[i] = reader.ReadBigEndianInt32();
            }
        }
    }

    /// <summary>
    /// Halving in short format is exact because CopyGlyphs pads every glyph to an even length.
    /// </summary>
    private void WriteLocations()
    {
        locationStream = new MemoryStream();
        BinaryPacker write = new BinaryPacker(locationStream);
        if (shortFormat)
        {
            for (Int32 i = 0; i < newOffsets.GetCount(); i++)
            {
                write.WriteInt16(newOffsets[i] / 2);
            }
        }
        else
        {
            for (Int32 i = 0; i < newOffsets.GetCount(); i++)
            {
                write.WriteInt32(newOffsets[i]);
            }
        }
    }

    /// <summary>
    /// Copies glyphs in ascending new-id order and records each start offset before writing, so an
    /// empty glyph gets the same offset as the next glyph. Simple glyphs are copied byte for byte.
    /// Composites are rewritten with their component ids translated to new ids.
    /// </summary>
    private void CopyGlyphs(HeaderRecord3 glyphs, PackedTable table, SortedList<Int32, Int32> remap)
    {
        SortedList<Int32, Int32> inverted = InvertMap(remap);
        newOffsets = new IntList();
        glyphStream = new MemoryStream();
        BinaryPacker glyphWriter = new BinaryPacker(glyphStream);
        auxStream = new MemoryStream();
        BinaryPacker auxWriter = new BinaryPacker(auxStream);
        for (Int32 i = 0; i < inverted.Count; i++)
        {
            newOffsets.Add((Int32)glyphWriter.GetStream().Position);
            Int32 glyphId = inverted.Values[i];
            Int32 length = glyphId >= 0 && glyphId < offsets.Length - 1 ? offsets[glyphId + 1] - offsets[glyphId] : 0;
            if (length > 0)
            {
                reader.GetBaseStream().Position = (Int64)(glyphs.SecondValue + offsets[glyphId]);
                Int16 contours = reader.ReadBigEndianInt16();
                if (contours < 0)
                {
                    glyphWriter.WriteInt16(contours);
                    var header = reader.ReadBytes(8);
                    glyphWriter.WriteBytes(header, 0, header.Length);
                    ComponentFlags c;
                    do
                    {
                        c = (ComponentFlags)reader.ReadBigEndianUInt16();
                        glyphWriter.WriteInt16((Int32)c);
                        Int32 componentGlyphId = reader.ReadBigEndianUInt16();
                        Int32 newGlyphId;
                        // A component not yet in the subset gets the id one past the largest new
                        // id and is added to both maps. Because inverted.Count grows, the outer
                        // loop copies that component later. This also changes the caller's remap.
                        if (!remap.TryGetValue(componentGlyphId, out newGlyphId))
                        {
                            newGlyphId = inverted.Keys[inverted.Count - 1] + 1;
                            remap.Add(componentGlyphId, newGlyphId);
                            inverted.Add(newGlyphId, componentGlyphId);
                        }
                        // Only the argument and transform fields are copied raw; the flags and the
                        // glyph id are written separately.
                        Byte[] arguments = reader.ReadBytes(GetComponentArgumentSize(c));
                        glyphWriter.WriteInt16(newGlyphId);
                        glyphWriter.WriteBytes(arguments, 0, arguments.Length);
                    } while ((c & ComponentFlags.MoreComponents) != 0);
                    if ((c & ComponentFlags.WeHaveInstructions) != 0)
                    {
                        var instructionLength = reader.ReadBigEndianUInt16();
                        var instructions = reader.ReadBytes(instructionLength);
                        glyphWriter.WriteInt16(instructionLength);
                        glyphWriter.WriteBytes(instructions, 0, instructions.Length);
                    }
                }
                else
                {
                    reader.GetBaseStream().Position -= 2;
                    Byte[] data = reader.ReadBytes(length);
                    glyphWriter.WriteBytes(data, 0, data.Length);
                }
                // Padding to an even length keeps every offset valid for short-format location
                // entries.
                if (UtilityHelpers.IsOdd(glyphWriter.GetStream().Position))
                {
                    glyphWriter.WriteByte(0);
                }
            }
            // Written for every new id, empty glyphs included, so the aux stream stays parallel to
            // the location entries.
            table.GetEntry(glyphId).WriteTo(auxWriter);
        }
        // The trailing end offset makes the location table one entry longer than the glyph count.
        newOffsets.Add((Int32)glyphWriter.GetStream().Position);
    }

    /// <summary>
    /// Returns the byte count after the glyph id: 4 for word arguments or 2 for byte arguments,
    /// plus 2, 4 or 8 for the transform. For example, word arguments with an x and y scale take 4 +
    /// 4 = 8 bytes.
    /// </summary>
    private static Int32 GetComponentArgumentSize(ComponentFlags flags)
    {
        var size = 0;
        if ((flags & ComponentFlags.Arg1And2AreWords) != 0)
        {
            size = 4;
        }
        else
        {
            size = 2;
        }
        if ((flags & ComponentFlags.WeHaveAScale) != 0)
        {
            size += 2;
        }
        else if ((flags & ComponentFlags.WeHaveAnXAndYScale) != 0)
        {
            size += 4;
        }
        else if ((flags & ComponentFlags.WeHaveATwoByTwo) != 0)
        {
            size += 8;
        }
        return size;
    }

    /// <summary>
    /// Swaps keys and values so glyphs can be walked by new id. Two old ids mapped to the same new
    /// id make SortedList.Add throw.
    /// </summary>
    private static SortedList<Int32, Int32> InvertMap(SortedList<Int32, Int32> remap)
    {
        SortedList<Int32, Int32> newRemap = new SortedList<Int32, Int32>();
        Int32 i = 0;
        while (i < remap.Count)
        {
            Int32 prev = remap.Keys[i];
            Int32 next = remap.Values[i];
            newRemap.Add(next, prev);
            i++;
        }
        return newRemap;
    }
}

/// <summary>
/// Holds a parent kind, a name and a list of ids; name and ids stay null until set.
/// </summary>
internal sealed class FontFileInfo : IMetadataNode
{
    private readonly PdfObjectKind parent;
    private String name;
    private List<Int64> ids;

    public FontFileInfo(PdfObjectKind parent)
    {
        this.parent = parent;
    }

    public PdfObjectKind GetParent() => parent;

    public String GetName() => name;

    public void SetName(String value) => name = value;

    public List<Int64> GetIds() => ids;

    public void SetIds(List<Int64> value) => ids = value;
}
