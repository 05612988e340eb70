using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using DraneZo;
using DraneZo.Forms;
using DraneZo.Security;

/// <summary>
/// The PKCS7 wrapper class.
/// The class provides functionality for signing some raw data in the PKCS7
/// </summary>
internal sealed class Pkcs7DetachedWrapper : ISignatureOptions
{
    private readonly bool _isDetachedSignature;
    private DigestHashAlgorithm _hashAlgorihm;
    private string _explicitOid;

    /// <summary>
    /// The hash signing callback
    /// </summary>
    private SignHash _signHash;

    /// <summary>
    /// The  underline cryptographic message syntax
    /// </summary>
    private readonly CertificateBundle _cms;

    /// <summary>
    /// Initializes a new instance of the <see cref="Pkcs7DetachedWrapper"/> class with an explicit sub filter.
    /// </summary>
    /// <param name="pfxFilePath">The PFX file path.</param>
    /// <param name="explicitOid">The explicit sub filter.</param>
    /// <param name="isDetached"> <c>true</c> if signature is detached; otherwise, <c>false</c>.</param>
    internal Pkcs7DetachedWrapper(string pfxFilePath, string explicitOid, bool isDetached) : this(pfxFilePath, isDetached)
    {
        _explicitOid = explicitOid;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Pkcs7DetachedWrapper"/> class.
    /// </summary>
    /// <param name="pfxFilePath">The PFX file path.</param>
    /// <param name="isDetached"> <c>true</c> if signature is detached; otherwise, <c>false</c>.</param>
    internal Pkcs7DetachedWrapper(string pfxFilePath, bool isDetached)
    {
        // A null or empty path gives an empty bundle, for use when only validation data will be
        // loaded.
        _cms = string.IsNullOrEmpty(pfxFilePath) ? new CertificateBundle() : new CertificateBundle(pfxFilePath);
        _isDetachedSignature = isDetached;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Pkcs7DetachedWrapper"/> class.
    /// </summary>
    /// <param name="pfxBytes">The PFX file content.</param>
    /// <param name="isDetached"> <c>true</c> if signature is detached; otherwise, <c>false</c>.</param>
    internal Pkcs7DetachedWrapper(byte[] pfxBytes, bool isDetached)
    {
        _cms = new CertificateBundle(pfxBytes);
        _isDetachedSignature = isDetached;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Pkcs7DetachedWrapper"/> class.
    /// </summary>
    /// <param name="isDetached"> <c>true</c> if signature is detached; otherwise, <c>false</c>.</param>
    internal Pkcs7DetachedWrapper(bool isDetached)
    {
        // The non-detached sha1 form accepts only SHA-1, so it is fixed here; detached mode leaves
        // the choice to Auto.
        if (isDetached == false)
        {
            SetDigestAlgorithm(DigestHashAlgorithm.Sha1);
        }
        else
        {
            SetDigestAlgorithm(DigestHashAlgorithm.Auto);
        }

        _cms = new CertificateBundle();
        _isDetachedSignature = isDetached;
    }

    /// <summary>
    /// Determines whether signature is detached.
    /// </summary>
    /// <returns>Is detached signature.</returns>
    internal bool IsLegacyMode()
    {
        return _isDetachedSignature;
    }

    /// <summary>
    /// Gets the hash algorithm used in signing process.
    /// </summary>
    /// <returns>The hash algorithm.</returns>
    public DigestHashAlgorithm GetDigestAlgorithm()
    {
        return _hashAlgorihm;
    }

    /// <summary>
    /// Sets the hash algorithm used in signing process.
    /// </summary>
    /// <param name="hashAlgorithm">The hash algorithm.</param>
    public void SetDigestAlgorithm(DigestHashAlgorithm hashAlgorithm)
    {
        _hashAlgorihm = hashAlgorithm;
    }

    /// <summary>
    /// Gets the signature filter.
    /// </summary>
    public string GetReason()
    {
        return "Adobe.PPKLite";
    }

    /// <summary>
    /// Gets the signature sub filter.
    /// </summary>
    public string GetContactInfo()
    {
        if (!string.IsNullOrEmpty(_explicitOid))
            return _explicitOid;

        // Detached mode maps to the detached subfilter and otherwise to the sha1 subfilter; an
        // explicit OID overrides both.
        return IsLegacyMode()
            ? "adbe.pkcs7.detached"
            : "adbe.pkcs7.sha1";
    }

    public bool IsLtvEnabled()
    {
        return true;
    }

    /// <summary>
    /// Gets the actual signing callback
    /// </summary>
    /// <returns>The hash signing callback.</returns>
    public SignHash GetSignHash()
    {
        return _signHash;
    }

    /// <summary>
    /// Sets the actual signing callback
    /// </summary>
    /// <param name="signHash">The hash signing callback.</param>
    public void SetSignHash(SignHash signHash)
    {
        _signHash = signHash;
    }

    /// <summary>
    /// Gets the cms.
    /// </summary>
    /// <returns>The cms.</returns>
    internal CertificateBundle GetSignedData()
    {
        return _cms;
    }

    private bool VerifySignature(byte[] rawData, EncryptedContentNode signerInformation)
    {
        TimestampHelper s = new TimestampHelper();
        return s.HasMatchingSigner(rawData, signerInformation);
    }

    private bool VerifySignature(byte[] rawData, Attribute2 serializedPublicKey)
    {
        TimestampHelper s = new TimestampHelper();
        return s.VerifyTimestamp(rawData, serializedPublicKey);
    }

    /// <summary>
    /// Performs an additional hash calculation demanded by eIDAS LTA signature standard (re-stamp)
    /// </summary>
    /// <param name="rawData">signed pdf data</param>
    /// <param name="isValid">true if hash matches message imprint of the timestamp token</param>
    private bool VerifyArchivalSignature(byte[] rawData, out bool isValid)
    {
        isValid = false;
        // Only the first unsigned attribute of the first signer is checked, and only when its OID
        // is the timestamp-token attribute. Any other layout reports no archival stamp.
        if (_cms.GetEntries()[0].UnsignedAttributes != null &&
            _cms.GetEntries()[0].UnsignedAttributes.GetChildCount() > 0 &&
            _cms.GetEntries()[0].UnsignedAttributes[0].GetChildCount() > 0 &&
            _cms.GetEntries()[0].UnsignedAttributes[0][0].DecodeObjectIdentifier() == "1.2.840.113549.1.9.16.2.14")
        {
            // The token is taken from the first value of the attribute's value set.
            Attribute2 serializedContent =
                new Attribute2(_cms.GetEntries()[0].UnsignedAttributes[0][1][0]);

            isValid = VerifySignature(rawData, serializedContent);

            // True means a timestamp was found, not that it verified; the verification outcome is
            // in isValid.
            return true;
        }

        return false;
    }

    private bool VerifyWithSignedAttributes(HashAlgorithm hash, ISignatureVerifier verifier, byte[] rawData, byte[] encryptedDigest)
    {
        bool retVal = false;
        bool digestMismatch = false;
        AsnElement signedAttributes = _cms.GetEntries()[0].SignedAttributes;
        byte[] encodedAttributes = signedAttributes.GetEncodedBytes();
        // Signed attributes are stored with the [0] IMPLICIT tag; the signature covers them
        // re-tagged as a SET, so the first byte is replaced with 0x31 (49) before hashing. Without
        // this the hash never matches a signature made over the attribute set.
        encodedAttributes[0] = 49;
        byte[] attributesHash = hash.ComputeHash(encodedAttributes);

        for (int i = 0; i < signedAttributes.GetChildCount(); i++)
        {
            if (AsnEncoding.ResolveOidName(signedAttributes[i][0].DecodeObjectIdentifier()) == StringDecoder2.DecodeString(1581108558))
            {
                byte[] localHash = hash.ComputeHash(rawData);
                digestMismatch = !CommonHelpers.BytesEqual(signedAttributes[i][1][0].EncodeContent(), localHash);
                if (digestMismatch)
                {
                    // On a mismatch the loop keeps scanning, but digestMismatch stays true unless
                    // a later matching attribute resets it, so the result is false.
                    continue;
                }

                retVal = verifier.VerifySignature(attributesHash, encryptedDigest);
                // When no archival timestamp is present the signature result stands alone; when
                // one is present it must also verify.
                if (!VerifyArchivalSignature(encryptedDigest, out bool isArchivalValid))
                {
                    break;
                }

                retVal &= isArchivalValid;
                break;
            }

            if (AsnEncoding.ResolveOidName(signedAttributes[i][0].DecodeObjectIdentifier()) == StringDecoder2.DecodeString(1581108699))
            {
                TripleSlots revocationInfo = new TripleSlots(signedAttributes[i][1]);
                if (revocationInfo.GetSecond() != null)
                {
                    for (int j = 0; j < revocationInfo.GetSecond().GetChildCount(); j++)
                    {
                        // Each revocation entry is parsed here only for its side effects; nothing
                        // parsed feeds into the result.
                        CertificateRequestInfo requestInfo = new CertificateRequestInfo(revocationInfo.GetSecond()[j]);
                        requestInfo.GetKeyInfo();
                    }
                }
            }
        }

        // A digest mismatch on the attribute compared last forces false even if an earlier pass
        // set retVal, and retVal stays false when no digest attribute is found at all.
        return !digestMismatch & retVal;
    }

    private ValidationResult ValidateCertificate(X509Certificate2 certificate, ValidationOptions validationOptions)
    {
        IssuerResolver issuerResolver = new IssuerResolver(_cms.GetCertificates(), validationOptions.RequestTimeout);
        CertificateValidator validator = new CertificateValidator(validationOptions, issuerResolver, new CertificateChainBuilder(_cms.GetCertificates()));
        return validator.Validate(certificate);
    }

    /// <summary>
    /// verifies crypto signature of the PKCS#7 attached or detached signature type with the embedded certificate
    /// </summary>
    /// <param name="rawData">pdf image</param>
    /// <param name="validationOptions">The certificate validation options.</param>
    /// <param name="res">The certificate validation result.</param>
    /// <returns>
    /// true if data matches crypto signature in the PKCS#7, otherwise false
    /// </returns>
    public bool ValidateSignature(byte[] rawData, ValidationOptions validationOptions, out ValidationResult res)
    {
        // The certificate is looked up by the first signer's issuer and serial number; only the
        // first signer entry is ever validated.
        return ValidateSignature(rawData, _cms.FindCertificateBySerial(_cms.GetEntries()[0]), validationOptions, out res);
    }

    /// <summary>
    /// verifies crypto signature of the PKCS#7 attached or detached signature type with the given certificate
    /// </summary>
    /// <param name="rawData">pdf image</param>
    /// <param name="publicKeyOfCertificate">The certificate of the signer.</param>
    /// <param name="validationOptions">The certificate validation options.</param>
    /// <param name="res">The certificate validation result.</param>
    /// <returns>
    /// true if data matches crypto signature in the PKCS#7, otherwise false
    /// </returns>
    public bool ValidateSignature(byte[] rawData, X509Certificate2 publicKeyOfCertificate, ValidationOptions validationOptions, out ValidationResult res)
    {
        EncryptedContentNode signerInformation = _cms.GetEntries()[0];
        ISignatureVerifier verifier;
        HashComputer hash;

        X509Certificate2 certificate = publicKeyOfCertificate;
        hash = DigestAlgorithms.GetHashAlgorithm(signerInformation);

        res = ValidateCertificate(certificate, validationOptions);

        // In non-strict mode an invalid certificate does not stop the cryptographic check; the
        // caller still gets res with the failure status.
        if (res.Status != ValidationStatus.Valid)
        {
            if (validationOptions.ValidationMode == ValidationMode.Strict)
            {
                return false;
            }
        }

        verifier = SignatureVerifierFactory.CreateVerifier(certificate, signerInformation.SignatureAlgorithm.GetRawName(), hash.Label);

        byte[] localHash;

        bool retVal;
        try
        {
            // An encapsulated content operand means the content digest is embedded (sha1 or
            // timestamp form) rather than detached, so the digest of that content is what was
            // signed.
            if (_cms.GetInfo().GetOperand() != null) //check eIDAS stamp
            {
                byte[] signedContent = hash.ComputeDigest(_cms.GetInfo().GetOperand()[0].EncodeContent());

                // A timestamp-only signature checks the token against its signer alone, with no
                // comparison to rawData.
                if (GetContactInfo() == "ETSI.RFC3161") //check re-stamp only
                {
                    retVal = VerifySignature(signedContent, signerInformation);
                }
                else if (verifier == null)
                {
                    retVal = false;
                }
                else //verify both(content and stamp signature)
                {
                    // Both conditions must hold: the embedded content must equal the digest of
                    // rawData, and the signature must cover the digest of that embedded content.
                    retVal = CommonHelpers.BytesEqual(_cms.GetInfo().GetOperand()[0].EncodeContent(), hash.ComputeDigest(rawData)) &&
                             verifier.VerifySignature(signedContent, signerInformation.EncryptedDigest);
                }
            }
            else if (signerInformation.SignedAttributes != null && signerInformation.SignedAttributes.GetChildCount() > 0)
            {
                retVal = verifier != null && VerifyWithSignedAttributes(hash.Hasher, verifier, rawData, signerInformation.EncryptedDigest);
            }
            else
            {
                localHash = hash.Hasher.ComputeHash(rawData);
                // A null verifier, for an unsupported algorithm, yields false instead of throwing.
                retVal = verifier != null && verifier.VerifySignature(localHash, signerInformation.EncryptedDigest);

                if (VerifyArchivalSignature(signerInformation.EncryptedDigest, out bool isArchivalValid))
                    retVal &= isArchivalValid;
            }
        }
        finally
        {
            if (verifier != null)
            {
                verifier.Dispose();
            }
        }

        return retVal;
    }

    private string GetCertificatePublicKeyOid(X509Certificate2 publicKeyOfCertificate, CertificateHolder cms)
    {
        if (publicKeyOfCertificate != null)
            return publicKeyOfCertificate.PublicKey.Oid.Value;
        return cms.Chain[0].PublicKey.Oid.Value;
    }

    private ITokenProtector CreatePkcs1(X509Certificate2 publicKeyOfCertificate, CertificateHolder cms)
    {
        ITokenProtector builder = null;
        // A caller-supplied certificate takes precedence: when both are given, the signer built
        // from it replaces any built from cms.
        if (cms != null)
        {
            if (publicKeyOfCertificate == null)
            {
                SignerFactory.TryCreateSigner(cms, GetDigestAlgorithm(), out builder);
            }
        }

        if (publicKeyOfCertificate != null)
        {
            SignerFactory.TryCreateSigner(publicKeyOfCertificate, GetDigestAlgorithm(), out builder);
        }

        return builder;
    }

    private Attribute2 CreateHashValue(byte[] hash, CertificateHolder cms, OcspSettings ocspSettings, TimestampSettings tsaSettings, bool isContentInfoEmpty, X509Certificate2 publicKeyOfCertificate)
    {
        HashComputer hashObject = null;
        TaggedOperand signatureAlgorithm = null;
        Attribute2 addData = null;
        // The signer source is chosen in order: a built signer, then the external callback, then a
        // bare timestamp when tsaSettings is given; otherwise the call throws.
        ITokenProtector pkcs1 = CreatePkcs1(publicKeyOfCertificate, cms);

        try
        {
            if (pkcs1 != null)
            {
                hashObject = pkcs1.GetSettings();
                // ECDSA is only accepted in detached mode; the sha1 form is rejected.
                if (pkcs1 is EcdsaSigner && !IsLegacyMode())
                {
                    throw new PdfException(StringDecoder2.DecodeString(1581107207));
                }

                signatureAlgorithm = CreateAlgorithmIdentifier(pkcs1.GetAlgorithmOid());
            }
            else if (GetSignHash() != null)
            {
                string strHash = string.Empty;
                string digestOIDOfSigningCert = GetCertificatePublicKeyOid(publicKeyOfCertificate, cms);
                // Auto resolves to SHA-256 when signing through the callback.
                DigestHashAlgorithm hashAlg = GetDigestAlgorithm() == DigestHashAlgorithm.Auto
                    ? DigestHashAlgorithm.Sha256
                    : GetDigestAlgorithm();

                if (digestOIDOfSigningCert == StringDecoder2.DecodeString(1581120186))
                {
                    strHash = SignerFactory.GetHashAlgorithmName(hashAlg);
                }
                else if (digestOIDOfSigningCert == StringDecoder2.DecodeString(1581106535))
                {
                    strHash = SignerFactory.GetHashOid(hashAlg);
                }
                else if (digestOIDOfSigningCert == StringDecoder2.DecodeString(1581106527))
                {
                    strHash = StringDecoder2.DecodeString(1581108940);
                }
                else
                {
                    // Any key algorithm other than the three recognised OIDs is rejected here,
                    // before any hashing.
                    throw new NotSupportedException(string.Format(StringDecoder2.DecodeString(1581107253), digestOIDOfSigningCert));
                }

                signatureAlgorithm = CreateAlgorithmIdentifier(strHash);
                hashObject = DigestAlgorithms.GetHashAlgorithm(hashAlg);
            }
            else
            {
                if (tsaSettings != null)
                {
                    TimestampHelper wrap = new TimestampHelper();
                    // With no key and no callback, the output is a standalone timestamp token over
                    // the given data.
                    return wrap.CreateTimestamp(hash, tsaSettings);
                }

                throw new ArgumentException(StringDecoder2.DecodeString(1581107432));
            }

            byte[] digest = hashObject.ComputeDigest(hash);
            // The non-detached sha1 form allows SHA-1 only, so any other digest is rejected after
            // it has been computed.
            if (!IsLegacyMode() && hashObject.Algorithm != DigestHashAlgorithm.Sha1)
            {
                throw new ArgumentException(string.Format(StringDecoder2.DecodeString(1580704128),
                    StringDecoder2.DecodeString(1581107332), string.Format(StringDecoder2.DecodeString(1581107387), hashObject.Label)));
            }

            TaggedOperand contentDer;
            byte[] hashForEncryption;
            if (IsLegacyMode())
            {
                // In detached mode the content-info carries no data, and the digest of the input
                // is signed directly.
                contentDer = new TaggedOperand("1.2.840.113549.1.7.1", (AsnElement)null);

                hashForEncryption = GetSignHash() != null
                    ? GetSignHash().Invoke(digest, hashObject.Algorithm)
                    : pkcs1.Transform(digest);
            }
            else
            {
                // In sha1 mode the digest is embedded as an octet string inside the content, and
                // the signature covers the digest of that digest. For example, for input H the
                // content holds SHA1(H) and the signed value is SHA1(SHA1(H)).
                AsnElement content = new AsnElement(0xA0, new AsnElement(Asn1Tag.OctetString, digest));
                contentDer = new TaggedOperand("1.2.840.113549.1.7.1", content);
                if (GetSignHash() != null)
                {
                    hashForEncryption = GetSignHash().Invoke(hashObject.ComputeDigest(digest), hashObject.Algorithm);
                }
                else
                {
                    hashForEncryption = pkcs1.Transform(hashObject.ComputeDigest(digest));
                }
            }

            AsnElement authSettignDer = new AsnElement(0x30);
            // This is the SignedData version, fixed at 1.
            authSettignDer.AddChild(new AsnElement(Asn1Tag.Integer, new byte[] { 0x01 }));
            WrappedItemList iSeqSettignDer = new WrappedItemList();
            TaggedOperand nullObj = new TaggedOperand(hashObject.AlgorithmName, new AsnElement(Asn1Tag.Null));
            iSeqSettignDer.AddChild(nullObj);
            authSettignDer.AddChild(iSeqSettignDer);
            // The signer-infos SET is created here but appended only after the certificates, which
            // keeps the SignedData field order: version, digest algorithms, content, certificates,
            // signer infos.
            AsnElement signedContentInfo = new AsnElement(0x31);
            authSettignDer.AddChild(contentDer);
            EncryptedContentNode signerInfo = new EncryptedContentNode(
                FormIssuerAndSerialSignAttributes(publicKeyOfCertificate != null ? publicKeyOfCertificate : cms.Chain[0]),
                nullObj, signatureAlgorithm, hashForEncryption, ocspSettings != null);
            AsnElement certificatesDer = BuildSignCertRef(cms, publicKeyOfCertificate);
            authSettignDer.AddChild(certificatesDer);
            // OCSP responses are fetched only for PFX-based signing; a supplied certificate skips
            // them even when ocspSettings is set.
            if (ocspSettings != null && publicKeyOfCertificate == null)
            {
                CreateOcspStatusAttribute(cms, ocspSettings, signerInfo);
            }
            if (tsaSettings != null)
            {
                TimestampHelper wrap = new TimestampHelper();
                // The timestamp is taken over the signature value, not the document digest, and is
                // stored as an unsigned timestamp-token attribute.
                Attribute2 tsrSigDer = wrap.CreateTimestamp(hashForEncryption, tsaSettings);
                signerInfo.AddRecipientInfo(tsrSigDer, "1.2.840.113549.1.9.16.2.14");
            }
            signedContentInfo.AddChild(signerInfo);
            authSettignDer.AddChild(signedContentInfo);
            AsnElement signedData = new AsnElement(0xA0);
            signedData.AddChild(authSettignDer);
            addData = new Attribute2(StringDecoder2.DecodeString(1581106328), signedData);
        }
        finally
        {
            if (pkcs1 != null)
            {
                pkcs1.Dispose();
            }
        }

        return addData;
    }

    private void CreateOcspStatusAttribute(CertificateHolder cms, OcspSettings ocspSettings, EncryptedContentNode signerInfo)
    {
        AsnElement derOCSPAttribute = CreateOcspStatusAttribute(cms, ocspSettings);
        // When the responder returns no responses, no revocation attribute is added.
        if (derOCSPAttribute.GetChildCount() > 0)
        {
            TripleSlots revocationInfo = new TripleSlots((AsnElement)null, derOCSPAttribute, (AsnElement)null);
            if (signerInfo.SignedAttributes != null)
            {
                // The attribute is added only when the signer info already has signed attributes;
                // otherwise the responses are dropped.
                signerInfo.SignedAttributes.AddChild(new TaggedOperand(StringDecoder2.DecodeString(1581106961), revocationInfo.ToNodeArray()));
            }
        }
    }

    private AsnElement BuildSignCertRef(CertificateHolder cms, X509Certificate2 publicKeyOfCertificate)
    {
        AsnElement certificates = new AsnElement(0x31);
        if (publicKeyOfCertificate == null)
        {
            // The whole chain from the PFX is embedded in chain order.
            for (int i = 0; i < cms.Chain.Count; i++)
            {
                certificates.AddChild(new AsnElement(cms.Chain[i].GetRawCertData()));
            }
        }
        else
        {
            // For a supplied certificate the chain is rebuilt from its raw data alone, without a
            // password.
            CertificateHolder holder = new CertificateHolder(publicKeyOfCertificate.GetRawCertData(), (string)null);
            for (int i = 0; i < holder.Chain.Count; i++)
            {
                certificates.AddChild(new AsnElement(holder.Chain[i].GetRawCertData()));
            }
        }

        // The certificates are wrapped as [0] IMPLICIT, the SignedData certificates field.
        return new AsnElement(0xA0, certificates.EncodeContent());
    }

    private TaggedOperand CreateAlgorithmIdentifier(string oid)
    {
        return new TaggedOperand(oid, new AsnElement(Asn1Tag.Null));
    }

    /// <summary>
    /// Collects the OCSP responses and the certificate chain of the given certificate.
    /// </summary>
    /// <param name="pfxStream">The PFX stream.</param>
    /// <param name="password">The PFX password.</param>
    /// <param name="ocspSettings">OCSP  settings.</param>
    /// <returns>The encoded OCSP responses followed by the raw certificates.</returns>
    public IList<List<byte[]>> FetchOcspResponses(Stream pfxStream, string password, OcspSettings ocspSettings)
    {
        CertificateHolder cms = new CertificateHolder(pfxStream, password);
        IList<List<byte[]>> result = new List<List<byte[]>>();
        if (ocspSettings != null)
        {
            AsnElement derOCSPAttribute = CreateOcspStatusAttribute(cms, ocspSettings);
            // When OCSP settings are given, the OCSP responses come first in the result and the
            // raw certificates come last.
            result.Add(new List<byte[]> { derOCSPAttribute.EncodeContent() });
        }

        List<byte[]> certificates = new List<byte[]>();
        foreach (X509Certificate certificate in cms.Chain)
        {
            certificates.Add(certificate.GetRawCertData());
        }

        result.Add(certificates);
        return result;
    }

    private AsnElement CreateOcspStatusAttribute(CertificateHolder cms, OcspSettings ocspSettings)
    {
        try
        {
            OcspClient client = new OcspClient(ocspSettings);
            CertificateWrapper response = client.SendOcspRequest(cms);
            AsnElement responses = new AsnElement(Asn1Tag.Sequence);
            foreach (CertificateView view in response.GetExtensions())
            {
                responses.AddChild(view.GetValidity());
            }

            return responses;
        }
        catch (ArgumentMissingException ex)
        {
            throw new ConfigurationException(StringDecoder2.DecodeString(1581108058), ex);
        }
    }

    private AsnElement FormIssuerAndSerialSignAttributes(X509Certificate certificate)
    {
        AsnElement issuer = null;
        AsnElement serialNumber = null;
        AsnElement certificateDer = new AsnElement(certificate.GetRawCertData());
        bool sequenceFound = false;
        bool issuerFound = false;
        // In TBSCertificate the first INTEGER found before the issuer is the serial. The first
        // SEQUENCE is the signature algorithm and the second is the issuer, so the scan stops once
        // the issuer is found.
        for (int i = 0; i < certificateDer[0].GetChildCount() && !issuerFound; i++)
        {
            AsnElement item = certificateDer[0][i];
            if (item.GetTagType() == Asn1Tag.Integer)
            {
                serialNumber = item;
            }
            else if (item.GetTagByte() == 0x30)
            {
                if (sequenceFound)
                {
                    issuer = item;
                    issuerFound = true;
                }
                else
                {
                    sequenceFound = true;
                }
            }
        }

        // If either part is missing, a null child is added; the certificate is assumed to be well
        // formed.
        AsnElement issuerAndSerial = new AsnElement(0x30);
        issuerAndSerial.AddChild(issuer);
        issuerAndSerial.AddChild(serialNumber);
        return issuerAndSerial;
    }

    #region Sign
    private string Sign(byte[] hash, CertificateHolder cms, OcspSettings ocspSettings, TimestampSettings tsaSettings, bool isLatexContentInfoEmpty)
    {
        // Signing from a PFX never passes a certificate, so the cms chain supplies the signer.
        return CreateHashValue(hash, cms, ocspSettings, tsaSettings, isLatexContentInfoEmpty, null).GetHexPadded(0);
    }

    /// <summary>signs the RAW data (PdfImage) that in case of the attached signature type includes the pdfimage itself
    /// or in case of the detached signature type only the pdfimage hash value
    /// </summary>
    /// <param name="hash">data or hash of the data</param>
    /// <param name="pfxStream">The PFX stream.</param>
    /// <param name="password">The PFX password.</param>
    /// <returns>PKCS#7 hex string that should be embedded under the Adobe.PPKLite security handler with adbe.pkcs7.detached or adbe.pkcs7.sha1 subfilter</returns>
    public string Sign(byte[] hash, Stream pfxStream, string password)
    {
        return Sign(hash, pfxStream, password, null, null);
    }

    /// <summary>
    /// Signs hash with the specified stream, OCSP settings and timestamp settings
    /// </summary>
    /// <param name="hash">data or hash of the data</param>
    /// <param name="pfxStream">The PFX stream.</param>
    /// <param name="password">The PFX password.</param>
    /// <param name="ocspSettings">OCSP  settings.</param>
    /// <param name="tsaSettings">Timestamp settings.</param>
    /// <returns>PKCS#7 hex string that should be embedded under the Adobe.PPKLite security handler with adbe.pkcs7.detached or adbe.pkcs7.sha1 subfilter</returns>
    public string Sign(byte[] hash, Stream pfxStream, string password, OcspSettings ocspSettings, TimestampSettings tsaSettings)
    {
        return Sign(hash, pfxStream, password, ocspSettings, tsaSettings, false);
    }

    /// <summary>
    /// Signs hash with the specified stream, OCSP settings, timestamp settings and isLatexEmpty option
    /// </summary>
    /// <param name="hash">data or hash of the data</param>
    /// <param name="pfxStream">The PFX stream.</param>
    /// <param name="password">The PFX password.</param>
    /// <param name="ocspSettings">OCSP  settings.</param>
    /// <param name="tsaSettings">Timestamp settings.</param>
    /// <param name="isLatexContentInfoEmpty">if set to <c>true</c> [is latex content information empty].</param>
    /// <returns>PKCS#7 hex string that should be embedded under the Adobe.PPKLite security handler with adbe.pkcs7.detached or adbe.pkcs7.sha1 subfilter</returns>
    public string Sign(byte[] hash, Stream pfxStream, string password, OcspSettings ocspSettings, TimestampSettings tsaSettings, bool isLatexContentInfoEmpty)
    {
        CertificateHolder cms = null;
        if (pfxStream != null)
        {
            cms = new CertificateHolder(pfxStream, password);
        }

        return Sign(hash, cms, ocspSettings, tsaSettings, isLatexContentInfoEmpty);
    }

    /// <summary>
    /// Signs the with certificate.
    /// </summary>
    /// <param name="hash">The hash.</param>
    /// <param name="signingCertificate">The signing certificate.</param>
    public string Sign(byte[] hash, X509Certificate2 signingCertificate)
    {
        return Sign(hash, signingCertificate, null, null);
    }

    /// <summary>
    /// Signs the with certificate.
    /// </summary>
    /// <param name="hash">The hash.</param>
    /// <param name="signingCertificate">The signing certificate.</param>
    /// <param name="ocspSettings">OCSP  settings.</param>
    public string Sign(byte[] hash, X509Certificate2 signingCertificate, OcspSettings ocspSettings)
    {
        return Sign(hash, signingCertificate, ocspSettings, null);
    }

    /// <summary>
    /// Signs the with certificate.
    /// </summary>
    /// <param name="hash">The hash.</param>
    /// <param name="signingCertificate">The signing certificate.</param>
    /// <param name="ocspSettings">OCSP  settings.</param>
    /// <param name="tsaSettings">Timestamp settings.</param>
    public string Sign(byte[] hash, X509Certificate2 signingCertificate, OcspSettings ocspSettings, TimestampSettings tsaSettings)
    {
        return Sign(hash, signingCertificate, ocspSettings, tsaSettings, false);
    }

    /// <summary>
    /// Signs the with certificate.
    /// </summary>
    /// <param name="hash">The hash.</param>
    /// <param name="signingCertificate">The signing certificate.</param>
    /// <param name="ocspSettings">OCSP  settings.</param>
    /// <param name="tsaSettings">Timestamp settings.</param>
    /// <param name="isLatexContentInfoEmpty">if set to <c>true</c> [is latex content information empty].</param>
    public string Sign(byte[] hash, X509Certificate2 signingCertificate, OcspSettings ocspSettings, TimestampSettings tsaSettings, bool isLatexContentInfoEmpty)
    {
        // With no PFX holder, a null signingCertificate leaves no signer source except the
        // callback or timestamp; the callback branch would then read cms.Chain from a null holder.
        return CreateHashValue(hash, null, ocspSettings, tsaSettings, isLatexContentInfoEmpty, signingCertificate).GetHexPadded(0);
    }
    #endregion

    public SignatureAlgorithmInfo GetSignatureAlgorithmInfo()
    {
        SignatureAlgorithmInfo info;
        var signerInformation = _cms.GetEntries()[0];
        var x509Certificate2 = _cms.FindCertificateBySerial(signerInformation);
        var signatureAlgorithm = signerInformation.SignatureAlgorithm.GetRawName();
        var digestAlgorithm = DigestAlgorithms.ParseDigestAlgorithm(signerInformation.DigestAlgorithm.GetRawName());

        ISignatureVerifier oid = SignatureVerifierFactory.CreateVerifier(x509Certificate2, signatureAlgorithm, digestAlgorithm.ToString().ToUpper());
        try
        {
            if (_cms.GetInfo().GetOperand() != null && GetContactInfo() == "ETSI.RFC3161")
            {
                var stampSignatureDerValue = new AsnElement(_cms.GetInfo().GetOperand()[0].EncodeContent());
                // The digest OID is read from the stamp's TSTInfo at messageImprint,
                // hashAlgorithm, algorithm.
                var stampSignatureValue = stampSignatureDerValue[2][0][0].DecodeObjectIdentifier();

                info = new TimestampAlgorithmInfo(
                    digestAlgorithm,
                    DigestAlgorithms.ParseDigestAlgorithm(stampSignatureValue));
            }
            else if (oid != null && oid.GetAlgorithm() == SignatureAlgorithmType.Ecdsa)
            {
                info = new EcdsaAlgorithmInfo(
                    CryptographicStandard.Pkcs7,
                    digestAlgorithm,
                    oid.GetKeySize(),
                    ((EcdsaVerifier)oid).GetCurveName());
            }
            else if (oid != null && oid.GetAlgorithm() == SignatureAlgorithmType.Rsa)
            {
                info = new RsaAlgorithmInfo(
                    CryptographicStandard.Pkcs7,
                    digestAlgorithm,
                    oid.GetKeySize());
            }
            else if (oid != null && oid.GetAlgorithm() == SignatureAlgorithmType.Dsa)
            {
                info = new DsaAlgorithmInfo(
                    CryptographicStandard.Pkcs7,
                    digestAlgorithm,
                    oid.GetKeySize());
            }
            else
            {
                info = new UnknownSignatureAlgorithmInfo(
                    CryptographicStandard.Pkcs7,
                    digestAlgorithm);
            }
        }
        finally
        {
            if (oid != null)
            {
                oid.Dispose();
            }
        }

        return info;
    }
}
