/*
 * Wraps a token parsed from encoded bytes and exposes its parts: version, serial number,
 * algorithms, validity window, message imprint, signature, policy, certificates and extensions. It
 * also checks a time against the validity window and turns the signed and unsigned name tables
 * into lists of type codes with their values. Instances compare and hash by the bytes from
 * xmi().xmn(), render a readable dump, and verify the signature through selectors built by the
 * caller's factory or from an id. GetHashCode caches its result in two volatile fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

internal sealed partial class DataSource : KeyedSetProvider
{
    private readonly BoundRangeWrapper token;
    private readonly byte[] encoded;
    private readonly ScalarValue basicConstraints;
    private readonly bool[] usageFlags;
    private string cachedText;
    private FlagOperand cachedKey;
    private ParseResult parseResult;
    /// <summary>
    /// Set only after hashValue has been written. Equals relies on hashValue only while this flag
    /// is set on both instances.
    /// </summary>
    private volatile bool hashValueSet;
    private volatile int hashValue;

    protected DataSource()
    {
    }

    /// <summary>
    /// Parses data with BoundRangeWrapper.loe and passes the token to the constructor that takes a
    /// token.
    /// </summary>
    public DataSource(byte[] data) : this(BoundRangeWrapper.loe(data))
    {
    }

    public BoundRangeWrapper Token()
    {
        return token;
    }

    public bool IsValidNow()
    {
        return IsValidAt(DateTime.UtcNow);
    }

    /// <summary>
    /// Both ends are inclusive: a time equal to ValidFrom or ValidTo counts as valid, but one tick
    /// past ValidTo does not.
    /// </summary>
    public bool IsValidAt(DateTime time)
    {
        return time.CompareTo(ValidFrom()) >= 0 && !(time.CompareTo(ValidTo()) > 0);
    }

    public void ValidateNow()
    {
        ValidateAt(DateTime.UtcNow);
    }

    /// <summary>
    /// The end of the window is checked first. A time past ValidTo throws DateRangeException and
    /// one before ValidFrom throws PatchException, each message followed by the bound that was
    /// crossed. A time inside the window returns normally.
    /// </summary>
    public void ValidateAt(DateTime time)
    {
        if (time.CompareTo(ValidTo()) > 0)
        {
            throw new DateRangeException(StringTable.xjd(-301635218) + token.GetFillBack()?.ToString());
        }
        if (time.CompareTo(ValidFrom()) < 0)
        {
            throw new PatchException(StringTable.xjd(-301635256) + token.GetFillFront()?.ToString());
        }
    }

    public int Version()
    {
        return token.GetCount();
    }

    public Org.BouncyCastle.Math.BigInteger SerialNumber()
    {
        return token.GetFormat().axfv();
    }

    public ConfigDefaults HashAlgorithm()
    {
        return token.GetStyle();
    }

    public ConfigDefaults SignatureAlgorithm()
    {
        return token.GetAlignment();
    }

    public DateTime ValidFrom()
    {
        return token.GetFillFront().bmto();
    }

    public DateTime ValidTo()
    {
        return token.GetFillBack().bmto();
    }

    public TaggedSequence2 MessageImprint()
    {
        return token.GetSource();
    }

    public byte[] MessageImprintBytes()
    {
        return token.GetSource().TryToBytes();
    }

    public byte[] SignatureValue()
    {
        return token.GetKeyBytes();
    }

    public string PolicyIdString()
    {
        return token.GetOptions().GetExpression().ausi();
    }

    public byte[] EncodedBytes()
    {
        return ArrayCopier.acrp(encoded);
    }

    public FunctionWrapper PolicyIdentifier()
    {
        return token.GetOptions();
    }

    public ByteBuffer4 CertificateChain()
    {
        return token.GetLeftKey();
    }

    public ByteBuffer4 SigningCertificate()
    {
        return token.GetRightKey();
    }

    public bool[] UsageFlags()
    {
        return ArrayCopier.acro(usageFlags);
    }

    /// <summary>
    /// Returns -1 when there are no constraints or they are not enabled. Enabled constraints
    /// without a number give int.MaxValue; otherwise the stored number is returned.
    /// </summary>
    public int PathLengthConstraint()
    {
        if (basicConstraints == null || !basicConstraints.IsEnabled())
        {
            return -1;
        }
        Asn1Integer pathLength = basicConstraints.GetNumberObject();
        if (pathLength == null)
        {
            return int.MaxValue;
        }
        return pathLength.axfw();
    }

    public ElementCollection3 SignedAttributes()
    {
        return xlh(OrderedKeyMap.ConstantKey06);
    }

    public ElementCollection3 UnsignedAttributes()
    {
        return xlh(OrderedKeyMap.ConstantKey05);
    }

    public IList<IList<object>> SignedAttributeTable()
    {
        return GetAlternativeNames(OrderedKeyMap.ConstantKey06);
    }

    public IList<IList<object>> UnsignedAttributeTable()
    {
        return GetAlternativeNames(OrderedKeyMap.ConstantKey05);
    }

    /// <summary>
    /// Returns null when no name collection exists for oid. Otherwise it returns one two-item list
    /// per entry, holding the type code and then the value, in a form chosen by that code.
    /// </summary>
    protected IList<IList<object>> GetAlternativeNames(ObjectIdentifier oid)
    {
        ElementCollection3 names = xlh(oid);
        if (names == null)
        {
            return null;
        }
        ByteBuffer7[] entries = names.ToArray();
        List<IList<object>> result = new List<IList<object>>(entries.Length);
        foreach (ByteBuffer7 entry in entries)
        {
            List<object> item = new List<object>(2);
            item.Add(entry.GetTypeCode());
            switch (entry.GetTypeCode())
            {
                // Codes 0, 3 and 5 keep the entry's encoded bytes as they are.
                case 0:
                case 3:
                case 5:
                    item.Add(entry.ToBytes());
                    break;
                case 4:
                    item.Add(ConfigDefaults.bsds(entry.GetValue()).ToString());
                    break;
                case 1:
                case 2:
                case 6:
                    item.Add(((INameProvider)(object)entry.GetValue()).Name());
                    break;
                case 8:
                    item.Add(ObjectIdentifier.aush(entry.GetValue()).ausi());
                    break;
                // The octets go straight to IPAddress, whose constructor accepts 4 or 16 bytes and
                // throws ArgumentException for any other length.
                case 7:
                    IPAddress address = new IPAddress(BodyBlock.annf(entry.GetValue()).annh());
                    item.Add(address.ToString());
                    break;
                default:
                    // Any code outside 0 to 8 aborts the whole table with an IOException that
                    // names the code.
                    throw new IOException(StringTable.xjd(-301633807) + entry.GetTypeCode().ToString());
            }
            result.Add(item);
        }
        return result;
    }

    /// <summary>
    /// Tokens with a version below 3 give null instead of the protection map.
    /// </summary>
    protected override OrderedKeyMap GetNameSource()
    {
        if (token.GetCount() < 3)
        {
            return null;
        }
        return token.GetProtection();
    }

    public ValueWrapper CertificateSet()
    {
        return token.GetColor();
    }

    public byte[] CopyCanonicalBytes()
    {
        return ArrayCopier.acrp(xmi().xmo());
    }

    /// <summary>
    /// Cheap checks run first and can rule out equality early: differing cached hashes, or a
    /// differing signature value when either side lacks a parse result. A positive result always
    /// needs the byte comparison of xmi().xmn(), which is false if either side's bytes are null, so
    /// matching hashes alone never prove equality.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (this == obj)
        {
            return true;
        }
        DataSource other = obj as DataSource;
        if (other == null)
        {
            return false;
        }
        if (hashValueSet && other.hashValueSet)
        {
            if (hashValue != other.hashValue)
            {
                return false;
            }
        }
        else if (parseResult == null || other.parseResult == null)
        {
            ByteBuffer4 signature = token.GetKeyValue();
            // Skipped when this token has no signature value.
            if (signature != null && !signature.IsSameAs(other.token.GetKeyValue()))
            {
                return false;
            }
        }
        byte[] thisBytes = xmi().xmn();
        byte[] otherBytes = other.xmi().xmn();
        return thisBytes != null && otherBytes != null && ArrayCopier.acro(thisBytes, otherBytes);
    }

    public override int GetHashCode()
    {
        // Computed once from the xmi().xmn() bytes. hashValue is written before the volatile flag,
        // so a thread that sees the flag also sees the value; concurrent first calls may both
        // compute it and store the same number.
        if (!hashValueSet)
        {
            byte[] bytes = xmi().xmn();
            hashValue = ArrayCopier.acro(bytes);
            hashValueSet = true;
        }
        return hashValue;
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(StringTable.xjd(-301633830));
        builder.Append(Version()).AppendLine();
        builder.Append(StringTable.xjd(-301633852)).Append(SerialNumber()).AppendLine();
        builder.Append(StringTable.xjd(-301634010)).Append(HashAlgorithm()).AppendLine();
        builder.Append(StringTable.xjd(-301634048)).Append(ValidFrom()).AppendLine();
        builder.Append(StringTable.xjd(-301633950)).Append(ValidTo()).AppendLine();
        builder.Append(StringTable.xjd(-301633972)).Append(SignatureAlgorithm()).AppendLine();
        builder.Append(StringTable.xjd(-301633618)).Append(xmf()).AppendLine();
        builder.Append(StringTable.xjd(-301633656)).Append(xlr()).AppendLine();
        byte[] signature = SignatureValue();
        // The signature is printed as hex, 20 bytes per line. The first line covers bytes 0 to 19
        // and the loop adds the rest, so a 50-byte signature gives lines of 20, 20 and 10 bytes;
        // the last line starts at i = 40 with count Math.Min(20, 10).
        builder.Append(StringTable.xjd(-301633558)).AppendLine(ByteEncoder.EncodeHex(signature, 0, 20));
        for (int i = 20; i < signature.Length; i += 20)
        {
            int count = Math.Min(20, signature.Length - i);
            builder.Append(StringTable.xjd(-301633580)).AppendLine(ByteEncoder.EncodeHex(signature, i, count));
        }
        OrderedKeyMap extensions = token.GetProtection();
        if (extensions != null)
        {
            // The enumerator is advanced by hand, so the heading is written only when at least one
            // extension exists.
            IEnumerator<ObjectIdentifier> oids = extensions.xxq().GetEnumerator();
            bool hasMore = oids.MoveNext();
            if (hasMore)
            {
                builder.AppendLine(StringTable.xjd(-301633738));
            }
            while (hasMore)
            {
                ObjectIdentifier oid = oids.Current;
                CertificateRecord extension = extensions.xxp(oid);
                // An extension with no value still ends with a line break, but nothing else is
                // printed for it.
                if (extension.Target() != null)
                {
                    object value = KeyConverter3.DecodeKeyInfo(extension.Target());
                    builder.Append(StringTable.xjd(-301633763)).Append(extension.IsRelative()).Append(StringTable.xjd(-301291765));
                    try
                    {
                        // Known identifiers get a typed formatter. Every other identifier is
                        // printed as its text followed by AsnFormatter.Dump output.
                        if (oid.IsSameAs(OrderedKeyMap.ConstantKey07))
                        {
                            builder.Append(ScalarValue.FromObject(value));
                        }
                        else if (oid.IsSameAs(OrderedKeyMap.ConstantKey03))
                        {
                            builder.Append(KeyUsageExtension.FromObject(value));
                        }
                        else if (oid.IsSameAs(KnownOids.aopv))
                        {
                            builder.Append(new CertificateDecoder((ByteBuffer4)value));
                        }
                        else if (oid.IsSameAs(KnownOids.aopx))
                        {
                            builder.Append(new TimeStampDecoder((GroupInfo)value));
                        }
                        else if (oid.IsSameAs(KnownOids.aoqe))
                        {
                            builder.Append(new LabelledWrapper((GroupInfo)value));
                        }
                        else
                        {
                            builder.Append(oid.ausi());
                            builder.Append(StringTable.xjd(-301633674)).Append(AsnFormatter.Dump((WritableContent)value));
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception while casting or formatting a value is swallowed and
                        // replaced by the identifier and a fixed text, so one malformed extension
                        // does not stop ToString.
                        builder.Append(oid.ausi());
                        builder.Append(StringTable.xjd(-301633674)).Append(StringTable.xjd(-301633690));
                    }
                }
                builder.AppendLine();
                hasMore = oids.MoveNext();
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// Builds a selector from the policy identifier and id, then checks the signature over the
    /// stored source through VerifyMatch.
    /// </summary>
    public bool MatchesCertificateId(FlagOperand id)
    {
        return VerifyMatch(new SourceReader(token.GetOptions(), id));
    }

    public bool MatchesSelector(ISelectorFactory factory)
    {
        return VerifyMatch(factory.aidc(token.GetOptions()));
    }

    public bool VerifyCertificateId(FlagOperand id)
    {
        return VerifySelector(new IdSelectorFactory(id));
    }

    /// <summary>
    /// Verifies a signature taken from the source's own extensions, over a rebuilt sequence rather
    /// than the stored one. Every element except index 2 and the last is copied, then the filtered
    /// extensions are appended as a tagged object with tag 3. For a five-element sequence, elements
    /// 0, 1 and 3 are kept and elements 2 and 4 are dropped.
    /// </summary>
    public bool VerifySelector(ISelectorFactory factory)
    {
        TaggedSequence2 source = token.GetSource();
        OrderedKeyMap extensions = source.GetExtensions();
        FormulaHandle2 algorithm = FormulaHandle2.FromToken(extensions);
        SignedDataInfo signature = SignedDataInfo.bruz(extensions);
        CertificateSelector selector = factory.aidc(algorithm.GetFormula());
        Asn1Collection items = Asn1Collection.FromObject(source.Open());
        Asn1Vector vector = new Asn1Vector();
        for (int index = 0; index < items.Count - 1; index++)
        {
            if (index != 2)
            {
                vector.aguv(items[index]);
            }
        }
        vector.aguv(new TaggedObject(true, 3, extensions.BuildFiltered()));
        return ConversionHelper2.bqbh(selector, new DerSequence(vector), signature.bruz());
    }

    public void ValidateCertificateId(FlagOperand id)
    {
        EnsureMatches(new SourceReader(token.GetOptions(), id));
    }

    public void ValidateSelector(ISelectorFactory factory)
    {
        EnsureMatches(factory.aidc(token.GetOptions()));
    }

    /// <summary>
    /// Throws CustomException instead of returning false when VerifySelector fails.
    /// </summary>
    public void RequireVerified(ISelectorFactory factory)
    {
        if (!VerifySelector(factory))
        {
            throw new CustomException(StringTable.xjd(-301633710));
        }
    }

    protected void EnsureMatches(CertificateSelector selector)
    {
        if (!VerifyMatch(selector))
        {
            throw new CustomException(StringTable.xjd(-301634411));
        }
    }

    /// <summary>
    /// A mismatch between the token's algorithm and the one inside the source is treated as an
    /// error, not a failed check: it throws ParseException before any verification runs.
    /// </summary>
    protected bool VerifyMatch(CertificateSelector selector)
    {
        TaggedSequence2 source = token.GetSource();
        if (!ConversionHelper2.AreEqual(token.GetOptions(), source.GetSignatureAlgorithm()))
        {
            throw new ParseException(StringTable.xjd(-301634340));
        }
        return ConversionHelper2.bqbh(selector, source, token.GetKeyValue());
    }

    internal byte[] CanonicalBytes()
    {
        return xmi().xmo();
    }

    /// <summary>
    /// An IOException while producing the bytes is caught and stored in the result. The caller gets
    /// either the data or the wrapped error, never a thrown exception.
    /// </summary>
    private static ParseResult CreateParseResult(BoundRangeWrapper source)
    {
        byte[] data = null;
        TextException error = null;
        try
        {
            data = source.ToBytesOf(StringTable.xjd(-301979465));
        }
        catch (IOException e)
        {
            error = new TextException(StringTable.xjd(-301634529), e);
        }
        return new ParseResult(data, error);
    }

    private static FlagOperand ParseKey(BoundRangeWrapper source)
    {
        return KeyParser.bmdg(source.GetColor());
    }

    private sealed partial class ParseResult
    {
        private readonly byte[] data;
        private readonly TextException error;

        internal ParseResult(byte[] data, TextException error)
        {
            this.data = data;
            this.error = error;
        }
    }
}
