/*
 * Builds the parts of an XML digital signature for a package, and also defines small helpers for
 * data-model time groupings, document property schemas and XML import. XMLSignatureWriter picks
 * the hash algorithms for each signature in SetCurrentAlgorithm, then builds the KeyInfo, Object
 * and SignedInfo trees. GetSignedInfo canonicalizes and hashes the objects that are already built,
 * and GetSignatureValue signs the canonical SignedInfo, so the objects must exist before
 * SignedInfo, and SignedInfo before its value. All canonicalization goes through shared XMLHelper
 * state under a lock on XMLHelper.NameSpace. ImportXml either runs the workbook's XML map import
 * or turns the XML into a JSON tree, folding repeated names into arrays, and hands that tree to
 * the JSON importer. DocPropsHelper reads the property-set streams of a compound file and then
 * removes them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Aspose.Cells.DigitalSignatures
{
    /// <summary>
    /// Builds the XML elements of the digital signatures.
    /// </summary>
    internal class XMLSignatureWriter
    {
        #region fields

        /// <summary>
        /// The signatures this writer was built for; the constructor rejects a null collection, so
        /// this is never null after construction.
        /// </summary>
        protected DigitalSignatureCollection mSignatureCollection;
        /// <summary>
        /// The one DigestMethod element for the current signature, created by SetCurrentAlgorithm
        /// and added as the same instance to every Reference and to the certificate digest; it is
        /// null until SetCurrentAlgorithm has run.
        /// </summary>
        protected XMLCompactElementEntry DigestMethodXML;

        // use hash algorithms
        protected SignatureHashAlgorithm mDefaultSignHashAlgorithm;
        /// <summary>
        /// The default digest hash. Like the default signing hash, the constructor sets it to
        /// SHA-256 under the PROVIDER_TYPE_BCFIPS provider and to SHA-1 otherwise, and the
        /// DigestAlgorithm property can change it.
        /// </summary>
        protected SignatureHashAlgorithm mDefaultDigestHashAlgorithm;
        /// <summary>
        /// The algorithms in effect for the signature being written. SetCurrentAlgorithm fills them
        /// from the defaults, or forces SHA-1 for DSA keys. All URI strings and hashes read these
        /// fields, not the defaults.
        /// </summary>
        protected SignatureHashAlgorithm mCurrentSignHashAlgorithm;
        /// <summary>
        /// The current digest hash, used by ComputeHash, GetReference, the certificate digest in
        /// GetIdSignedPropertiesObject and the DigestMethod and ManifestHashAlgorithm URIs.
        /// </summary>
        protected SignatureHashAlgorithm mCurrentDigestHashAlgorithm;

        #endregion

        #region constructor

        /// <summary>
        /// Constructs the writer for the given signatures
        /// </summary>
        /// <param name="signatures">the signatures to be written</param>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        public XMLSignatureWriter(DigitalSignatureCollection signatures)
        {
            // A null collection is reported at once as a CellsException of type InvalidData.
            if (signatures == null)
            {
                throw new CellsException(ExceptionType.InvalidData, "Signatures can not be null");
            }

            mSignatureCollection = signatures;
            // The defaults depend on the active security provider: both hashes are SHA-256 under
            // PROVIDER_TYPE_BCFIPS and both are SHA-1 under any other provider.
            if (Aspose.Cells.Internal.Porting.PalSecurityProvider.Type == Aspose.Cells.Internal.Porting.PalSecurityProvider.PROVIDER_TYPE_BCFIPS)
            {
                mDefaultSignHashAlgorithm = SignatureHashAlgorithm.SHA256;
                mDefaultDigestHashAlgorithm = SignatureHashAlgorithm.SHA256;
            }
            else
            {
                mDefaultSignHashAlgorithm = SignatureHashAlgorithm.SHA1;
                mDefaultDigestHashAlgorithm = SignatureHashAlgorithm.SHA1;
            }
        }

        #endregion

        #region properties

        /// <summary>
        /// Sets only the default signing hash. It takes effect at the next SetCurrentAlgorithm
        /// call, and DSA keys ignore it.
        /// </summary>
        public SignatureHashAlgorithm SignAlgorithm
        {
            set
            {
                mDefaultSignHashAlgorithm = value;
            }
            get
            {
                return mDefaultSignHashAlgorithm;
            }
        }
        /// <summary>
        /// Sets only the default digest hash. Like SignAlgorithm, it is read by SetCurrentAlgorithm
        /// and overridden to SHA-1 for DSA keys.
        /// </summary>
        public SignatureHashAlgorithm DigestAlgorithm
        {
            set
            {
                mDefaultDigestHashAlgorithm = value;
            }
            get
            {
                return mDefaultDigestHashAlgorithm;
            }
        }
        #endregion

        /// <summary>
        /// Maps the key type and the current signing hash to the SignatureMethod URI. DSA returns
        /// the dsa-sha1 URI whatever the hash is. EC chooses between the ecdsa SHA-1 and SHA-256
        /// URIs. Every other key type chooses between the RSA URIs. For EC and the other key types,
        /// a hash other than SHA-1 or SHA-256 throws ArgumentException.
        /// </summary>
        protected string GetSignatureAlgorithmString(SignatureKeyType keyType)
        {
            if (keyType == SignatureKeyType.DSA)
            {
                return "http://www.w3.org/2000/09/xmldsig#dsa-sha1";
            }
            else if (keyType == SignatureKeyType.EC)
            {
                // Reads the current hash, not the default, so SetCurrentAlgorithm must already
                // have run for this signature.
                if (mCurrentSignHashAlgorithm == SignatureHashAlgorithm.SHA1)
                {
                    return "http://www.w3.org/2001/04/xmldsig-more#ecdsa-sha1";
                }
                else if (mCurrentSignHashAlgorithm == SignatureHashAlgorithm.SHA256)
                {
                    return "http://www.w3.org/2001/04/xmldsig-more#ecdsa-sha256";
                }
                else
                {
                    throw new ArgumentException("invalid signature method algorithm :" + mCurrentSignHashAlgorithm.ToString());
                }
            }
            else
            {
                // Any key type that is neither DSA nor EC lands here and gets an RSA URI.
                if (mCurrentSignHashAlgorithm == SignatureHashAlgorithm.SHA1)
                {
                    return "http://www.w3.org/2000/09/xmldsig#rsa-sha1";
                }
                else if (mCurrentSignHashAlgorithm == SignatureHashAlgorithm.SHA256)
                {
                    return "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";
                }
                else
                {
                    throw new ArgumentException("invalid signature method algorithm :" + mCurrentSignHashAlgorithm.ToString());
                }
            }

        }

        /// <summary>
        /// Returns the digest URI for the current digest hash. SHA-1 and SHA-256 are the only
        /// accepted values, and anything else throws ArgumentException. The same URI goes into
        /// DigestMethod and ManifestHashAlgorithm, so the two always agree.
        /// </summary>
        protected string GetDigestAlgorithmString()
        {
            if (mCurrentDigestHashAlgorithm == SignatureHashAlgorithm.SHA1)
            {
                return "http://www.w3.org/2000/09/xmldsig#sha1";
            }
            else if (mCurrentDigestHashAlgorithm == SignatureHashAlgorithm.SHA256)
            {
                return "http://www.w3.org/2001/04/xmlenc#sha256";
            }
            else
            {
                throw new ArgumentException("invalid signature method algorithm :" + mCurrentSignHashAlgorithm.ToString());
            }
        }
        /// <summary>
        /// Fixes the algorithms for one signature from its key type, then rebuilds DigestMethodXML
        /// with the matching URI. Call it before building any element that hashes or carries a
        /// DigestMethod. Example: an RSA key with both defaults set to SHA-256 gives SHA-256 for
        /// both current hashes and the xmlenc sha256 URI on DigestMethod.
        /// </summary>
        protected void SetCurrentAlgorithm(SignatureKeyType keyType)
        {
            if (keyType == SignatureKeyType.DSA)
            {
                // dsa supports sha1 only
                mCurrentSignHashAlgorithm = SignatureHashAlgorithm.SHA1;
                mCurrentDigestHashAlgorithm = SignatureHashAlgorithm.SHA1;
            }
            else
            {
                // Keys other than DSA take the defaults, including any change made through the
                // SignAlgorithm or DigestAlgorithm setters.
                mCurrentSignHashAlgorithm = mDefaultSignHashAlgorithm;
                mCurrentDigestHashAlgorithm = mDefaultDigestHashAlgorithm;
            }

            // A new element is created on each call, so elements built for an earlier signature
            // keep the DigestMethod instance they were built with.
            DigestMethodXML = new XMLCompactElementEntry("DigestMethod");
            DigestMethodXML.Attributes.Add(new KeyValuePair("Algorithm", GetDigestAlgorithmString()));
        }

        /// <summary>
        /// Builds KeyInfo. For every key type except EC, it first adds a KeyValue holding the
        /// certificate's public key XML. It then always adds X509Data holding the base64 of the
        /// certificate's raw bytes.
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        protected XMLElementEntry GetKeyInfo(DigitalSignature ds)
        {
            XMLElementEntry keyEntry = new XMLElementEntry("KeyInfo", "");

            // EC keys get no KeyValue element, only the certificate.
            if (ds.CellsCertificate.GetSignatureKeyType() != SignatureKeyType.EC)
            {
                string publicKeyString = ds.CellsCertificate.GetPublicKeyXmlString();
                XMLElementEntry keyValueEntry = new XMLElementEntry("KeyValue", publicKeyString);
                keyEntry.Add(keyValueEntry);
            }

            // The certificate is base64 encoded on a single line, unlike SignatureValue, which
            // ToBase64String wraps.
            string certificateRaw = System.Convert.ToBase64String(ds.CellsCertificate.RawData);
            XMLElementEntry x509CertificateEntry = new XMLElementEntry("X509Certificate", certificateRaw);
            XMLElementEntry x509DataEntry = new XMLElementEntry("X509Data", "");
            x509DataEntry.Add(x509CertificateEntry);
            keyEntry.Add(x509DataEntry);

            return keyEntry;
        }

        /// <summary>
        /// Returns a SignatureProperties entry whose content is a fixed SignatureProperty markup
        /// string with Id idSignatureTime targeting #idPackageSignature. The only variable part is
        /// the time from GetTimeString.
        /// </summary>
        protected XMLElementEntry GetIdSignatureTime(DigitalSignature ds)
        {
            string timeString = GetTimeString(ds.SignTime);
            string signTime =
            "<SignatureProperty Id=\"idSignatureTime\" Target=\"#idPackageSignature\">" +
                "<mdssi:SignatureTime>" +
                    "<mdssi:Format>YYYY-MM-DDThh:mm:ssTZD</mdssi:Format>" +
                    "<mdssi:Value>" + timeString + "</mdssi:Value>" +
                "</mdssi:SignatureTime>" +
            "</SignatureProperty>";

            // The property markup is passed as the entry's content string rather than built from
            // child entries.
            XMLElementEntry idSignatureTimeEntry = new XMLElementEntry("SignatureProperties", signTime);
            return idSignatureTimeEntry;
        }

        /// <summary>
        /// Builds the Object with Id idOfficeObject. It holds one SignatureInfoV1 property with the
        /// setup id, text, image, comments, fixed environment values, provider id and details,
        /// manifest hash URI and signature type. GetSignedInfo hashes this object, so any change
        /// here changes the digest in its Reference.
        /// </summary>
        protected XMLElementEntry GetIdOfficeObject(DigitalSignature ds)
        {
            XMLElementEntry objectEntry = new XMLElementEntry("Object", "");
            objectEntry.Attributes.Add(new KeyValuePair("Id", "idOfficeObject"));

            XMLElementEntry signaturePropertiesEntry = new XMLElementEntry("SignatureProperties", "");
            objectEntry.Add(signaturePropertiesEntry);

            XMLElementEntry signaturePropertyEntry = new XMLElementEntry("SignatureProperty", "");
            signaturePropertyEntry.Attributes.Add(new KeyValuePair("Id", "idOfficeV1Details"));
            signaturePropertyEntry.Attributes.Add(new KeyValuePair("Target", "#idPackageSignature"));
            signaturePropertiesEntry.Add(signaturePropertyEntry);

            XMLElementEntry signatureInfoV1Entry = new XMLElementEntry("SignatureInfoV1", "");
            signatureInfoV1Entry.Attributes.Add(new KeyValuePair("xmlns", "http://schemas.microsoft.com/office/2006/digsig"));
            signaturePropertyEntry.Add(signatureInfoV1Entry);

            //GUID
            XMLElementEntry setupIDEntry = new XMLElementEntry("SetupID", ds.InternalId.Equals(System.Guid.Empty) ? "" : ("{" + ds.InternalId.ToString() + "}"));
            // The SetupID above is empty for Guid.Empty; any other id is written in braces, in the
            // GUID's default hyphenated ToString form.
            signatureInfoV1Entry.Add(setupIDEntry);

            // Null or empty text gives an empty SignatureText element; the element itself is
            // always present.
            XMLElementEntry signatureTextEntry = new XMLElementEntry("SignatureText", string.IsNullOrEmpty(ds.Text) ? "" : ds.Text);
            signatureInfoV1Entry.Add(signatureTextEntry);

            // A null image gives an empty element; otherwise the bytes are base64 encoded on a
            // single line.
            XMLElementEntry signatureImageEntry = new XMLElementEntry("SignatureImage", ds.Image == null ? "" : System.Convert.ToBase64String(ds.Image));
            signatureInfoV1Entry.Add(signatureImageEntry);

            //commtentString
            XMLElementEntry signatureCommentsEntry = new XMLElementEntry("SignatureComments", string.IsNullOrEmpty(ds.Comments) ? "" : ds.Comments);
            signatureInfoV1Entry.Add(signatureCommentsEntry);

            // The values from WindowsVersion through ColorDepth are fixed constants written for
            // every signature and are not read from the running machine.
            XMLElementEntry windowsVersionEntry = new XMLElementEntry("WindowsVersion", "5.1");
            signatureInfoV1Entry.Add(windowsVersionEntry);

            XMLElementEntry officeVersionEntry = new XMLElementEntry("OfficeVersion", "12.0");
            signatureInfoV1Entry.Add(officeVersionEntry);

            XMLElementEntry applicationVersionEntry = new XMLElementEntry("ApplicationVersion", "12.0");
            signatureInfoV1Entry.Add(applicationVersionEntry);

            XMLElementEntry monitorsEntry = new XMLElementEntry("Monitors", "1");
            signatureInfoV1Entry.Add(monitorsEntry);

            XMLElementEntry horizontalResolutionEntry = new XMLElementEntry("HorizontalResolution", "1280");
            signatureInfoV1Entry.Add(horizontalResolutionEntry);

            XMLElementEntry verticalResolutionEntry = new XMLElementEntry("VerticalResolution", "800");
            signatureInfoV1Entry.Add(verticalResolutionEntry);

            XMLElementEntry colorDepthEntry = new XMLElementEntry("ColorDepth", "32");
            signatureInfoV1Entry.Add(colorDepthEntry);

            //ProviderGUID
            XMLElementEntry signatureProviderIdEntry = new XMLElementEntry("SignatureProviderId", "{" + ds.InternalProviderId.ToString() + "}");
            // Unlike SetupID, the provider id above is always wrapped in braces, even when it is
            // Guid.Empty.
            signatureInfoV1Entry.Add(signatureProviderIdEntry);

            XMLElementEntry signatureProviderUrlEntry = new XMLElementEntry("SignatureProviderUrl", "");
            signatureInfoV1Entry.Add(signatureProviderUrlEntry);

            // Provider details and signature type are integers turned into text through
            // PalFormatter.IntToStr.
            XMLElementEntry signatureProviderDetailsEntry = new XMLElementEntry("SignatureProviderDetails", Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(ds.ProviderDetails));
            signatureInfoV1Entry.Add(signatureProviderDetailsEntry);

            // Repeats the current digest URI, so it matches DigestMethodXML for this signature.
            XMLElementEntry manifestHashAlgorithmEntry = new XMLElementEntry("ManifestHashAlgorithm", GetDigestAlgorithmString());
            signatureInfoV1Entry.Add(manifestHashAlgorithmEntry);

            XMLElementEntry signatureTypeEntry = new XMLElementEntry("SignatureType", Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(ds.SignatureType));
            //SignatureType
            signatureInfoV1Entry.Add(signatureTypeEntry);

            return objectEntry;
        }

        /// <summary>
        /// Builds the QualifyingProperties Object, or returns null when XAdESType is None.
        /// GetSignedInfo treats null as meaning no SignedProperties Reference is added.
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        protected XMLElementEntry GetIdSignedPropertiesObject(DigitalSignature ds)
        {
            if (ds.XAdESType == XAdESType.None)
            {
                return null;
            }

            CellsCertificate cert = ds.CellsCertificate;

            XMLElementEntry objectEntry = new XMLElementEntry("Object", "");

            // The xd namespace is declared only on QualifyingProperties. GetSignedInfo inserts the
            // declaration again when it hashes SignedProperties on its own.
            XMLElementEntry qualifyingPropertyEntry = new XMLElementEntry("xd:QualifyingProperties", "");
            qualifyingPropertyEntry.Attributes.Add(new KeyValuePair("Target", "#idPackageSignature"));
            qualifyingPropertyEntry.Attributes.Add(new KeyValuePair("xmlns:xd", "http://uri.etsi.org/01903/v1.3.2#"));
            objectEntry.Add(qualifyingPropertyEntry);

            XMLElementEntry signedPropertiesEntry = new XMLElementEntry("xd:SignedProperties", "");
            signedPropertiesEntry.Attributes.Add(new KeyValuePair("Id", "idSignedProperties"));
            qualifyingPropertyEntry.Add(signedPropertiesEntry);

            XMLElementEntry signedSignaturePropertiesEntry = new XMLElementEntry("xd:SignedSignatureProperties", "");
            signedPropertiesEntry.Add(signedSignaturePropertiesEntry);

            XMLElementEntry signingTimeEntry = new XMLElementEntry("xd:SigningTime", GetTimeString(ds.SignTime));
            signedSignaturePropertiesEntry.Add(signingTimeEntry);

            XMLElementEntry signingCertificateEntry = new XMLElementEntry("xd:SigningCertificate", "");
            signedSignaturePropertiesEntry.Add(signingCertificateEntry);

            XMLElementEntry certEntry = new XMLElementEntry("xd:Cert", "");
            signingCertificateEntry.Add(certEntry);

            XMLElementEntry certDigestEntry = new XMLElementEntry("xd:CertDigest", "");
            certEntry.Add(certDigestEntry);

            // Uses the shared DigestMethodXML instance, so the certificate digest states the same
            // algorithm as the References.
            certDigestEntry.Add(DigestMethodXML);

            // The certificate digest is the current digest hash of the certificate's raw bytes,
            // written below as single-line base64.
            byte[] hash = CellsCertificate.ComputeHash(cert.RawData, mCurrentDigestHashAlgorithm);

            XMLElementEntry digestValueEntry = new XMLElementEntry("DigestValue", System.Convert.ToBase64String(hash));
            certDigestEntry.Add(digestValueEntry);

            XMLElementEntry issuerSerialEntry = new XMLElementEntry("xd:IssuerSerial", "");
            certEntry.Add(issuerSerialEntry);

            // The issuer name and serial number are written as the certificate's string properties
            // return them.
            XMLElementEntry issuerEntry = new XMLElementEntry("X509IssuerName", cert.Issuer);
            issuerSerialEntry.Add(issuerEntry);

            XMLElementEntry serialEntry = new XMLElementEntry("X509SerialNumber", cert.SerialNumber);
            issuerSerialEntry.Add(serialEntry);

            XMLElementEntry signaturePolicyIdentifierEntry = new XMLElementEntry("xd:SignaturePolicyIdentifier", "");
            signedSignaturePropertiesEntry.Add(signaturePolicyIdentifierEntry);

            // An empty SignaturePolicyImplied element is the only content of the policy
            // identifier.
            XMLCompactElementEntry signaturePolicyImpliedEntry = new XMLCompactElementEntry("xd:SignaturePolicyImplied");
            signaturePolicyIdentifierEntry.Add(signaturePolicyImpliedEntry);

            // UnsignedProperties sits outside SignedProperties, so it is not covered by the
            // SignedProperties digest. It holds only an empty UnsignedSignatureProperties element.
            XMLElementEntry unsignedPropertyEntry = new XMLElementEntry("xd:UnsignedProperties", "");
            qualifyingPropertyEntry.Add(unsignedPropertyEntry);

            XMLCompactElementEntry unsignedSignaturePropertyEntry = new XMLCompactElementEntry("xd:UnsignedSignatureProperties");
            unsignedPropertyEntry.Add(unsignedSignaturePropertyEntry);

            return objectEntry;
        }

        /// <summary>
        /// Formats the DateTime as it is given, using invariant culture, 24-hour time and a literal
        /// T and Z, in the pattern yyyy-MM-ddTHH:mm:ssZ. No time-zone conversion happens here.
        /// </summary>
        private string GetTimeString(DateTime dt)
        {
            string timeString = dt.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", System.Globalization.CultureInfo.InvariantCulture);

            return timeString;
        }

        /// <summary>
        /// Base64 encodes the value and splits it into chunks of 72 characters, each preceded by
        /// CRLF and four spaces. Example: a 128-byte signature gives 172 characters, so the chunks
        /// are 72, 72 and 28.
        /// </summary>
        protected string ToBase64String(byte[] value)
        {
            // insert newline every 72
            string base64 = System.Convert.ToBase64String(value);
            string s = "";
            while (true)
            {
                // Takes up to 72 characters from what remains. An empty input returns a single
                // CRLF plus spaces.
                string each64 = base64.Substring(0, System.Math.Min(72, base64.Length));
                s = s + "\r\n    " + each64;
                // Stops at the first chunk shorter than 72. When the length is an exact multiple
                // of 72, such as 144, a last empty chunk is still appended, so the result ends
                // with CRLF and four spaces.
                if (each64.Length < 72) return s;
                base64 = base64.Substring(72);
            }
        }
        /// <summary>
        /// Serializes SignedInfo, canonicalizes it, encodes it with SignatureHelper's encoding and
        /// signs it with the current signing hash. The result becomes SignatureValue as wrapped
        /// base64. It must be given the exact SignedInfo that is written out, since any later
        /// change to that tree no longer matches the value.
        /// </summary>
        protected XMLElementEntry GetSignatureValue(DigitalSignature ds, XMLElementEntry SignedInfo)
        {
            string signedInfoString = "";
            string signedInfoXml = "";
            SignedInfo.GetString(ref signedInfoXml);

            // XMLHelper keeps shared canonicalization state. Initialization and canonicalization
            // run together under one lock on XMLHelper.NameSpace so that concurrent signers cannot
            // interleave.
            lock (XMLHelper.NameSpace)
            {
                XMLHelper.InitCanonicalXml();
                XMLHelper.CanonicalXml(signedInfoXml, ref signedInfoString);

            }
            // The signed bytes are the canonical SignedInfo text in the same encoding that
            // ComputeHash uses.
            byte[] signedValue = ds.CellsCertificate.Sign(SignatureHelper.GetEncoding().GetBytes(signedInfoString), mCurrentSignHashAlgorithm);

            // Wrapped by ToBase64String into 72-character lines, unlike the single-line
            // DigestValue entries.
            XMLElementEntry signedValueEntry = new XMLElementEntry("SignatureValue", ToBase64String(signedValue));

            return signedValueEntry;
        }

        /// <summary>
        /// Builds SignedInfo with CanonicalizationMethod, SignatureMethod and one Reference each
        /// for idPackageObject and idOfficeObject, plus idSignedProperties when that object is
        /// given. Each DigestValue is the base64 of the current digest hash of the object's
        /// canonical serialized XML.
        /// </summary>
        protected XMLElementEntry GetSignedInfo(XMLElementEntry idPackageObject, XMLElementEntry idOfficeObject, XMLElementEntry idSignedPropertiesObject, DigitalSignature ds)
        {
            //Computing hash of idPackageObject
            string idPackageObjectString = "";
            string idPackageObjectXml = "";
            idPackageObject.GetString(ref idPackageObjectXml);

            lock (XMLHelper.NameSpace)
            {
                XMLHelper.InitCanonicalXml();
                XMLHelper.CanonicalXml(idPackageObjectXml, ref idPackageObjectString);
            }
            // Digest of the canonical package object, taken before the SignedInfo tree is built.
            byte[] idPackageObjectHash = ComputeHash(idPackageObjectString);

            //Computing hash of idOfficeObject
            idPackageObjectXml = "";
            // The same two string variables are cleared and reused for the office object.
            idPackageObjectString = "";
            idOfficeObject.GetString(ref idPackageObjectXml);

            lock (XMLHelper.NameSpace)
            {
                XMLHelper.InitCanonicalXml();
                XMLHelper.CanonicalXml(idPackageObjectXml, ref idPackageObjectString);
            }
            byte[] idOfficeObjectHash = ComputeHash(idPackageObjectString);

            // set up the XML
            XMLElementEntry signedInfoEntry = new XMLElementEntry("SignedInfo", "");
            // Declares the c14n URI, which is the same one the SignedProperties Transform below
            // uses.
            XMLCompactElementEntry cononicalizationMethod = new XMLCompactElementEntry("CanonicalizationMethod");

            cononicalizationMethod.Attributes.Add(new KeyValuePair("Algorithm", "http://www.w3.org/TR/2001/REC-xml-c14n-20010315"));
            signedInfoEntry.Add(cononicalizationMethod);

            XMLCompactElementEntry signatureMethod = new XMLCompactElementEntry("SignatureMethod");
            // The URI depends on the certificate's key type and the current signing hash; see
            // GetSignatureAlgorithmString.
            signatureMethod.Attributes.Add(new KeyValuePair("Algorithm", GetSignatureAlgorithmString(ds.CellsCertificate.GetSignatureKeyType())));
            signedInfoEntry.Add(signatureMethod);

            //Adding reference of idPackageObject
            XMLElementEntry idPackageObjectEntry = new XMLElementEntry("Reference", "");
            idPackageObjectEntry.Attributes.Add(new KeyValuePair("URI", "#idPackageObject"));
            idPackageObjectEntry.Attributes.Add(new KeyValuePair("Type", "http://www.w3.org/2000/09/xmldsig#Object"));
            // The same DigestMethodXML instance is added to every Reference here.
            idPackageObjectEntry.Add(DigestMethodXML);

            XMLElementEntry idPackageObjectDigestValue = new XMLElementEntry("DigestValue", System.Convert.ToBase64String(idPackageObjectHash));
            idPackageObjectEntry.Add(idPackageObjectDigestValue);
            signedInfoEntry.Add(idPackageObjectEntry);

            //reference of idOfficeObject
            XMLElementEntry idOfficeReferenceEntry = new XMLElementEntry("Reference", "");
            idOfficeReferenceEntry.Attributes.Add(new KeyValuePair("URI", "#idOfficeObject"));
            idOfficeReferenceEntry.Attributes.Add(new KeyValuePair("Type", "http://www.w3.org/2000/09/xmldsig#Object"));
            idOfficeReferenceEntry.Add(DigestMethodXML);

            XMLElementEntry idOfficeObjectDigestValue = new XMLElementEntry("DigestValue", System.Convert.ToBase64String(idOfficeObjectHash));
            idOfficeReferenceEntry.Add(idOfficeObjectDigestValue);
            signedInfoEntry.Add(idOfficeReferenceEntry);

            //have qualifyingProperty
            if (idSignedPropertiesObject != null)
            {
                // Runs only when GetIdSignedPropertiesObject returned an object, that is, when
                // XAdESType is not None, and adds a third Reference.
                string xml = "";
                string canonicalizationString = "";

                //ObjectElement->QualifyingPropertiesElement->SignedPropertiesElement
                XMLElementEntry idSignedPropertiesObjectEntryResult = (XMLElementEntry)idSignedPropertiesObject.Children[0];
                // Children[0] of the Object is QualifyingProperties, and its Children[0] is
                // SignedProperties, as GetIdSignedPropertiesObject builds them. Changing that
                // child order there breaks this lookup.
                XMLElementEntry idSignedPropertiesEntry = (XMLElementEntry)idSignedPropertiesObjectEntryResult.Children[0];

                idSignedPropertiesEntry.GetString(ref xml);
                // SignedProperties is serialized apart from its parent, which holds the xd
                // declaration, so the declaration is inserted before canonicalizing. Offset 20 is
                // the length of "<xd:SignedProperties", so it lands right after the element name
                // when the serialized text starts with that tag.
                xml = xml.Insert(20, " xmlns:xd=\"http://uri.etsi.org/01903/v1.3.2#\"");
                lock (XMLHelper.NameSpace)
                {
                    XMLHelper.InitCanonicalXml();
                    XMLHelper.CanonicalXml(xml, ref canonicalizationString);
                }

                byte[] idSignedPropertiesObjectHash = ComputeHash(canonicalizationString);

                XMLElementEntry qualifyingPropertyReferenceEntry = new XMLElementEntry("Reference", "");
                qualifyingPropertyReferenceEntry.Attributes.Add(new KeyValuePair("URI", "#idSignedProperties"));
                // Unlike the other two References, this one carries a Type for SignedProperties
                // and an explicit c14n Transform.
                qualifyingPropertyReferenceEntry.Attributes.Add(new KeyValuePair("Type", "http://uri.etsi.org/01903#SignedProperties"));

                XMLElementEntry transformsEntry = new XMLElementEntry("Transforms", "");
                qualifyingPropertyReferenceEntry.Add(transformsEntry);

                XMLCompactElementEntry transformEntry = new XMLCompactElementEntry("Transform");
                transformEntry.Attributes.Add(new KeyValuePair("Algorithm", "http://www.w3.org/TR/2001/REC-xml-c14n-20010315"));
                transformsEntry.Add(transformEntry);

                qualifyingPropertyReferenceEntry.Add(DigestMethodXML);

                XMLElementEntry qualifyingPropertyDigestValue = new XMLElementEntry("DigestValue", System.Convert.ToBase64String(idSignedPropertiesObjectHash));
                qualifyingPropertyReferenceEntry.Add(qualifyingPropertyDigestValue);
                signedInfoEntry.Add(qualifyingPropertyReferenceEntry);

            }
            return signedInfoEntry;
        }

        /// <summary>
        /// Rewraps the base64 modulus of a key XML string into 72-character lines, each preceded by
        /// CRLF and twelve spaces, with one more CRLF and indentation after the last line. It
        /// returns the text before the first Modulus tag, the wrapped modulus and the text after
        /// the closing tag. Example: a 344-character modulus gives lines of 72, 72, 72, 72 and 56.
        /// </summary>
        private string PaddingPublicKey(string src)
        {
            string[] delimChars1 = { "<Modulus>", "</Modulus>" };
            // Splitting on both tags must yield at least three pieces: before, modulus and after.
            // Key text without a Modulus element makes the indexing below throw.
            string[] encModulus = src.Split(delimChars1, System.StringSplitOptions.RemoveEmptyEntries);

            ArrayList ModulusBlock = new ArrayList();
            string _encModulus = encModulus[1];
            while (true)
            {
                string each64 = _encModulus.Substring(0, System.Math.Min(72, _encModulus.Length));
                ModulusBlock.Add(each64);
                // The test is greater than 72, so an exact multiple of 72 adds no empty last line,
                // unlike ToBase64String.
                if (_encModulus.Length > 72)
                    _encModulus = _encModulus.Substring(72);
                else
                    break;
            }

            string s = "";
            s += encModulus[0];

            foreach (string result in ModulusBlock)
            {
                s += "\r\n            ";
                s += result;
            }
            s += "\r\n            ";

            s += encModulus[2];
            return s;
        }


        /// <summary>
        /// Digests the stream's content with the current digest hash and returns a Reference with
        /// the given URI, the shared DigestMethod and the base64 digest.
        /// </summary>
        protected XMLElementEntry GetReference(Stream stream, string value)
        {
            // calculate the digest
            byte[] hash = CellsCertificate.ComputeHash(stream, mCurrentDigestHashAlgorithm);

            // set up the XML
            XMLElementEntry reference = new XMLElementEntry("Reference", "");
            reference.Attributes.Add(new KeyValuePair("URI", value));
            reference.Add(DigestMethodXML);

            XMLElementEntry digestValue = new XMLElementEntry("DigestValue", System.Convert.ToBase64String(hash));
            reference.Add(digestValue);

            return reference;
        }

        /// <summary>
        /// Hashes the string in SignatureHelper's encoding with the current digest hash.
        /// GetSignatureValue and XMLVisitor use the same encoding call.
        /// </summary>
        protected byte[] ComputeHash(string s)
        {
            return CellsCertificate.ComputeHash(SignatureHelper.GetEncoding().GetBytes(s), mCurrentDigestHashAlgorithm);
        }

    }

    /// <summary>
    /// This class will be help to export xml string
    /// </summary>
    internal class XMLVisitor
    {
        #region fields
        /// <summary>
        /// The output stream; every WriteString writes to it and flushes it.
        /// </summary>
        internal Stream mStream;
        internal string mContent = "";
        #endregion fields

        #region constructors
        /// <summary>
        /// This constructor gets the stream
        /// </summary>
        /// <param name="output">the output stream</param>
        internal XMLVisitor(Stream output)
        {
            mStream = output;
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// write the string to the stream
        /// </summary>
        /// <param name="data">the data string to be written</param>
        internal void WriteString(string data)
        {
            // Encodes with the same SignatureHelper encoding that the signature writer hashes and
            // signs with.
            byte[] b = SignatureHelper.GetEncoding().GetBytes(data);
            mStream.Write(b, 0, b.Length);

            // Flushes after every write, so text written so far is pushed to the stream even if no
            // more writes follow.
            mStream.Flush();
        }
        #endregion methods

    }

    internal class NamespaceDoc
    {
    }
}

namespace Aspose.Cells.DataModels
{
    /// <summary>
    /// Represents the model calculated Column
    /// </summary>  
    internal class ModelCalculatedTimeColumn
    {
        internal string columnName;

        internal string columnId;

        internal ModelTimeGroupingContentType contentType;

        internal bool isSelected;
    }

    /// <summary>
    ///  Represents the model Time Grouping
    /// </summary>
    internal class ModelTimeGrouping
    {
        /// <summary>
        /// The calculated columns of this grouping. The constructor creates the list empty, so Copy
        /// can append to it directly.
        /// </summary>
        internal List<ModelCalculatedTimeColumn> columns;

        internal string tableName;

        internal string columnName;

        internal string columnId;

        internal ModelTimeGrouping()
        {
            columns = new List<ModelCalculatedTimeColumn>();
        }

        /// <summary>
        /// Copies the table name, column name and id, then appends the source's column objects
        /// themselves. Both groupings therefore share those column instances, and columns already
        /// in this list stay. The options argument is not read.
        /// </summary>
        internal void Copy(ModelTimeGrouping source, CopyOptions options)
        {
            this.tableName = source.tableName;

            this.columnName = source.columnName;

            this.columnId = source.columnId;

            foreach (ModelCalculatedTimeColumn modelCalculatedTimeColumn in source.columns)
            {
                columns.Add(modelCalculatedTimeColumn);
            }
        }
    }

    /// <summary>
    ///  Represents the collection of model time grouping.
    /// </summary>
    internal class ModelTimeGroupingCollection : CollectionBase<ModelTimeGrouping>
    {
        /// <summary> 
        ///  Adds the specified model time grouping object.
        /// </summary>          
        /// <param name="inputCell">Adds the model time grouping object at last position in collection.</param>           
        internal void Add(ModelTimeGrouping inputCell)
        {
            // Appends at the end; the argument is not checked for null.
            InnerList.Add(inputCell);
        }

        /// <summary>
        /// Gets the  specified item from collection.
        /// </summary>
        public new ModelTimeGrouping this[int index]
        {
            get
            {
                // Reads InnerList directly, so an index outside the list throws from the list.
                return (ModelTimeGrouping)InnerList[index];
            }
        }

        /// <summary>
        /// Copies this class from source instance.
        /// </summary>
        /// <param name="source"> ModelTimeGroupingCollection Instance.</param>
        /// <param name="ot">CopyOptions Instance</param>
        internal void Copy(ModelTimeGroupingCollection source, CopyOptions ot)
        {
            // Appends a new grouping for each source item and keeps any existing items. The
            // groupings are new objects, but their column objects are shared with the source.
            foreach (ModelTimeGrouping modelTimeGrouping in source)
            {
                ModelTimeGrouping item = new ModelTimeGrouping();

                (item).Copy(modelTimeGrouping, ot);

                (this.InnerList).Add(item);
            }
        }
    }

    internal class NamespaceDoc
    {
    }
}

namespace Aspose.Cells.Properties
{
    /// <summary>
    /// Implements Summary Information and Doc Summary Information property sets
    /// (PropertySet objects)
    /// </summary>
    internal class  DocPropsHelper
    {
        ///<summary>
        /// Fills the PropertySet object properties
        ///</summary>
        internal static void Load(Aspose.Ss.FileSystem compoundFile, 
            BuiltInDocumentPropertyCollection BuiltInDocumentProperties,
            CustomDocumentPropertyCollection CustomDocumentProperties)
        {
            // A null compound file does nothing, and both collections are left unchanged.
            if (compoundFile != null)
            {
                Aspose.Cells.Xls.DocPropertiesFiler builtinProps = new Aspose.Cells.Xls.DocPropertiesFiler();
                // Reads built-in and custom properties from the root storage into the two
                // collections.
                builtinProps.Read(compoundFile.Root, BuiltInDocumentProperties, CustomDocumentProperties);

                // Both property-set streams are removed from the root once they have been read.
                // The names keep the leading \x0005 character exactly as written.
                compoundFile.Root.Remove("\x0005SummaryInformation");
                compoundFile.Root.Remove("\x0005DocumentSummaryInformation");
            }
        }
    }

    /// <summary>
    /// Describes one document property: its group, numeric id, name and value type.
    /// </summary>
    internal class PropertySchema
    {
        internal PropertyGroup Group;
        internal int Id;
        internal string Name;
        internal PropertyType Type;

        internal PropertySchema(PropertyGroup group, int id, string name, PropertyType type)
        {
            Group = group;
            Id = id;
            Name = name;
            Type = type;
        }

        /// <summary>
        /// Maps the type to a default value: String to an empty string, Number to a boxed int 0,
        /// Double to 0.0, Boolean to false, DateTime to DateTime.MinValue and Blob to null. Any
        /// other type throws CellsException with InvalidData. Callers unboxing a Number default
        /// must unbox to int, not double.
        /// </summary>
        internal object DefaultValue
        {
            get
            {
                switch (Type)
                {
                    case PropertyType.String:
                        return string.Empty;
                    case PropertyType.Number:
                        return 0;
                    case PropertyType.Double:
                        return 0.0;
                    case PropertyType.Boolean:
                        return false;
                    case PropertyType.DateTime:
                        return DateTime.MinValue;
                    case PropertyType.Blob:
                        return null;
                    default:
                        throw new CellsException(ExceptionType.InvalidData, "Unknown property type.");
                }
            }
        }
    }

    internal class NamespaceDoc
    {
    }
}

namespace Aspose.Cells.Xml
{
    internal class ImportXml
    {    
        #region Private Fields

        /// <summary>
        /// Formatting information from the workbook settings; FormattingHelper.Parse uses it when
        /// ToJsonValue converts text to numbers and dates.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Aspose.Cells.Format.FormatRelInfo _relInfo;

        /// <summary>
        /// The Workbook Object Field.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Workbook _book = null;

        /// <summary>
        /// The Loadoptions Object Field.
        /// </summary>
        private XmlLoadOptions _loadOptions = null;

        /// <summary>
        /// Interns element and attribute names so that equal names share one string instance.
        /// </summary>
        private Aspose.Cells.Json.JsonNameTable _jsonNameTable;

        #endregion        

        #region .ctor

        /// <summary>
        /// Creates a new instance of the <see cref="ImportXml"/> Class with the specified <see cref="Workbook"/> instance. 
        /// </summary>
        public ImportXml(Workbook book)
        {
            _book = book;
            // The workbook must not be null, because its settings are read here.
            _relInfo = book.Settings.FormatRelInfo;
            _jsonNameTable = new Aspose.Cells.Json.JsonNameTable();
        }        

        #endregion 

        #region public void Read(
    
        /// <summary>
        /// Read the input Xml Stream
        /// </summary>
        public void Read(Stream stream,LoadOptions loadOptions)
        {  
            // Only CellsException is caught. It is turned into a warning and passed to the
            // options' WarningCallback, so loading ends without throwing. Other exceptions
            // propagate.
            try
            {
                this._loadOptions = XmlLoadOptions.ToXmlLoadOptions(loadOptions);
                // Map mode imports into the last worksheet at the row and column held in the
                // options.
                if (this._loadOptions.IsXmlMap)
                {
                    _book.ImportXml(stream, _book.Worksheets[_book.Worksheets.Count - 1].Name, _loadOptions._row, _loadOptions._column);
                }
                else
                {                
                    XmlTextReader rdr = new XmlTextReader(stream);
                    // With no resolver, the reader does not fetch external DTDs or entities.
                    rdr.XmlResolver = null;
                    rdr.Read();
                    // Skips the declaration, comments and whitespace so that the reader sits on
                    // the root element.
                    rdr.MoveToContent();
                    Aspose.Cells.Json.JsonObject jsonObj = new Aspose.Cells.Json.JsonObject();
                    // The root's name is passed only as pName. The root's children and attributes
                    // become the top-level keys of jsonObj, and the root itself is not a key.
                    string name = _jsonNameTable.Add(rdr.LocalName);
                    // IgnoreRootAttributes affects only the root; XmlToJson always keeps
                    // attributes of nested elements.
                    bool keepAttrs = !_loadOptions.IgnoreRootAttributes;
                    XmlToJson(rdr, name, jsonObj, keepAttrs);
                
                    //import json to workbook
                    JsonLoadOptions jLoadOpt = new JsonLoadOptions();                
                    // Arrays are laid out as tables. Numeric conversion and the number and date
                    // formats are taken from the XML options.
                    jLoadOpt.LayoutOptions.ArrayAsTable = true;
                    jLoadOpt.layoutOptions.m_ConvertNumericData = this._loadOptions.m_ConvertNumericData;
                    jLoadOpt.layoutOptions._NumberFormat = this._loadOptions._NumberFormat;
                    jLoadOpt.layoutOptions._DateFormat = this._loadOptions._DateFormat;                
                    jLoadOpt.MultipleWorksheets = this._loadOptions.ContainsMultipleWorksheets;

                    Aspose.Cells.Utility.JsonUtility.ImportData(jsonObj,1000,true,_book,jLoadOpt);
                    return;
                }
            }
            catch (CellsException e)
            {
                // Converting the information into warning
                WarningInfo warning = WarningInfo.CellsExceptionToWarning(e);

                //Invoke the WarningCallback
                this._loadOptions.WarningCallback.Warning(warning);
            }
        }

        /// <summary>
        /// Adds a value under a name. A null name is ignored. The first value is stored as is, a
        /// second value turns the entry into an array of both, and later values are appended.
        /// Example: three a children holding 1, 2 and 3 give a:1, then a:[1,2], then a:[1,2,3]. If
        /// the first stored value is already an array, later values are appended to it.
        /// </summary>
        private void AddNodeValue(Aspose.Cells.Json.JsonObject parent,string name, Aspose.Cells.Json.JsonValue value)
        {
            if (name == null)
            {
                return;
            }
            name = _jsonNameTable.Add(name);
            Aspose.Cells.Json.JsonValue tempValue = parent.Get(name, true);
            if (tempValue == null)
            {
                parent.Add(name, value);
                return;
            }
            Aspose.Cells.Json.JsonArray array = tempValue as Aspose.Cells.Json.JsonArray;
            if (array != null)
            {
                array.Add(value);
            }
            else
            {
                Aspose.Cells.Json.JsonArray newArray = new Aspose.Cells.Json.JsonArray();
                newArray.Add(tempValue);
                newArray.Add(value);
                // Stores the new array under the same name in place of the single value.
                parent.Add(name, newArray);
            }
        }

        /// <summary>
        /// Text equal to true, false or null, ignoring case, becomes the JSON literal. Otherwise,
        /// when numeric conversion is on, FormattingHelper.Parse may produce a bool, a date or a
        /// number, keeping its format. Everything else stays a string.
        /// </summary>
        private Aspose.Cells.Json.JsonValue ToJsonValue(string str)
        {
            switch (str.ToLower())
            {
                case "true":
                    return Aspose.Cells.Json.JsonBoolean.T;                
                case "false":
                    return Aspose.Cells.Json.JsonBoolean.F;
                case "null":
                    return Aspose.Cells.Json.JsonNull.N;                
                default:
                    if (this._loadOptions.m_ConvertNumericData)
                    {
                        Aspose.Cells.Format.ParsedInfo parsedInfo = FormattingHelper.Parse(str, this._relInfo);
                        if (parsedInfo != null)
                        {
                            switch (parsedInfo.ValueType)
                            {                            
                                case CellValueType.IsBool:
                                    return (bool)parsedInfo.Value? Aspose.Cells.Json.JsonBoolean.T : Aspose.Cells.Json.JsonBoolean.F;                                
                                case CellValueType.IsDateTime:
                                    Aspose.Cells.Json.JsonDateTime jsonDate = new Aspose.Cells.Json.JsonDateTime((DateTime)parsedInfo.Value);
                                    jsonDate._Format = parsedInfo.Format;
                                    return jsonDate;                                
                                case CellValueType.IsNumeric:
                                    bool flag = true;
                                    // Text longer than two characters that starts with 0 not
                                    // followed by a dot stays a string. For example, 0123 keeps
                                    // its zero, while 0.5 and the two-character 05 become numbers.
                                    if (str.Length > 2)
                                    {
                                        if (str[0] == '0' && str[1] != '.')
                                        {
                                            flag = false;
                                        }
                                    }
                                    if (flag)
                                    {
                                        Aspose.Cells.Json.JsonNumber jsonNumber = new Aspose.Cells.Json.JsonNumber((double)parsedInfo.Value);
                                        jsonNumber._Format = parsedInfo.Format;
                                        return jsonNumber;
                                    }
                                    // Falls through to the string result below.
                                    break;
                            }
                        }
                    }
                    break;
            }
        
            return new Aspose.Cells.Json.JsonString(str);

        }

        /// <summary>
        /// Adds the current element's attributes to parent, then reads its children until the
        /// matching end tag. Child elements recurse into new objects, and text is stored in parent
        /// under pName, the element's own name. On return, the reader sits after the element's end
        /// tag, or after the element itself if it was empty.
        /// </summary>
        private void XmlToJson(XmlTextReader rdr,string pName,Aspose.Cells.Json.JsonObject parent,bool keepAttrs)
        {
            if (keepAttrs && rdr.HasAttributes)
            {
                // Attribute values are converted like text. MoveToElement puts the reader back on
                // the element so that IsEmptyElement is read correctly.
                while (rdr.MoveToNextAttribute())
                {
                    string name = _jsonNameTable.Add(rdr.LocalName);
                    AddNodeValue(parent, name, ToJsonValue(rdr.GetStringValue()));
                }
                rdr.MoveToElement();
            }

            // An empty element contributes only its attributes; Skip moves past it.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (true)
            {
                switch (rdr.NodeType)
                {
                    case XmlNodeType.Element:
                        Aspose.Cells.Json.JsonObject newParent = new Aspose.Cells.Json.JsonObject();
                        string name = _jsonNameTable.Add(rdr.LocalName);
                        // Nested elements always keep their attributes.
                        XmlToJson(rdr, name,newParent, true);                    
                        // Collapses a child with a single entry. If that entry is an array, the
                        // array becomes the child's value. If it is the child's own text, the
                        // plain value is used. Otherwise the object is kept. Examples: price
                        // holding 5 gives price:5; items holding x 1 and x 2 gives items:[1,2]; an
                        // item with only an id attribute stays item:{id:...}.
                        if (newParent.Count == 1)
                        {
                            Aspose.Cells.Json.JsonValue v = newParent._attrs[0];
                            if (v.Type == Aspose.Cells.Json.JsonValueType.IsArray)
                            {
                                AddNodeValue(parent,name, v);
                                break;
                            }
                            v = newParent.Get(name, true);
                            if (v == null)
                            {
                                AddNodeValue(parent, name, newParent);
                            }
                            else
                            {
                                AddNodeValue(parent, name, v);
                            }
                        }
                        else
                        {
                            AddNodeValue(parent, name, newParent);
                        }
                        break;
                    case XmlNodeType.Text:
                        // Text goes into the element's own object under its own name, which the
                        // collapse step turns into a plain value. With mixed content, the text
                        // stays as a key inside the object.
                        AddNodeValue(parent, pName, ToJsonValue(rdr.GetStringValue()));
                        rdr.Skip();
                        break;
                    case XmlNodeType.EndElement:
                        // Consumes the end tag so that the caller's loop continues with the next
                        // sibling.
                        rdr.ReadEndElement();
                        return;                    
                    // End of input ends the read.
                    case XmlNodeType.None:
                        return;
                    default:
                        // Comments, whitespace and any other node types are skipped.
                        rdr.Skip();
                        break;
                }
            }

        }

        private void ReadElement(XmlTextReader rdr, Aspose.Cells.Json.JsonValue parent)
        {
        }

        /// <summary>
        /// Skips nodes until the reader is on an element or text node and returns true. It returns
        /// false after consuming an end tag, or when the reader reaches the end of input.
        /// </summary>
        private static bool MoveToNextElement(XmlTextReader rdr)
        {
            for (; ; )
            {
                switch (rdr.NodeType)
                {
                    case XmlNodeType.Element:
                        return true;
                    case XmlNodeType.Text:
                        return true;
                    case XmlNodeType.EndElement:
                        rdr.ReadEndElement();
                        return false;                    
                    case XmlNodeType.None:
                        return false;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        #endregion    
    }

    /// <summary>
    /// node's name
    /// </summary>
    internal class NodeHeaderName
    {
        /// <summary>
        /// Is it in write
        /// </summary>
        internal bool IsInWriting;

        /// <summary>
        /// parent node
        /// </summary>
        internal NodeHeaderName Parent;

        /// <summary>
        /// name of the current node
        /// </summary>
        internal string Name;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="name">node name</param>
        /// <param name="p">parten node</param>
        internal NodeHeaderName(string name, NodeHeaderName p)
        {
            Name = name;
            Parent = p;
        }

        /// <summary>
        /// Inner evaluation function.
        /// </summary>
        /// <returns>If it is evaluation version then true, or else false.</returns>
        [System.Reflection.Obfuscation(Exclude = false, Feature = "virtualization")]
        internal static bool IsInnerEval(string currentDate)
        {
            // A metered state other than the default always returns false, before any license
            // check.
            if (Zalvetor.Metered.MeteredBillingService.GetMeteredState() != default(Zalvetor.Metered.MeteredState)) return false;
            // Without MapNode.Eval, the result is false. With it, a pending license setup runs
            // once and the result is whether the license state for currentDate is Evaluation.
            if (MapNode.Eval != null)
            {
                if (Aspose.Cells.OpenXML.XlsxCharsUtil._InnerDataFlag != 0)
                {
                    lock (MapNode.Eval)
                    {
                        // Checked again inside the lock, so only one thread runs the setup while
                        // others wait and then see the cleared flag.
                        if (Aspose.Cells.OpenXML.XlsxCharsUtil._InnerDataFlag != 0)
                        {
                            try
                            {
                                Aspose.Cells.Converter.InnerLC iTemp4 = new Aspose.Cells.Converter.InnerLC();
                                iTemp4.SetLicenseCore(currentDate);
                            }
                            catch
                            {
                            }
                            // Cleared even when SetLicenseCore throws, since that exception is
                            // swallowed, so the setup is not retried here.
                            Aspose.Cells.OpenXML.XlsxCharsUtil._InnerDataFlag = 0;
                        }
                    }
                }
                // The evaluation decision depends on the license state reported for the given
                // date.
                return Aspose.Cells.Converter.InnerLC.GetLicenseState(currentDate) == Aspose.Cells.Converter.InnerLicenseState.Evaluation;
            }
            return false;
        }
    }
}
