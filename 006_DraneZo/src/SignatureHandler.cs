/*
 * Parses, verifies and builds signed-data structures held as DER node trees, with nested types for
 * signer records and for converting signature encodings. SignedDataVerifier.ParseSignedData loads
 * encoded bytes into the node and fills the fields; VerifySignature then reads those fields, so
 * parsing must come first. VerifySignature picks a certificate, a digest and a DSA, ECDSA or RSA
 * verifier, and checks the signature over the data, the embedded content or the signed attributes.
 * BuildSignedData goes the other way: it picks a key and algorithms, hashes and signs the data,
 * and assembles SEQUENCE (48), SET (49) and context [0] (160) nodes into a ContentInfo.
 * SignatureEncoding converts ECDSA signatures between a DER pair of integers and fixed-width r‖s
 * bytes, and SignerInfo parses or builds one signer record.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

internal sealed partial class SignatureHandler
{
    #nullable disable
    internal sealed partial class SignedDataVerifier : DerNode, ISignatureHandler
    {
        /// <summary>
        /// Returned by SubFilterName when non-empty; otherwise alternateSubFilter chooses between
        /// two lookup strings.
        /// </summary>
        string subFilter;
        /// <summary>
        /// Raw bytes handed to ParseSignedData, kept next to the parsed tree.
        /// </summary>
        byte[] encodedData;
        bool alternateSubFilter;
        int version;
        AlgorithmIdentifier digestAlgorithms;
        AlgorithmParameters contentInfo;
        /// <summary>
        /// Filled only when the slot after the content info has asxn() 0, and null otherwise;
        /// FindSignerCertificate enumerates it.
        /// </summary>
        X509CertificateCollection certificates;
        /// <summary>
        /// Kept only if its asxn() is 1 once parsing ends; otherwise it is reset to null.
        /// </summary>
        DerNode crls;
        List<SignatureHandler.SignerInfo> signerInfos;
        DraneZo.Forms.SignHash signHash;

        /// <summary>
        /// Requires node.asxo() to be true, otherwise throws. Each child becomes one certificate,
        /// built first from its asxc() bytes; if that constructor throws, it is built from the
        /// child's asxg() bytes instead. An exception from the second attempt propagates to the
        /// caller.
        /// </summary>
        private X509CertificateCollection ReadCertificates(DerNode node)
        {
            if (!node.asxo())
                throw new Exception(ResourceLookup.etmo(487647347));
            X509CertificateCollection certificates = new X509CertificateCollection();
            for (int index = 0; index < node.asxj(); ++index)
            {
                try
                {
                    certificates.Add(new X509Certificate(node[index].asxc()));
                }
                catch (Exception)
                {
                    certificates.Add(new X509Certificate(node[index].asxg()));
                }
            }
            return certificates;
        }

        /// <summary>
        /// A null node yields null rather than an empty list, and VerifySignature treats that
        /// through its catch-all. A non-null node that fails asxo() throws. Each child is parsed by
        /// the SignerInfo node constructor in order.
        /// </summary>
        private List<SignatureHandler.SignerInfo> ReadSignerInfos(DerNode node)
        {
            if (node == null)
                return null;
            if (!node.asxo())
                throw new Exception(ResourceLookup.etmo(487647232));
            List<SignatureHandler.SignerInfo> signerInfoList = new List<SignatureHandler.SignerInfo>();
            for (int index = 0; index < node.asxj(); ++index)
                signerInfoList.Add(new SignatureHandler.SignerInfo(node[index]));
            return signerInfoList;
        }

        public string SubFilterName()
        {
            if (!string.IsNullOrEmpty(this.subFilter))
                return this.subFilter;
            return this.alternateSubFilter ? ResourceLookup.etmo(487647702) : ResourceLookup.etmo(488388484);
        }

        /// <summary>
        /// Loads the bytes into this node with asyf and then reads fields by key. The optional
        /// certificate and crl slots shift the later fields, so the node under key 487647581
        /// decides the layout. With asxn() 0 it holds certificates, followed by crls and signer
        /// infos. With 1 it holds crls, followed by signer infos. With any other value it holds the
        /// signer infos directly.
        /// </summary>
        private void ParseSignedData(byte[] data)
        {
            this.encodedData = data;
            this.asyf(data);
            // The version is only the first byte of the field's asxc() bytes.
            this.version = this[ResourceLookup.etmo(487647692)].asxc()[0];
            this.digestAlgorithms = new AlgorithmIdentifier(this[ResourceLookup.etmo(487647743)]);
            this.contentInfo = new AlgorithmParameters(this[ResourceLookup.etmo(487647722)]);
            // The content type must equal one of two lookup values, otherwise parsing stops with
            // an exception.
            if (this.contentInfo.gghp() != ResourceLookup.etmo(487792222) && this.contentInfo.gghp() != ResourceLookup.etmo(487788933))
                throw new Exception(ResourceLookup.etmo(487647637));
            switch (this[ResourceLookup.etmo(487647581)].asxn())
            {
                case 0:
                    this.certificates = this.ReadCertificates(this[ResourceLookup.etmo(487647581)]);
                    this.crls = this[ResourceLookup.etmo(487647560)];
                    this.signerInfos = this.ReadSignerInfos(this[ResourceLookup.etmo(487647611)]);
                    break;
                case 1:
                    this.certificates = null;
                    this.crls = this[ResourceLookup.etmo(487647581)];
                    this.signerInfos = this.ReadSignerInfos(this[ResourceLookup.etmo(487647560)]);
                    break;
                default:
                    this.certificates = null;
                    this.crls = null;
                    this.signerInfos = this.ReadSignerInfos(this[ResourceLookup.etmo(487647581)]);
                    break;
            }
            // Case 0 assumes the slot after the certificates holds crls. If that node's asxn() is
            // not 1, there are no crls. For example, with certificates present and no crls, case 0
            // reads the signer infos from the wrong key, and this block re-reads them from key
            // 487647560, the slot that follows the certificates.
            if (this.crls != null && this.crls.asxn() != 1)
            {
                this.crls = null;
                this.signerInfos = this.ReadSignerInfos(this[ResourceLookup.etmo(487647560)]);
            }
        }

        /// <summary>
        /// Every path inside the loop returns, so only the first signer info decides the result. An
        /// empty list returns false. Any exception, including a null signerInfos or certificates
        /// field, is turned into false. The verifier created for that signer is disposed in the
        /// finally block.
        /// </summary>
        public bool VerifySignature(byte[] data)
        {
            ISignatureVerifier verifier = null;
            try
            {
                foreach (SignatureHandler.SignerInfo signerInfo in this.signerInfos)
                {
                    // Matches the signer by serial number and falls back to the first certificate.
                    X509Certificate cert = this.FindSignerCertificate(signerInfo);
                    string hashName;
                    HashAlgorithm hashAlgorithm = this.GetDigestAlgorithm(signerInfo, out hashName);
                    // The signer's signature algorithm value (emdi) chooses the verifier. One
                    // lookup value selects DSA, four others select ECDSA through
                    // CreateEcdsaVerifier, and any other value is treated as RSA.
                    if (signerInfo.emdi().gghp() == ResourceLookup.etmo(487647590))
                    {
                        // The DSA public key is rebuilt from the certificate's key parameters and
                        // key bytes under a fixed OID lookup.
                        PublicKey publicKey = new PublicKey(new Oid(ResourceLookup.etmo(487647518)), new AsnEncodedData(cert.GetKeyAlgorithmParameters()), new AsnEncodedData(cert.GetPublicKey()));
                        DSASignatureDeformatter signatureDeformatter = new DSASignatureDeformatter(publicKey.Key);
                        signatureDeformatter.SetHashAlgorithm(hashName);
                        verifier = new SignatureHandler.SignatureDeformatterAdapter(signatureDeformatter);
                    }
                    else if (signerInfo.emdi().gghp() == ResourceLookup.etmo(487647542) || signerInfo.emdi().gghp() == ResourceLookup.etmo(487647532) || signerInfo.emdi().gghp() == ResourceLookup.etmo(487647946) || signerInfo.emdi().gghp() == ResourceLookup.etmo(487647968))
                    {
                        verifier = this.CreateEcdsaVerifier(cert);
                    }
                    else
                    {
                        // RsaPublicKeyReader pulls the modulus and exponent out of the
                        // certificate's public key bytes, and only those two values are imported.
                        RsaPublicKeyReader keyReader = new RsaPublicKeyReader(cert.GetPublicKey());
                        RSACryptoServiceProvider cryptoServiceProvider = new RSACryptoServiceProvider();
                        RSAParameters parameters = new RSAParameters();
                        byte[] modulus = keyReader.ffdq();
                        parameters.Modulus = modulus;
                        byte[] exponent = keyReader.ffdr();
                        parameters.Exponent = exponent;
                        cryptoServiceProvider.ImportParameters(parameters);
                        RSAPKCS1SignatureDeformatter signatureDeformatter = new RSAPKCS1SignatureDeformatter(cryptoServiceProvider);
                        signatureDeformatter.SetHashAlgorithm(hashName);
                        verifier = new SignatureHandler.SignatureDeformatterAdapter(signatureDeformatter);
                    }
                    // Set to true when the data digest does not match the expected value. Every
                    // return below combines it as !flag1, so a mismatch always fails verification.
                    bool flag1 = false;
                    byte[] hash;
                    // There are three cases: the content info embeds content (gghr non-null); the
                    // first signer carries signed attributes; or neither, in which case the
                    // signature is checked against the plain hash of data.
                    if (this.contentInfo.gghr() != null)
                    {
                        hash = hashAlgorithm.ComputeHash(this.contentInfo.gghr()[0].asxc());
                        // For one sub-filter name, the embedded content is compared with the
                        // digest of data. The first signer's attributes are then searched for the
                        // attribute whose resolved name matches and whose value equals the hash of
                        // the embedded content. A match checks the signature over the hash of the
                        // re-tagged attributes. If nothing matches, control falls through to the
                        // final check using the content hash.
                        if (this.SubFilterName() == ResourceLookup.etmo(487797830))
                        {
                            flag1 = !embx(this.contentInfo.gghr()[0].asxc(), hashAlgorithm.ComputeHash(data));
                            if (this.signerInfos != null && this.signerInfos[0] != null && this.signerInfos[0].emdh() != null)
                            {
                                DerNode attributes = this.signerInfos[0].emdh();
                                for (int index = 0; index < attributes.asxj(); ++index)
                                {
                                    if (OidNameResolver.bbfp(attributes[index][0].asxp()) == ResourceLookup.etmo(487789365) && embx(attributes[index][1][0].asxc(), hash))
                                    {
                                        byte[] attributeBytes = attributes.asxg();
                                        // The attributes sit under an implicit context tag inside
                                        // the signer record, but the signature covers them encoded
                                        // with the SET tag 49. The first byte is rewritten so the
                                        // hash matches.
                                        attributeBytes[0] = (byte) 49;
                                        return !flag1 && verifier.__n4bcd31cc799026321b8d320e(hashAlgorithm.ComputeHash(attributeBytes), signerInfo.emdj());
                                    }
                                }
                            }
                        }
                        else
                            flag1 = !embx(this.contentInfo.gghr()[0].asxc(), hashAlgorithm.ComputeHash(data));
                    }
                    else if (this.signerInfos != null && this.signerInfos[0] != null && this.signerInfos[0].emdh() != null)
                    {
                        // The hash to verify is taken over the attributes after the first byte is
                        // rewritten to SET (49).
                        DerNode attributes = this.signerInfos[0].emdh();
                        byte[] encoded = attributes.asxg();
                        encoded[0] = (byte) 49;
                        hash = hashAlgorithm.ComputeHash(encoded);
                        for (int index = 0; index < attributes.asxj(); ++index)
                        {
                            // For the message-digest-named attribute, its value must equal the
                            // hash of data. On a match the result is returned at once. On a
                            // mismatch the loop keeps going with flag1 set, and the final return
                            // then fails.
                            if (OidNameResolver.bbfp(attributes[index][0].asxp()) == ResourceLookup.etmo(487789365))
                            {
                                byte[] h1 = hashAlgorithm.ComputeHash(data);
                                flag1 = !embx(attributes[index][1][0].asxc(), h1);
                                if (!flag1)
                                    return verifier.__n4bcd31cc799026321b8d320e(hash, signerInfo.emdj());
                            }
                            else if (OidNameResolver.bbfp(attributes[index][0].asxp()) == ResourceLookup.etmo(487789738))
                            {
                                // For this attribute kind, each entry of the revocation block's
                                // ftht() node is read through RevocationResponseReader.bgxo().
                                RevocationDataBlock revocationData = new RevocationDataBlock(attributes[index][1]);
                                if (revocationData.ftht() != null)
                                {
                                    for (int index1 = 0; index1 < revocationData.ftht().asxj(); ++index1)
                                    {
                                        RevocationResponseReader reader = new RevocationResponseReader(revocationData.ftht()[index1]);
                                        reader.bgxo();
                                    }
                                }
                            }
                        }
                    }
                    else
                        hash = hashAlgorithm.ComputeHash(data);
                    // Used by the no-attribute path, by the embedded path without a matching
                    // attribute, and by the attribute path when no digest attribute was found.
                    return !flag1 && verifier.__n4bcd31cc799026321b8d320e(hash, signerInfo.emdj());
                }
                // Reached only when signerInfos is an empty list.
                return false;
            }
            catch
            {
                // For example, an unknown curve, a non-uncompressed ECDSA key, a null certificate
                // list or an empty one all end here as false.
                return false;
            }
            finally
            {
                verifier?.Dispose();
            }
        }

        /// <summary>
        /// Accepts only certificates whose key algorithm equals one lookup value. It reads the
        /// curve OID from the key parameters with asxp() and maps it through GetNamedCurve. It
        /// splits the public key bytes into X and Y, validates the parameters, and wraps an ECDsa
        /// instance in EcdsaVerifierAdapter.
        /// </summary>
        private ISignatureVerifier CreateEcdsaVerifier(X509Certificate certificate)
        {
            string keyAlgorithm = certificate.GetKeyAlgorithm();
            if (keyAlgorithm != ResourceLookup.etmo(487790143))
                throw new ArgumentException(string.Format(ResourceLookup.etmo(487647902), keyAlgorithm));
            string str = new DerNode(certificate.GetKeyAlgorithmParameters()).asxp();
            ECCurve namedCurve = this.GetNamedCurve(str);
            byte[] rawData = certificate.GetPublicKey();
            byte[] outX;
            byte[] outY;
            this.SplitPublicKeyPoint(rawData, out outX, out outY);
            ECParameters parameters = new ECParameters()
            {
                Curve = namedCurve,
                Q = new ECPoint
                {
                    X = outX,
                    Y = outY
                }
            };
            try
            {
                parameters.Validate();
            }
            catch (Exception ex)
            {
                // A validation failure becomes an ArgumentException with a fixed message; the
                // original exception is not attached.
                throw new ArgumentException(ResourceLookup.etmo(487647824));
            }
            return new SignatureHandler.EcdsaVerifierAdapter(ECDsa.Create(parameters));
        }

        /// <summary>
        /// Takes the digest name (gghq) and OID (gghp) from the signer's emdg(). It returns the
        /// hash object and, through hashName, the name given to SetHashAlgorithm. An empty name
        /// skips every check and returns Sha1Provider.fliy().
        /// </summary>
        private HashAlgorithm GetDigestAlgorithm(SignatureHandler.SignerInfo signerInfo, out string hashName)
        {
            string digestName = signerInfo.emdg().gghq();
            string digestOid = signerInfo.emdg().gghp();
            HashAlgorithm hashAlgorithm = null;
            if (string.IsNullOrEmpty(digestName))
            {
                hashName = ResourceLookup.etmo(488374940);
                return Sha1Provider.fliy();
            }
            // This group includes 487647590, the same lookup value VerifySignature treats as a DSA
            // signature algorithm. The name is replaced so hashName matches the provider.
            if (digestOid == ResourceLookup.etmo(487788754) || digestOid == ResourceLookup.etmo(487647590) || digestOid == ResourceLookup.etmo(487792144))
            {
                digestName = ResourceLookup.etmo(488374940);
                hashAlgorithm = Sha1Provider.fliy();
            }
            else if (digestOid == ResourceLookup.etmo(487788742))
                hashAlgorithm = Sha256Provider.fzse();
            else if (digestOid == ResourceLookup.etmo(487788769))
                hashAlgorithm = Sha384Provider.behk();
            else if (digestOid == ResourceLookup.etmo(487788700))
                hashAlgorithm = Sha512Provider.baim();
            else if (digestOid == ResourceLookup.etmo(487792485))
                hashAlgorithm = Sha3Provider.bmgn();
            if (hashAlgorithm == null && (digestOid == ResourceLookup.etmo(487647870) || digestOid == ResourceLookup.etmo(487647769) || digestOid == ResourceLookup.etmo(487647796)))
                emcc(ResourceLookup.etmo(487648214), ResourceLookup.etmo(487648194));
            // These two OIDs are rejected after the mapping, so they throw PdfException whatever
            // was chosen above.
            if (digestOid == ResourceLookup.etmo(487648207) || digestOid == ResourceLookup.etmo(487648233))
                throw new DraneZo.PdfException(string.Format(ResourceLookup.etmo(487648139), digestName));
            // Any other unrecognised OID falls back to Sha1Provider and its name instead of
            // throwing.
            if (hashAlgorithm == null)
            {
                hashAlgorithm = Sha1Provider.fliy();
                hashName = ResourceLookup.etmo(488374940);
                return hashAlgorithm;
            }
            // For recognised non-SHA-1 OIDs, the name is the signer's own digest name upper-cased.
            hashName = digestName.ToUpper();
            return hashAlgorithm;
        }

        /// <summary>
        /// Expects an uncompressed point: a leading 4 followed by X and Y of equal length, so the
        /// total length must be odd. For example, a 65-byte key gives length 65/2 = 32, with X
        /// taken from bytes 1 to 32 and Y from bytes 33 to 64.
        /// </summary>
        private void SplitPublicKeyPoint(byte[] point, out byte[] x, out byte[] y)
        {
            if (point[0] != 4)
                throw new ArgumentException(ResourceLookup.etmo(487648485));
            if ((point.Length & 1) != 1)
                throw new ArgumentException(ResourceLookup.etmo(487648439));
            int length = point.Length / 2;
            x = new byte[length];
            y = new byte[length];
            Array.Copy(point, 1, x, 0, length);
            Array.Copy(point, 1 + length, y, 0, length);
        }

        /// <summary>
        /// Maps a curve OID lookup to a built-in .NET named curve. An unknown OID throws, and
        /// VerifySignature then reports false.
        /// </summary>
        private ECCurve GetNamedCurve(string oid)
        {
            if (oid == ResourceLookup.etmo(487648342))
                return ECCurve.NamedCurves.nistP256;
            if (oid == ResourceLookup.etmo(487648332))
                return ECCurve.NamedCurves.nistP384;
            if (oid == ResourceLookup.etmo(487648353))
                return ECCurve.NamedCurves.nistP521;
            if (oid == ResourceLookup.etmo(487648278))
                return ECCurve.NamedCurves.brainpoolP256r1;
            if (oid == ResourceLookup.etmo(487648307))
                return ECCurve.NamedCurves.brainpoolP384r1;
            if (oid == ResourceLookup.etmo(487648303))
                return ECCurve.NamedCurves.brainpoolP512r1;
            throw new ArgumentException(string.Format(ResourceLookup.etmo(487648715), oid));
        }

        /// <summary>
        /// Reads the second child of the signer identifier as an int with asxq(). GetSerialNumber
        /// returns little-endian bytes, which are padded to at least four and read as Int32 from
        /// offset 0, so only the low four bytes take part. For example, serial 0x0102 gives
        /// {02,01}, padded to {02,01,00,00}, which reads as 258. With no match, the first
        /// certificate is returned, and an empty collection throws.
        /// </summary>
        private X509Certificate FindSignerCertificate(SignatureHandler.SignerInfo signerInfo)
        {
            int intValue = signerInfo.emdf()[1].asxq();
            foreach (X509Certificate certificate in this.certificates)
            {
                byte[] serialNumber = certificate.GetSerialNumber();
                if (serialNumber.Length < 4)
                    Array.Resize<byte>(ref serialNumber, 4);
                if (BitConverter.ToInt32(serialNumber, 0) == intValue)
                    return certificate;
            }
            return this.certificates[0];
        }

        /// <summary>
        /// Walks the children of the certificate's first element. Integer nodes are taken as the
        /// serial number. Among nodes whose asxk() is 48, the first is skipped and the second is
        /// taken as the issuer, which ends the loop. The result is a SEQUENCE of issuer then
        /// serial. If fewer than two such nodes exist, the issuer stays null.
        /// </summary>
        private DerNode BuildIssuerAndSerialNumber(X509Certificate certificate)
        {
            DerNode issuer = null;
            DerNode serialNumber = null;
            DerNode certificateNode = new DerNode(certificate.GetRawCertData());
            bool flag1 = false;
            bool flag2 = false;
            for (int index = 0; index < certificateNode[0].asxj() && !flag2; ++index)
            {
                DerNode field = certificateNode[0][index];
                if (field.asxm() == Asn1Tag.Integer)
                    serialNumber = field;
                else if (field.asxk() == 48)
                {
                    if (flag1)
                    {
                        issuer = field;
                        flag2 = true;
                    }
                    else
                        flag1 = true;
                }
            }
            DerNode result = new DerNode((byte) 48);
            result.asyj(issuer);
            result.asyj(serialNumber);
            return result;
        }

        /// <summary>
        /// Returns either the timestamp response's content info, when timestampSettings is given,
        /// or a new signed-data tree wrapped under [0]. The key comes from the certificate's
        /// private key, or is null when it has none, or else from the store's first easy() key. h
        /// (the hash name) and str (the digest OID) start at the lookup values GetDigestAlgorithm
        /// uses for SHA-1. Each key branch below may replace them.
        /// </summary>
        private ContentInfo BuildSignedData(
          byte[] data,
          CertificateStore store,
          DraneZo.OcspSettings ocspSettings,
          DraneZo.TimestampSettings timestampSettings,
          bool useSha256,
          X509Certificate2 certificate)
        {
            AlgorithmParameters signatureAlgorithm = null;
            AsymmetricAlgorithm key = null;
            SignatureHandler.SignatureFormatterBase formatter = null;
            try
            {
                if (certificate != null)
                {
                    if (certificate.HasPrivateKey)
                    {
                        // CertificateStore.eatc decides whether the ECDSA private key or the
                        // general PrivateKey is used.
                        AsymmetricAlgorithm algorithm = CertificateStore.eatc(certificate) ? certificate.GetECDsaPrivateKey() : certificate.PrivateKey;
                        key = algorithm;
                    }
                }
                else
                {
                    AsymmetricAlgorithm asymmetricAlgorithm = store.easy()[0];
                    key = asymmetricAlgorithm;
                }
                string h = ResourceLookup.etmo(488374940);
                string str = ResourceLookup.etmo(487788754);
                // For DSA, the signature algorithm is always the lookup value that VerifySignature
                // treats as DSA. useSha256 changes only the digest OID and the signing hash chosen
                // later.
                if (key is DSA dsa)
                {
                    signatureAlgorithm = new AlgorithmParameters(ResourceLookup.etmo(487647590), new DerNode(Asn1Tag.Null));
                    DSASignatureFormatter signatureFormatter = new DSASignatureFormatter(dsa);
                    signatureFormatter.SetHashAlgorithm(h);
                    formatter = new SignatureHandler.SignatureFormatterAdapter(signatureFormatter);
                    if (useSha256)
                    {
                        h = ResourceLookup.etmo(488374921);
                        str = ResourceLookup.etmo(487788742);
                    }
                }
                else if (key is ECDsa ecdsa)
                {
                    if (!embo())
                        throw new DraneZo.PdfException(ResourceLookup.etmo(487648670));
                    ECParameters ecParameters = ecdsa.ExportParameters(false);
                    Tuple<string, string> tuple = this.GetDigestForCurve(ecParameters.Curve.Oid.Value);
                    str = tuple.Item1;
                    h = tuple.Item2;
                    string digestEncryptionAlaogrithmByKey = this.GetEcdsaSignatureAlgorithm(str);
                    signatureAlgorithm = new AlgorithmParameters(digestEncryptionAlaogrithmByKey, new DerNode(Asn1Tag.Null));
                    formatter = new SignatureHandler.EcdsaSignerAdapter(ecdsa);
                }
                else
                {
                    // A 2048-bit RSACryptoServiceProvider key of provider type 1 with the matching
                    // exchange algorithm keeps the default signature OID and default digest even
                    // when useSha256 is set. Other RSA keys follow useSha256.
                    if (key != null && key.KeyExchangeAlgorithm == ResourceLookup.etmo(487648680) && key.KeySize == 2048 && (key as RSACryptoServiceProvider).CspKeyContainerInfo.ProviderType == 1)
                        signatureAlgorithm = new AlgorithmParameters(ResourceLookup.etmo(487792144), new DerNode(Asn1Tag.Null));
                    else
                    {
                        signatureAlgorithm = new AlgorithmParameters(useSha256 ? ResourceLookup.etmo(487648578) : ResourceLookup.etmo(487792144), new DerNode(Asn1Tag.Null));
                        if (useSha256)
                        {
                            h = ResourceLookup.etmo(488374921);
                            str = ResourceLookup.etmo(487788742);
                        }
                    }
                    // A null key leaves formatter null, so signing then depends on the delegate
                    // checked below.
                    if (key != null)
                    {
                        RSAPKCS1SignatureFormatter signatureFormatter = new RSAPKCS1SignatureFormatter(key);
                        signatureFormatter.SetHashAlgorithm(h);
                        formatter = new SignatureHandler.SignatureFormatterAdapter(signatureFormatter);
                    }
                }
                // The signed-data SEQUENCE starts with version INTEGER 1 and a digest algorithm
                // set holding a single entry.
                DerNode signedData = new DerNode((byte) 48);
                signedData.asyj(new DerNode(Asn1Tag.Integer, new byte[1]{ (byte) 1 }));
                AlgorithmIdentifier digestAlgorithmSet = new AlgorithmIdentifier();
                AlgorithmParameters digestAlgorithm = new AlgorithmParameters(str, new DerNode(Asn1Tag.Null));
                digestAlgorithmSet.asyj(digestAlgorithm);
                signedData.asyj(digestAlgorithmSet);
                DerNode signerInfoSet = new DerNode((byte) 49);
                // With timestampSettings, the data is hashed using the settings' digest and sent
                // through requester.fvsd. The method returns that response's cqsh() and assembles
                // nothing else. A null cqsh() becomes a TimestampException, and only that type is
                // wrapped into SigningException. The NotSupportedException for other digest
                // settings propagates unchanged.
                if (timestampSettings != null)
                {
                    try
                    {
                        TimestampRequester requester = new TimestampRequester(timestampSettings);
                        HashAlgorithm hashAlgorithm;
                        switch (timestampSettings.DigestHashAlgorithm)
                        {
                            case DraneZo.DigestHashAlgorithm.Sha1:
                                hashAlgorithm = Sha1Provider.fliy();
                                break;
                            case DraneZo.DigestHashAlgorithm.Sha256:
                                hashAlgorithm = Sha256Provider.fzse();
                                break;
                            case DraneZo.DigestHashAlgorithm.Sha512:
                                hashAlgorithm = Sha512Provider.baim();
                                break;
                            default:
                                throw new NotSupportedException(string.Format(ResourceLookup.etmo(487648139), timestampSettings.DigestHashAlgorithm.ToString()));
                        }
                        byte[] hash1 = hashAlgorithm.ComputeHash(data);
                        jub response = requester.fvsd(hash1);
                        if (response.cqsh() == null)
                            throw new TimestampException(ResourceLookup.etmo(487648638));
                        return response.cqsh();
                    }
                    catch (TimestampException ex)
                    {
                        throw new SigningException(ResourceLookup.etmo(487648986), ex);
                    }
                }
                // Maps the hash name back to a provider. Any name that is not one of the three
                // listed lookups signs with SHA-1.
                HashAlgorithm signingHashAlgorithm;
                if (h == ResourceLookup.etmo(488374921))
                    signingHashAlgorithm = Sha256Provider.fzse();
                else if (h == ResourceLookup.etmo(488374964))
                    signingHashAlgorithm = Sha384Provider.behk();
                else if (h == ResourceLookup.etmo(488374951))
                    signingHashAlgorithm = Sha512Provider.baim();
                else
                    signingHashAlgorithm = Sha1Provider.fliy();
                byte[] hash2 = signingHashAlgorithm.ComputeHash(data);
                AlgorithmParameters contentType;
                byte[] numArray;
                // With embo(), the content info carries no content and the data digest itself is
                // signed. Otherwise the digest is wrapped as an OCTET STRING under tag 160 inside
                // the content info, and the signature covers the hash of that content's asxc()
                // bytes. A non-null delegate from the generated accessor replaces the formatter.
                // In the embedded case it receives those bytes unhashed.
                if (embo())
                {
                    contentType = new AlgorithmParameters(ResourceLookup.etmo(487792222), (DerNode) null);
                    if (__n68f775c18e2231bfcbafff95() != null)
                        numArray = __n68f775c18e2231bfcbafff95()(hash2);
                    else
                        numArray = formatter.__ndea4346cce9204b2785224f7(hash2);
                }
                else
                {
                    DerNode content = new DerNode((byte) 160, new DerNode(Asn1Tag.OctetString, hash2));
                    contentType = new AlgorithmParameters(ResourceLookup.etmo(487792222), content);
                    if (__n68f775c18e2231bfcbafff95() != null)
                        numArray = __n68f775c18e2231bfcbafff95()(contentType.gghr()[0].asxc());
                    else
                        numArray = formatter.__ndea4346cce9204b2785224f7(signingHashAlgorithm.ComputeHash(contentType.gghr()[0].asxc()));
                }
                signedData.asyj(contentType);
                // Signer identity comes from the given certificate or the store's first
                // certificate. Signed attributes are created only when ocspSettings is non-null.
                SignatureHandler.SignerInfo signerInfo = new SignatureHandler.SignerInfo(this.BuildIssuerAndSerialNumber(certificate ?? store.easz()[0]), digestAlgorithm, signatureAlgorithm, numArray, ocspSettings != null);
                // The certificate set holds every store certificate, or, for a given certificate,
                // every entry of a CertificateStore built from its raw data with a null password.
                DerNode certificateSet = new DerNode((byte) 49);
                if (certificate == null)
                {
                    for (int index = 0; index < store.easz().Count; ++index)
                        certificateSet.asyj(new DerNode(store.easz()[index].GetRawCertData()));
                }
                else
                {
                    CertificateStore chain = new CertificateStore(certificate.GetRawCertData(), (string) null);
                    for (int index = 0; index < chain.easz().Count; ++index)
                        certificateSet.asyj(new DerNode(chain.easz()[index].GetRawCertData()));
                }
                // The SET's asxc() bytes are re-wrapped under context tag 160 to form the
                // certificates field.
                DerNode certificatesNode = new DerNode((byte) 160, certificateSet.asxc());
                signedData.asyj(certificatesNode);
                // OCSP data is added only when signing from a store with settings present and at
                // least one response. It is appended as an attribute into the signer's
                // signed-attributes node, which exists because ocspSettings being non-null made
                // the constructor create it.
                if (ocspSettings != null && certificate == null)
                {
                    DerNode responses = this.BuildOcspResponses(store, ocspSettings);
                    if (responses.asxj() > 0L)
                    {
                        RevocationDataBlock revocationData = new RevocationDataBlock((DerNode) null, responses, (DerNode) null);
                        if (signerInfo.emdh() != null)
                            signerInfo.emdh().asyj(new AlgorithmParameters(ResourceLookup.etmo(487792467), revocationData.fthv()));
                    }
                }
                signerInfoSet.asyj(signerInfo);
                signedData.asyj(signerInfoSet);
                // The finished SEQUENCE is placed under a [0] wrapper and labelled with the
                // signed-data content-type lookup.
                DerNode wrapper = new DerNode((byte) 160);
                wrapper.asyj(signedData);
                return new ContentInfo(ResourceLookup.etmo(487792170), wrapper);
            }
            finally
            {
                // Runs on every exit, including the early timestamp return and thrown exceptions.
                formatter?.Dispose();
            }
        }

        /// <summary>
        /// Maps a digest OID to an ECDSA signature algorithm OID. Unknown digests get the same
        /// value as the first case, and all three results are values IsEcdsaAlgorithm accepts.
        /// </summary>
        private string GetEcdsaSignatureAlgorithm(string digestOid)
        {
            string digestEncryptionAlaogrithmByKey = ResourceLookup.etmo(487647532);
            if (digestOid == ResourceLookup.etmo(487788742))
                digestEncryptionAlaogrithmByKey = ResourceLookup.etmo(487647532);
            else if (digestOid == ResourceLookup.etmo(487788769))
                digestEncryptionAlaogrithmByKey = ResourceLookup.etmo(487647946);
            else if (digestOid == ResourceLookup.etmo(487788700))
                digestEncryptionAlaogrithmByKey = ResourceLookup.etmo(487647968);
            return digestEncryptionAlaogrithmByKey;
        }

        /// <summary>
        /// Pairs each curve with a digest OID and a hash name. The curves GetNamedCurve maps to
        /// nistP256 or brainpoolP256r1 get the pair GetDigestAlgorithm maps to Sha256Provider; the
        /// 384 and 512/521 curves get the Sha384Provider and Sha512Provider pairs. Unknown curves
        /// fall back to the first pair.
        /// </summary>
        private Tuple<string, string> GetDigestForCurve(string curveOid)
        {
            Tuple<string, string> tuple;
            if (curveOid == ResourceLookup.etmo(487648342) || curveOid == ResourceLookup.etmo(487648278))
                tuple = new Tuple<string, string>(ResourceLookup.etmo(487788742), ResourceLookup.etmo(488374921));
            else if (curveOid == ResourceLookup.etmo(487648332) || curveOid == ResourceLookup.etmo(487648307))
                tuple = new Tuple<string, string>(ResourceLookup.etmo(487788769), ResourceLookup.etmo(488374964));
            else if (curveOid == ResourceLookup.etmo(487648353) || curveOid == ResourceLookup.etmo(487648303))
                tuple = new Tuple<string, string>(ResourceLookup.etmo(487788700), ResourceLookup.etmo(488374951));
            else
                tuple = new Tuple<string, string>(ResourceLookup.etmo(487788742), ResourceLookup.etmo(488374921));
            return tuple;
        }

        /// <summary>
        /// Opens a CertificateStore from the stream and password. When ocspSettings is given, the
        /// first list holds one entry, the encoded OCSP response sequence. The last list always
        /// holds the raw data of every easz() certificate, so the result has one or two lists.
        /// </summary>
        public IList<List<byte[]>> GetCertificateChains(
          Stream stream,
          string password,
          DraneZo.OcspSettings ocspSettings)
        {
            IList<List<byte[]>> lists = new List<List<byte[]>>();
            CertificateStore store = new CertificateStore(stream, password);
            if (ocspSettings != null)
            {
                DerNode responses = this.BuildOcspResponses(store, ocspSettings);
                List<byte[]> numArrayList = new List<byte[]>();
                numArrayList.Add(responses.asxc());
                lists.Add(numArrayList);
            }
            List<byte[]> numArrayList1 = new List<byte[]>();
            foreach (X509Certificate x509Certificate in store.easz())
                numArrayList1.Add(x509Certificate.GetRawCertData());
            lists.Add(numArrayList1);
            return lists;
        }

        /// <summary>
        /// Builds the requests from settings against the store and appends each entry's fxfu() node
        /// to one SEQUENCE. Only OcspException is wrapped into SigningException; other exceptions
        /// propagate.
        /// </summary>
        private DerNode BuildOcspResponses(CertificateStore store, DraneZo.OcspSettings settings)
        {
            try
            {
                DerNode responses = new DerNode(Asn1Tag.Sequence);
                foreach (OcspCertIdEntry entry in new OcspRequestBuilder(settings).exqk(store).dhid())
                {
                    responses.asyj(entry.fxfu());
                }
                return responses;
            }
            catch (OcspException ex)
            {
                throw new SigningException(ResourceLookup.etmo(487648927), ex);
            }
        }
    }

    private static partial class SignatureEncoding
    {
        /// <summary>
        /// Decode/Encode signature
        /// </summary>
        internal static byte[] ToRawSignature(byte[] encoded, int keySize)
        {
            // The DER sequence must hold exactly two integers, r then s. Each is right-aligned
            // into a half of emcq(keySize) bytes. For example, with a half of 32, an r of 33 bytes
            // with a sign byte is trimmed to 32 at offset 0. An s of 31 bytes goes to offset 1,
            // starting at index 33, and leaves index 32 zero.
            DerNode sequence = new DerNode(encoded);
            if (sequence.asxj() != 2L)
                throw new DraneZo.PdfException(ResourceLookup.etmo(487647371));
            byte[] r = sequence[0].asxc();
            byte[] s = sequence[1].asxc();
            int num1 = emcq(keySize);
            int num2 = 2 * num1;
            byte[] h = new byte[num2];
            byte[] sourceArray1 = SignatureEncoding.TrimLeadingZero(r, num1, out int offset);
            Array.Copy(sourceArray1, 0, h, offset, sourceArray1.Length);
            byte[] sourceArray2 = SignatureEncoding.TrimLeadingZero(s, num1, out offset);
            Array.Copy(sourceArray2, 0, h, num1 + offset, sourceArray2.Length);
            return h;
        }

        /// <summary>
        /// A value longer than size is accepted only when it has exactly one extra leading zero
        /// followed by a byte of 128 or more, that is, DER sign padding. That byte is dropped.
        /// offset is the left padding needed to right-align the value in size bytes.
        /// </summary>
        private static byte[] TrimLeadingZero(byte[] value, int size, out int offset)
        {
            if (value.Length > size)
            {
                if (value.Length != size + 1 || value[0] != 0 || value[1] < 128)
                    throw new ArgumentException(ResourceLookup.etmo(487647401));
                value = ByteArrayUtil.bvwb(value, 1);
            }
            offset = size - value.Length;
            return value;
        }

        /// <summary>
        /// Decode/Encode signature
        /// </summary>
        internal static DerNode EncodeRawSignature(byte[] raw)
        {
            // Splits raw into two halves of raw.Length/2 bytes for r and s. With an odd length,
            // the last byte is not included. Each half is turned into a node by emcs.
            DerNode sequence = new DerNode((byte) 48);
            int num = raw.Length / 2;
            DerNode r = emcs(ByteArrayUtil.bvwb(raw, 0, num));
            sequence.asyj(r);
            DerNode s = emcs(ByteArrayUtil.bvwb(raw, num, num));
            sequence.asyj(s);
            return sequence;
        }
    }

    #nullable disable
    internal sealed partial class SignerInfo : DerNode
    {
        /// <summary>
        /// version, signer identifier, digest and signature algorithms, signature bytes and the two
        /// attribute nodes, filled by either constructor.
        /// </summary>
        int version;
        DerNode signerIdentifier;
        AlgorithmParameters digestAlgorithm;
        DerNode signedAttributes;
        AlgorithmParameters signatureAlgorithm;
        byte[] signatureValue;
        DerNode unsignedAttributes;

        /// <summary>
        /// The node under key 487648847 decides the layout. If its asxn() is not 0, there are no
        /// signed attributes, and that slot is the signature algorithm. If it is 0, that slot holds
        /// the signed attributes, and each later field sits one key further on. Because of this,
        /// the same keys read different fields in the two branches.
        /// </summary>
        public SignerInfo(DerNode node)
          : base(node)
        {
            this.version = this[ResourceLookup.etmo(487790356)].asxc()[0];
            this.signerIdentifier = this[ResourceLookup.etmo(487790383)];
            this.digestAlgorithm = new AlgorithmParameters(this[ResourceLookup.etmo(487648832)]);
            DerNode field = this[ResourceLookup.etmo(487648847)];
            if (field.asxn() != 0)
            {
                this.signatureAlgorithm = new AlgorithmParameters(field);
                if (this.signatureAlgorithm.gghp() == ResourceLookup.etmo(487647590))
                {
                    // A DSA signature is stored as DER. r and s lose their leading zeros and are
                    // right-aligned into two halves of the larger length. For example, r of 20
                    // bytes and s of 19 give a 40-byte array, with s starting at index 21.
                    DerNode dsaSignature = new DerNode(this[ResourceLookup.etmo(487648886)].asxc());
                    byte[] r = ByteArrays.TrimLeadingZeros(dsaSignature[0].asxc());
                    byte[] s = ByteArrays.TrimLeadingZeros(dsaSignature[1].asxc());
                    int size = Math.Max(r.Length, s.Length);
                    byte[] destinationArray = new byte[2 * size];
                    Array.Copy(r, 0, destinationArray, size - r.Length, r.Length);
                    Array.Copy(s, 0, destinationArray, 2 * size - s.Length, s.Length);
                    this.signatureValue = destinationArray;
                }
                else
                    this.signatureValue = this[ResourceLookup.etmo(487648886)].asxc();
                this.unsignedAttributes = this[ResourceLookup.etmo(487648893)];
            }
            else
            {
                this.signedAttributes = field;
                this.signatureAlgorithm = new AlgorithmParameters(this[ResourceLookup.etmo(487648886)]);
                this.signatureValue = this[ResourceLookup.etmo(487648893)].asxc();
                this.unsignedAttributes = this[ResourceLookup.etmo(487648868)];
            }
        }

        /// <summary>
        /// Builds the record in the order SEQUENCE tag, version 1, signer id, digest, optional
        /// empty context-0 signed attributes, algorithm, then signature. The attribute node is kept
        /// in signedAttributes so later attributes can be appended to the same instance. DSA and
        /// ECDSA signatures are DER-encoded and passed through emdm; others are stored raw in an
        /// OCTET STRING.
        /// </summary>
        public SignerInfo(DerNode signerId, AlgorithmParameters digest, AlgorithmParameters algorithm, byte[] signature, bool addSignedAttributes)
        {
            this.asxl((byte) 48);
            this.asyj(new DerNode(Asn1Tag.Integer, new byte[1]
            {
        (byte) 1
            }));
            this.asyj(signerId);
            this.asyj(digest);
            if (addSignedAttributes)
            {
                this.signedAttributes = new DerNode(Asn1Tag.ContextSpecific0);
                this.asyj(this.signedAttributes);
            }
            this.asyj(algorithm);
            if (algorithm.gghp() == ResourceLookup.etmo(487647590))
            {
                DerNode encoded = this.EncodeDsaSignature(signature);
                this.asyj(emdm(encoded));
            }
            else if (this.IsEcdsaAlgorithm(algorithm.gghp()))
            {
                DerNode encoded = SignatureHandler.SignatureEncoding.EncodeRawSignature(signature);
                this.asyj(emdm(encoded));
            }
            else if (algorithm.gghp() == ResourceLookup.etmo(487648578))
                this.asyj(new DerNode(Asn1Tag.OctetString, signature));
            else
                this.asyj(new DerNode(Asn1Tag.OctetString, signature));
        }

        /// <summary>
        /// Accepts three of the four signature algorithm values VerifySignature routes to ECDSA;
        /// 487647542 is not among them.
        /// </summary>
        private bool IsEcdsaAlgorithm(string oid)
        {
            if (oid == ResourceLookup.etmo(487647532) || oid == ResourceLookup.etmo(487647946))
                return true;
            return oid == ResourceLookup.etmo(487647968);
        }

        /// <summary>
        /// DSA signature is stored in DER format
        /// </summary>
        private DerNode EncodeDsaSignature(byte[] signature)
        {
            // Splits r‖s into halves of signature.Length/2. Each half passes through emdo and
            // becomes an INTEGER node, in order r then s.
            DerNode sequence = new DerNode((byte) 48);
            int length = signature.Length / 2;
            byte[] r = emdo(signature, 0, length);
            sequence.asyj(new DerNode(Asn1Tag.Integer, r));
            byte[] s = emdo(signature, length, length);
            sequence.asyj(new DerNode(Asn1Tag.Integer, s));
            return sequence;
        }
    }
}
