/// <summary>
/// Builds the XML parts of a digital signature for signatures in the given collection: the key-info
/// node with the signer certificate, the signature-info properties, optional XAdES qualifying
/// properties, the signed-info node with its digest references, and the signature value.
/// InitializeAlgorithms must run first, because it fixes the effective reference and digest
/// algorithms. It also creates the digest-method element that each reference, the certificate
/// digest and the properties node append. Callers pass a manifest node, the properties node and the
/// XAdES node, or null, to BuildSignedInfoNode, which digests their canonical text.
/// BuildSignatureValueNode then signs the canonical form of that signed-info. Every
/// canonicalization runs under a lock on the static XmlCanonicalizer, so concurrent builders do not
/// share its state mid-call.
/// </summary>
internal class DigitalSignatureXmlBuilder
{
    protected Aspose.Cells.DigitalSignatures.DigitalSignatureCollection signatures;
    /// <summary>
    /// The single element created by InitializeAlgorithms and appended as the same instance under
    /// each reference and under the certificate digest; it is null until that call.
    /// </summary>
    protected XmlEmptyElement digestMethodNode;
    /// <summary>
    /// Configured algorithms: SHA256 in the modern signing mode and SHA1 otherwise, changeable
    /// through the setters until InitializeAlgorithms copies them into the effective fields.
    /// </summary>
    protected HashAlgorithmType signAlgorithm;
    protected HashAlgorithmType hashAlgorithm;
    /// <summary>
    /// Effective algorithms that signing and hashing actually use; they stay SHA1 until
    /// InitializeAlgorithms replaces them, and for DSA keys they remain SHA1.
    /// </summary>
    protected HashAlgorithmType referenceAlgorithm = HashAlgorithmType.SHA1;
    protected HashAlgorithmType digestAlgorithm = HashAlgorithmType.SHA1;
    [BoolFlag(true)]
    public DigitalSignatureXmlBuilder(Aspose.Cells.DigitalSignatures.DigitalSignatureCollection collection) {
        // A null collection is rejected as invalid data before any field is set.
        if (collection == null) {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.Get(-301382492));
        }

