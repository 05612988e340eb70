/// <summary>
/// Reads an ASN.1 element into a subject, a public key part, a this-update element and an optional
/// next-update and extensions, and writes them back out as a sequence. The constructor decides
/// which optional fields exist from the child count and, when there are four children, from the
/// fourth child's tag number. Encode emits the subject, the key and the this-update, then the
/// next-update if one is set, then an extensions sequence only when it holds at least one item.
/// GetKeyInfo turns the key part's length into a status object.
/// </summary>
internal sealed class CertificateRequestInfo
{
    private readonly ShapeParts _subject;
    private readonly FilterSelector _publicKey;
    private readonly AsnElement _thisUpdate;
    private readonly AsnElement _nextUpdate;
    private readonly System.Security.Cryptography.X509Certificates.X509ExtensionCollection _extensions;

    public CertificateRequestInfo(AsnElement element)
    {
        _subject = new ShapeParts(element[0]);
        _publicKey = new FilterSelector(element[1]);
        // Children 0 to 2 are read with no count check. With exactly three children, both the
        // next-update and the extensions stay null.
        _thisUpdate = element[2];

        // With five or more children, child 3 becomes the next-update and the whole encoding of
        // child 4 becomes one non-critical extension with no separate identifier. Children past
        // index 4 are not read.
        if (element.GetChildCount() > 4L)
        {
            _nextUpdate = element[3];
            _extensions = new System.Security.Cryptography.X509Certificates.X509ExtensionCollection();
            _extensions.Add(new System.Security.Cryptography.X509Certificates.X509Extension(new System.Security.Cryptography.AsnEncodedData(element[4].GetEncodedBytes()), false));
            return;
        }

        if (element.GetChildCount() > 3L)
        {
            // With exactly four children, a tag number of 0 marks child 3 as the next-update, and
            // GetExtensions then returns null. Any other tag makes child 3 the extensions wrapper.
            if (element[3].ReadLongTagNumber() == 0)
            {
                _nextUpdate = element[3];
                return;
            }

            _extensions = new System.Security.Cryptography.X509Certificates.X509ExtensionCollection();
            // Each extension is read from a fixed nested path, with the identifier at [0][i][0] and
            // its value at [0][i][1], so any other nesting fails.
            for (int i = 0; i < element[3][0].GetChildCount(); i++)
            {
                _extensions.Add(new System.Security.Cryptography.X509Certificates.X509Extension(new System.Security.Cryptography.AsnEncodedData(element[3][0][i][0].DecodeObjectIdentifier(), element[3][0][i][1].GetEncodedBytes()), false));
            }
        }
    }

    public ShapeParts GetSubject()
    {
        return _subject;
    }

    public FilterSelector GetPublicKey()
    {
        return _publicKey;
    }

    public System.Security.Cryptography.X509Certificates.X509ExtensionCollection GetExtensions()
    {
        return _extensions;
    }

    public AsnElement Encode()
    {
        AsnElement sequence = new AsnElement(Asn1Tag.Sequence);
        sequence.AddChild(_subject.Serialize());
        sequence.AddChild(_publicKey.GetFilter());
        sequence.AddChild(_thisUpdate);

        if (_nextUpdate != null)
        {
            sequence.AddChild(_nextUpdate);
        }

        if (_extensions != null)
        {
            AsnElement extensions = new AsnElement(Asn1Tag.Sequence);
            foreach (System.Security.Cryptography.X509Certificates.X509Extension extension in _extensions)
            {
                // Only RawData is written, so the identifier held by each extension does not
                // appear in the output.
                extensions.AddChild(new AsnElement(extension.RawData));
            }

            // A wrapper with no inner items gives an empty collection, and the extensions sequence
            // is then left out of the encoding.
            if (extensions.GetChildCount() > 0L)
            {
                sequence.AddChild(extensions);
            }
        }

        return sequence;
    }

    /// <summary>
    /// Length 0 gives GoodStatus, length 1 gives a SourceAdapter3 over the key's filter, and any
    /// other length gives UnknownStatus.
    /// </summary>
    public OcspResponseItem GetKeyInfo()
    {
        if (GetPublicKey().GetLength() == 0)
        {
            return new GoodStatus();
        }

        if (GetPublicKey().GetLength() == 1)
        {
            return new SourceAdapter3(new NodeWrapper5(GetPublicKey().GetFilter()));
        }

        return new UnknownStatus();
    }
}