        signatures = collection;
        // The signing mode is read once here, so changing the global mode later does not change
        // the defaults of an existing builder.
        if (SigningOptions.CurrentMode == SigningOptions.ModernMode) {
            signAlgorithm = HashAlgorithmType.SHA256;
            hashAlgorithm = HashAlgorithmType.SHA256;
        } else {
            signAlgorithm = HashAlgorithmType.SHA1;
            hashAlgorithm = HashAlgorithmType.SHA1;
        }
    }

    public HashAlgorithmType GetSignAlgorithm() {
        return signAlgorithm;
    }

    /// <summary>
    /// Setting an algorithm only affects the output if done before InitializeAlgorithms, which
    /// copies the configured values.
    /// </summary>
    public void SetSignAlgorithm(HashAlgorithmType value) {
        signAlgorithm = value;
    }

    public HashAlgorithmType GetHashAlgorithm() {
        return hashAlgorithm;
    }

    public void SetHashAlgorithm(HashAlgorithmType value) {
        hashAlgorithm = value;
    }

    /// <summary>
    /// DSA keys get one fixed identifier whatever referenceAlgorithm is. ECDSA keys and all other
    /// keys get an identifier chosen by referenceAlgorithm. Any value other than SHA1 or SHA256
    /// throws ArgumentException with the algorithm name appended to the message.
    /// </summary>
    protected string SignatureMethodUri(KeyAlgorithm keyAlgorithm) {
        if (keyAlgorithm == KeyAlgorithm.Dsa) {
            return StringTable.Get(-301377052);
        }

        if (keyAlgorithm == KeyAlgorithm.Ecdsa) {
            if (referenceAlgorithm == HashAlgorithmType.SHA1) {
                return StringTable.Get(-301377237);
            }

            if (referenceAlgorithm == HashAlgorithmType.SHA256) {
                return StringTable.Get(-301377165);
            }

            throw new System.ArgumentException(StringTable.Get(-301375815) + referenceAlgorithm.ToString());
        }

        if (referenceAlgorithm == HashAlgorithmType.SHA1) {
            return StringTable.Get(-301375850);
        }

        if (referenceAlgorithm == HashAlgorithmType.SHA256) {
            return StringTable.Get(-301375771);
        }

        throw new System.ArgumentException(StringTable.Get(-301375815) + referenceAlgorithm.ToString());
    }

    /// <summary>
    /// SHA1 and SHA256 map to fixed identifier strings and anything else throws. Before
    /// InitializeAlgorithms this still reflects the SHA1 default, not the configured hash
    /// algorithm.
    /// </summary>
    protected string DigestMethodUri() {
        if (digestAlgorithm == HashAlgorithmType.SHA1) {
            return StringTable.Get(-301375955);
        }

        if (digestAlgorithm == HashAlgorithmType.SHA256) {
            return StringTable.Get(-301375880);
        }

        throw new System.ArgumentException(StringTable.Get(-301375815) + digestAlgorithm.ToString());
    }

    /// <summary>
    /// DSA keys force SHA1 for both effective algorithms, so a builder configured with SHA256 and
    /// given a DSA key still produces SHA1 references, digests and signature. Other key types take
    /// the configured sign and hash algorithms.
    /// </summary>
    protected void InitializeAlgorithms(KeyAlgorithm keyAlgorithm) {
        if (keyAlgorithm == KeyAlgorithm.Dsa) {
            referenceAlgorithm = HashAlgorithmType.SHA1;
            digestAlgorithm = HashAlgorithmType.SHA1;
        } else {
            referenceAlgorithm = signAlgorithm;
            digestAlgorithm = hashAlgorithm;
        }

        // The element is created after the algorithms are fixed, so its attribute carries the
        // final digest identifier. A later call replaces the instance that is appended from then
        // on.
        digestMethodNode = new XmlEmptyElement(StringTable.Get(-301377010));
        digestMethodNode.AttributeList.Add(new XmlAttributePair(StringTable.Get(-301382871), DigestMethodUri()));
    }

    /// <summary>
    /// Every key type except ECDSA first gets a key-value child. Then comes an X509 data child that
    /// holds the base64 text of the signer's raw certificate bytes.
    /// </summary>
    [BoolFlag(true)]
    protected XmlNodeBuilder BuildX509DataNode(Aspose.Cells.DigitalSignatures.DigitalSignature signature) {
        XmlNodeBuilder keyInfo = new XmlNodeBuilder(StringTable.Get(-301377108), string.Empty);
        XmlNodeBuilder x509Data;
        string keyValue;
        XmlNodeBuilder keyValueNode;
        if (signature.GetSigner().GetKeyAlgorithm() != KeyAlgorithm.Ecdsa) {
            keyValue = signature.GetSigner().GetKeyValue();
            keyValueNode = new XmlNodeBuilder(StringTable.Get(-301375926), keyValue);
            keyInfo.AppendChild(keyValueNode);
        }

        string certificate = System.Convert.ToBase64String(signature.GetSigner().GetRawData());
        XmlNodeBuilder certificateNode = new XmlNodeBuilder(StringTable.Get(-301377137), certificate);
        x509Data = new XmlNodeBuilder(StringTable.Get(-301377122), string.Empty);
        x509Data.AppendChild(certificateNode);
        keyInfo.AppendChild(x509Data);
        return keyInfo;
    }

    protected XmlNodeBuilder BuildSignatureTimeNode(Aspose.Cells.DigitalSignatures.DigitalSignature signature) {
        // The formatted signing time is wrapped between two fixed strings to form the node's
        // content.
        string time = FormatTime(signature.SignTime);
        string content = StringTable.Get(-301375557) + time + StringTable.Get(-301375718);
        return new XmlNodeBuilder(StringTable.Get(-301377418), content);
    }

    /// <summary>
    /// Builds the signature-info object under a root element. An empty setup GUID, null or empty
    /// text and comments, and a null image each yield empty content. The version, monitor,
    /// resolution and color-depth values are fixed strings, and the number-valued provider details
    /// and signature type are turned into text.
    /// </summary>
    protected XmlNodeBuilder BuildSignaturePropertiesNode(Aspose.Cells.DigitalSignatures.DigitalSignature signature) {
        XmlNodeBuilder root = new XmlNodeBuilder(StringTable.Get(-301379786), string.Empty) {
            Attributes = { new XmlAttributePair(StringTable.Get(-301379807), StringTable.Get(-301375653)) }
        };
        XmlNodeBuilder properties = new XmlNodeBuilder(StringTable.Get(-301377418), string.Empty);
        root.AppendChild(properties);
        XmlNodeBuilder property = new XmlNodeBuilder(StringTable.Get(-301377444), string.Empty);
        property.Attributes.Add(new XmlAttributePair(StringTable.Get(-301379807), StringTable.Get(-301377468)));
        property.Attributes.Add(new XmlAttributePair(StringTable.Get(-301383432), StringTable.Get(-301375666)));
        properties.AppendChild(property);
        XmlNodeBuilder info = new XmlNodeBuilder(StringTable.Get(-301376332), string.Empty);
        info.Attributes.Add(new XmlAttributePair(StringTable.Get(-301380479), StringTable.Get(-301376354)));
        property.AppendChild(info);
        // Guid.Empty gives an empty element; any other setup id is wrapped between the same two
        // strings as the provider id.
        XmlNodeBuilder setupId = new XmlNodeBuilder(StringTable.Get(-301376288), signature.GetSetupId().Equals(System.Guid.Empty) ? string.Empty : StringTable.Get(-301353930) + signature.GetSetupId().ToString() + StringTable.Get(-301353898));
        info.AppendChild(setupId);
        XmlNodeBuilder text = new XmlNodeBuilder(StringTable.Get(-301376302), string.IsNullOrEmpty(signature.Text) ? string.Empty : signature.Text);
        info.AppendChild(text);
        XmlNodeBuilder image = new XmlNodeBuilder(StringTable.Get(-301376314), signature.Image == null ? string.Empty : System.Convert.ToBase64String(signature.Image));
        info.AppendChild(image);
        XmlNodeBuilder comments = new XmlNodeBuilder(StringTable.Get(-301377385), string.IsNullOrEmpty(signature.Comments) ? string.Empty : signature.Comments);
        info.AppendChild(comments);
        XmlNodeBuilder windowsVersion = new XmlNodeBuilder(StringTable.Get(-301376471), StringTable.Get(-301376484));
        info.AppendChild(windowsVersion);
        XmlNodeBuilder officeVersion = new XmlNodeBuilder(StringTable.Get(-301376502), StringTable.Get(-301376386));
        info.AppendChild(officeVersion);
        XmlNodeBuilder applicationVersion = new XmlNodeBuilder(StringTable.Get(-301376405), StringTable.Get(-301376386));
        info.AppendChild(applicationVersion);
        XmlNodeBuilder monitors = new XmlNodeBuilder(StringTable.Get(-301376430), StringTable.Get(-301362082));
        info.AppendChild(monitors);
        XmlNodeBuilder horizontalResolution = new XmlNodeBuilder(StringTable.Get(-301376445), StringTable.Get(-301376088));
        info.AppendChild(horizontalResolution);
        XmlNodeBuilder verticalResolution = new XmlNodeBuilder(StringTable.Get(-301376091), StringTable.Get(-301376116));
        info.AppendChild(verticalResolution);
        XmlNodeBuilder colorDepth = new XmlNodeBuilder(StringTable.Get(-301376006), StringTable.Get(-301376023));
        info.AppendChild(colorDepth);
        // Unlike the setup id, the provider id is always wrapped, with no check for an empty GUID.
        XmlNodeBuilder providerId = new XmlNodeBuilder(StringTable.Get(-301376032), StringTable.Get(-301353930) + signature.GetProviderId().ToString() + StringTable.Get(-301353898));
        info.AppendChild(providerId);
        XmlNodeBuilder providerUrl = new XmlNodeBuilder(StringTable.Get(-301376050), string.Empty);
        info.AppendChild(providerUrl);
        XmlNodeBuilder providerDetails = new XmlNodeBuilder(StringTable.Get(-301376213), NumberFormatter.ToText(signature.GetProviderDetails()));
        info.AppendChild(providerDetails);
        // This reads digestAlgorithm, so it only agrees with the digest references once
        // InitializeAlgorithms has run.
        XmlNodeBuilder hashAlgorithmNode = new XmlNodeBuilder(StringTable.Get(-301376236), DigestMethodUri());
        info.AppendChild(hashAlgorithmNode);
        XmlNodeBuilder signatureType = new XmlNodeBuilder(StringTable.Get(-301376144), NumberFormatter.ToText(signature.GetSignatureType()));
        info.AppendChild(signatureType);
        return root;
    }

    /// <summary>
    /// Returns null when the signature's XAdES type is None, and BuildSignedInfoNode then adds no
    /// XAdES reference. Otherwise the first child of root is the qualifying node, and its first
    /// child is the signed-properties node. BuildSignedInfoNode digests that node by position, so
    /// the order of these appends must stay as it is.
    /// </summary>
    [BoolFlag(true)]
    protected XmlNodeBuilder BuildXadesSignatureNode(Aspose.Cells.DigitalSignatures.DigitalSignature signature) {
        if (signature.XAdESType == Aspose.Cells.DigitalSignatures.XAdESType.None) {
            return null;
        }

        CertificateSigner signer = signature.GetSigner();
        XmlNodeBuilder root = new XmlNodeBuilder(StringTable.Get(-301379786), string.Empty);
        XmlNodeBuilder qualifying = new XmlNodeBuilder(StringTable.Get(-301376156), string.Empty);
        qualifying.Attributes.Add(new XmlAttributePair(StringTable.Get(-301383432), StringTable.Get(-301375666)));
        qualifying.Attributes.Add(new XmlAttributePair(StringTable.Get(-301376186), StringTable.Get(-301378889)));
        root.AppendChild(qualifying);
        XmlNodeBuilder signedProperties = new XmlNodeBuilder(StringTable.Get(-301378929), string.Empty);
        signedProperties.Attributes.Add(new XmlAttributePair(StringTable.Get(-301379807), StringTable.Get(-301377521)));
        qualifying.AppendChild(signedProperties);
        XmlNodeBuilder signedSignatureProperties = new XmlNodeBuilder(StringTable.Get(-301378827), string.Empty);
        signedProperties.AppendChild(signedSignatureProperties);
        XmlNodeBuilder signingTime = new XmlNodeBuilder(StringTable.Get(-301378870), FormatTime(signature.SignTime));
        signedSignatureProperties.AppendChild(signingTime);
        XmlNodeBuilder signingCertificate = new XmlNodeBuilder(StringTable.Get(-301379011), string.Empty);
        signedSignatureProperties.AppendChild(signingCertificate);
        XmlNodeBuilder cert = new XmlNodeBuilder(StringTable.Get(-301379047), string.Empty);
        signingCertificate.AppendChild(cert);
        XmlNodeBuilder certDigest = new XmlNodeBuilder(StringTable.Get(-301379061), string.Empty);
        cert.AppendChild(certDigest);
        // The shared digest-method element is appended here too, so the certificate digest is
        // labelled with the same digestAlgorithm used to compute it on the next line.
        certDigest.AppendChild(digestMethodNode);
        // The certificate digest is a hash of the signer's raw certificate bytes, not of its
        // base64 text.
        byte[] digest = CertificateSigner.ComputeHash(signer.GetRawData(), digestAlgorithm);
        XmlNodeBuilder digestValue = new XmlNodeBuilder(StringTable.Get(-301380035), System.Convert.ToBase64String(digest));
        certDigest.AppendChild(digestValue);
        XmlNodeBuilder issuerSerial = new XmlNodeBuilder(StringTable.Get(-301378945), string.Empty);
        cert.AppendChild(issuerSerial);
        XmlNodeBuilder issuerName = new XmlNodeBuilder(StringTable.Get(-301378975), signer.GetIssuerName());
        issuerSerial.AppendChild(issuerName);
        XmlNodeBuilder serialNumber = new XmlNodeBuilder(StringTable.Get(-301378988), signer.GetSerialNumber());
        issuerSerial.AppendChild(serialNumber);
        XmlNodeBuilder policyIdentifier = new XmlNodeBuilder(StringTable.Get(-301378627), string.Empty);
        signedSignatureProperties.AppendChild(policyIdentifier);
        XmlEmptyElement policyImplied = new XmlEmptyElement(StringTable.Get(-301378670));
        policyIdentifier.AppendChild(policyImplied);
        // Unsigned properties are written as an empty container.
        XmlNodeBuilder unsignedProperties = new XmlNodeBuilder(StringTable.Get(-301378574), string.Empty);
        qualifying.AppendChild(unsignedProperties);
        XmlEmptyElement unsignedSignatureProperties = new XmlEmptyElement(StringTable.Get(-301378594));
        unsignedProperties.AppendChild(unsignedSignatureProperties);
        return root;
    }

    private string FormatTime(System.DateTime time) {
        return time.ToString(StringTable.Get(-301378767));
    }

    /// <summary>
    /// Splits the base64 text into chunks of at most 72 characters, each preceded by a fixed
    /// separator string. For 100 base64 characters, the loop first appends 72 characters. The next
    /// chunk has 28, which is under 72, so the loop returns. If the length is an exact multiple of
    /// 72 (including empty data), the last pass appends the separator with an empty chunk.
    /// </summary>
    protected string FormatBase64Lines(byte[] data) {
        string remaining = System.Convert.ToBase64String(data);
        string result = string.Empty;
        while (true) {
            string line = remaining.Substring(0, System.Math.Min(72, remaining.Length));
            result = result + StringTable.Get(-301378798) + line;
            if (line.Length < 72) {
                return result;
            }

            remaining = remaining.Substring(72);
        }
    }

    /// <summary>
    /// Signs the signed-info node. Its serialized text is canonicalized, encoded with the shared
    /// encoding, and signed with referenceAlgorithm. Any change to signedInfo after this call
    /// leaves the returned value out of date.
    /// </summary>
    protected XmlNodeBuilder BuildSignatureValueNode(Aspose.Cells.DigitalSignatures.DigitalSignature signature, XmlNodeBuilder signedInfo) {
        string canonical = string.Empty;
        string xml = string.Empty;
        signedInfo.WriteXml(ref xml);
        // Reset and Canonicalize must run together under the lock, because the canonicalizer is
        // static and another thread could reset it between the two calls.
        lock (XmlCanonicalizer.SyncRoot) {
            XmlCanonicalizer.Reset();
            XmlCanonicalizer.Canonicalize(xml, ref canonical);
        }

        byte[] signed = signature.GetSigner().Sign(EncodingHelper.GetEncoding().GetBytes(canonical), referenceAlgorithm);
        return new XmlNodeBuilder(StringTable.Get(-301377039), FormatBase64Lines(signed));
    }

    /// <summary>
    /// Digests the canonical manifest and properties text, plus the signed-properties node of the
    /// XAdES tree when present. Builds signed-info with the canonicalization and signature methods
    /// followed by one reference per digest, in the order manifest, properties, XAdES. It uses
    /// digestMethodNode and SignatureMethodUri, so InitializeAlgorithms must have run.
    /// </summary>
    protected XmlNodeBuilder BuildSignedInfoNode(XmlNodeBuilder manifest, XmlNodeBuilder properties, XmlNodeBuilder xades, Aspose.Cells.DigitalSignatures.DigitalSignature signature) {
        XmlNodeBuilder signedInfo;
        string canonical = string.Empty;
        string xml = string.Empty;
        manifest.WriteXml(ref xml);
        lock (XmlCanonicalizer.SyncRoot) {
            XmlCanonicalizer.Reset();
            XmlCanonicalizer.Canonicalize(xml, ref canonical);
        }

        byte[] manifestDigest = ComputeStringDigest(canonical);
        // Both strings are reset so the properties serialization and canonical form start from
        // empty strings.
        xml = string.Empty;
        canonical = string.Empty;
        properties.WriteXml(ref xml);
        lock (XmlCanonicalizer.SyncRoot) {
            XmlCanonicalizer.Reset();
            XmlCanonicalizer.Canonicalize(xml, ref canonical);
        }

        byte[] propertiesDigest = ComputeStringDigest(canonical);
        signedInfo = new XmlNodeBuilder(StringTable.Get(-301377340), string.Empty);
        XmlEmptyElement canonicalizationMethod = new XmlEmptyElement(StringTable.Get(-301378803));
        canonicalizationMethod.AttributeList.Add(new XmlAttributePair(StringTable.Get(-301382871), StringTable.Get(-301382826)));
        signedInfo.AppendChild(canonicalizationMethod);
        XmlEmptyElement signatureMethod = new XmlEmptyElement(StringTable.Get(-301382374));
        signatureMethod.AttributeList.Add(new XmlAttributePair(StringTable.Get(-301382871), SignatureMethodUri(signature.GetSigner().GetKeyAlgorithm())));
        signedInfo.AppendChild(signatureMethod);
        XmlNodeBuilder manifestReference = new XmlNodeBuilder(StringTable.Get(-301383134), string.Empty);
        manifestReference.Attributes.Add(new XmlAttributePair(StringTable.Get(-301379897), StringTable.Get(-301378712)));
        manifestReference.Attributes.Add(new XmlAttributePair(StringTable.Get(-301381960), StringTable.Get(-301378735)));
        // Each reference appends the same digestMethodNode instance rather than a copy.
        manifestReference.AppendChild(digestMethodNode);
        XmlNodeBuilder manifestDigestValue = new XmlNodeBuilder(StringTable.Get(-301380035), System.Convert.ToBase64String(manifestDigest));
        manifestReference.AppendChild(manifestDigestValue);
        signedInfo.AppendChild(manifestReference);
        XmlNodeBuilder propertiesReference = new XmlNodeBuilder(StringTable.Get(-301383134), string.Empty);
        propertiesReference.Attributes.Add(new XmlAttributePair(StringTable.Get(-301379897), StringTable.Get(-301379422)));
        propertiesReference.Attributes.Add(new XmlAttributePair(StringTable.Get(-301381960), StringTable.Get(-301378735)));
        propertiesReference.AppendChild(digestMethodNode);
        XmlNodeBuilder propertiesDigestValue = new XmlNodeBuilder(StringTable.Get(-301380035), System.Convert.ToBase64String(propertiesDigest));
        propertiesReference.AppendChild(propertiesDigestValue);
        signedInfo.AppendChild(propertiesReference);
        if (xades != null) {
            string xadesXml = string.Empty;
            string xadesCanonical = string.Empty;
            ((XmlNodeBuilder) ((XmlNodeBuilder) xades.Children[0]).Children[0]).WriteXml(ref xadesXml);
            // A fixed string is spliced in at character index 20 before canonicalization, so the
            // digest covers the text with that insertion. Insert throws
            // ArgumentOutOfRangeException if the serialized text is shorter than 20 characters.
            xadesXml = xadesXml.Insert(20, StringTable.Get(-301379436));
            lock (XmlCanonicalizer.SyncRoot) {
                XmlCanonicalizer.Reset();
                XmlCanonicalizer.Canonicalize(xadesXml, ref xadesCanonical);
            }

            byte[] xadesDigest = ComputeStringDigest(xadesCanonical);
            XmlNodeBuilder xadesReference = new XmlNodeBuilder(StringTable.Get(-301383134), string.Empty);
            xadesReference.Attributes.Add(new XmlAttributePair(StringTable.Get(-301379897), StringTable.Get(-301379368)));
            xadesReference.Attributes.Add(new XmlAttributePair(StringTable.Get(-301381960), StringTable.Get(-301379386)));
            // Only the XAdES reference carries a transforms list, and its single transform uses
            // the same identifier string as the canonicalization method above.
            XmlNodeBuilder transforms = new XmlNodeBuilder(StringTable.Get(-301382710), string.Empty);
            xadesReference.AppendChild(transforms);
            XmlEmptyElement transform = new XmlEmptyElement(StringTable.Get(-301382855));
            transform.AttributeList.Add(new XmlAttributePair(StringTable.Get(-301382871), StringTable.Get(-301382826)));
            transforms.AppendChild(transform);
            xadesReference.AppendChild(digestMethodNode);
            XmlNodeBuilder xadesDigestValue = new XmlNodeBuilder(StringTable.Get(-301380035), System.Convert.ToBase64String(xadesDigest));
            xadesReference.AppendChild(xadesDigestValue);
            signedInfo.AppendChild(xadesReference);
        }

        return signedInfo;
    }

    /// <summary>
    /// Hashes the stream with digestAlgorithm and returns a reference node whose URI attribute is
    /// the given uri. The node holds the shared digest-method element and the base64 digest.
    /// </summary>
    protected XmlNodeBuilder BuildStreamReferenceNode(System.IO.Stream stream, string uri) {
        byte[] digest = CertificateSigner.ComputeHash(stream, digestAlgorithm);
        XmlNodeBuilder reference = new XmlNodeBuilder(StringTable.Get(-301383134), string.Empty) {
            Attributes = { new XmlAttributePair(StringTable.Get(-301379897), uri) }
        };
        reference.AppendChild(digestMethodNode);
        XmlNodeBuilder digestValue = new XmlNodeBuilder(StringTable.Get(-301380035), System.Convert.ToBase64String(digest));
        reference.AppendChild(digestValue);
        return reference;
    }

    protected byte[] ComputeStringDigest(string text) {
        // Text is turned into bytes with the shared encoding before hashing, so every string
        // digest depends on that encoding matching the one used elsewhere for the same text.
        return CertificateSigner.ComputeHash(EncodingHelper.GetEncoding().GetBytes(text), digestAlgorithm);
    }
}
