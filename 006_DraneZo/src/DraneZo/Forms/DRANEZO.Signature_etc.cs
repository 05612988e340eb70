/*
 * Holds the settings and state of one PDF signature field and hands them to a signing and
 * verification engine. An instance is built either from a certificate file or stream plus a
 * password for signing, or internally from an existing signature dictionary and engine for
 * verification. In the second case a signature context is created from the dictionary. Sign packs
 * the public properties and the signature list into SigningParameters and passes them to the
 * engine, using the certificate overload for ExternalSignature instances. Verify first runs the
 * dictionary through a sanitizer chosen by the document settings, then reads an array entry from
 * the dictionary and asks the engine to verify it.
 */
namespace DraneZo.Forms
{
    using DraneZo.Security;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public abstract class Signature
    {
        
        private string authority;

        private System.DateTime date;

        private string location;

        private string reason;

        private string contactInfo;

        /// <summary>
        /// Set to true only by the file-path constructor, whose MemoryStream this instance created;
        /// the stream constructor leaves it false.
        /// </summary>
        private bool ownsPfxStream;

        /// <summary>
        /// Filled by either pfx constructor and exposed through GetPfxStream; Sign does not read it
        /// and takes its stream as an argument instead.
        /// </summary>
        internal System.IO.Stream pfxStream;
        internal string pfxPassword;

        internal System.IO.Stream dataStream;
        /// <summary>
        /// Assigned only by the dictionary constructor; Verify, Sign and ApplyFieldName call
        /// through it, so they need an instance that has an engine.
        /// </summary>
        internal Criteria engine;

        /// <summary>
        /// Created from the dictionary by SignatureFactory; GetSignatureAlgorithmInfo, Verify and
        /// Sign all read it, and the other constructors leave it null.
        /// </summary>
        internal ISignatureOptions signatureContext;

        private string fieldName;

        /// <summary>
        /// Internal, so only code in this assembly can assign it; the ByteRange property has no
        /// setter.
        /// </summary>
        internal int[] byteRange;

        private TimestampSettings timestampSettings;

        private OcspSettings ocspSettings;

        private INodeList3 signatureCollection;

        /// <summary>
        /// Grown by SetSignatureCollection or replaced wholesale by SetSignatureList, then passed
        /// into SigningParameters by Sign.
        /// </summary>
        private System.Collections.Generic.IList<SignatureEntry> signatureList;

        private SignatureData signatureState;

        private DraneZo.Forms.SignatureCustomAppearance customAppearance;
        private SignHash customSignHash;

        /// <summary>
        /// Readonly and set only by the dictionary constructor; while it is null, Verify throws
        /// ArgumentException before doing anything else.
        /// </summary>
        private readonly BorderStyle2 signatureDictionary;

        private bool useLtv;

        private bool avoidEstimatingSignatureLength;

        private int defaultSignatureLength;

        internal Signature(System.IO.Stream stream) : this()
        {
            dataStream = stream;
        }

        /// <summary>
        /// Verification path: it keeps the existing dictionary and engine and derives the signature
        /// context from the dictionary.
        /// </summary>
        internal Signature(BorderStyle2 dictionary, Criteria criteria) : this()
        {
            signatureDictionary = dictionary;
            engine = criteria;
            signatureContext = SignatureFactory.Create(dictionary);
        }

        private bool showProperties = true;
        /// <summary>
        /// Every other constructor chains here, so each instance starts with a default signature
        /// length of 3000 and estimation enabled, and ShowProperties starts true from its field
        /// initializer.
        /// </summary>
        public Signature()
        {
            DefaultSignatureLength = 3000;
            AvoidEstimatingSignatureLength = false;
        }

        /// <summary>
        /// File.ReadAllBytes throws if the path is missing or unreadable, so a bad path fails at
        /// construction rather than at signing.
        /// </summary>
        public Signature(string pfx, string password) : this()
        {
            // The file is read into memory at once, so no file handle stays open. ownsPfxStream
            // marks that this instance created the stream.
            pfxStream = new MemoryStream(File.ReadAllBytes(pfx));
            ownsPfxStream = true;
            pfxPassword = password;
        }

        /// <summary>
        /// The caller keeps ownership of this stream. A seekable stream is rewound so the
        /// certificate is read from its start, while a non-seekable one is read from wherever it
        /// currently is.
        /// </summary>
        public Signature(System.IO.Stream pfx, string password) : this()
        {
            pfxStream = pfx;
            if (pfxStream.CanSeek)
            {
                pfxStream.Seek(0, SeekOrigin.Begin);
            }
            pfxPassword = password;
        }

        internal string GetFieldName()
        {
            return fieldName;
        }

        internal void SetFieldName(string name)
        {
            fieldName = name;
        }

        public DraneZo.Forms.SignatureCustomAppearance CustomAppearance
        {
            get
            {
                return customAppearance;
            }
            set
            {
                customAppearance = value;
            }
        }
        public string Authority
        {
            get
            {
                return authority;
            }
            set
            {
                authority = value;
            }
        }

        public System.DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }

        public string Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }

        public string Reason
        {
            get
            {
                return reason;
            }
            set
            {
                reason = value;
            }
        }

        public string ContactInfo
        {
            get
            {
                return contactInfo;
            }
            set
            {
                contactInfo = value;
            }
        }

        public int[] ByteRange
        {
            get
            {
                return byteRange;
            }
        }

        public TimestampSettings TimestampSettings
        {
            get
            {
                return timestampSettings;
            }
            set
            {
                timestampSettings = value;
            }
        }

        public OcspSettings OcspSettings
        {
            get
            {
                return ocspSettings;
            }
            set
            {
                ocspSettings = value;
            }
        }

        public bool UseLtv
        {
            get
            {
                return useLtv;
            }
            set
            {
                useLtv = value;
            }
        }

        internal System.IO.Stream GetDataStream()
        {
            return dataStream;
        }

        internal void SetDataStream(System.IO.Stream stream)
        {
            dataStream = stream;
        }

        internal System.IO.Stream GetPfxStream()
        {
            return pfxStream;
        }

        internal ISignatureOptions GetSignatureContext()
        {
            return signatureContext;
        }

        internal INodeList3 GetSignatureCollection()
        {
            return signatureCollection;
        }

        /// <summary>
        /// Replaces the stored collection and keeps signatureList in step with it. A null
        /// collection clears the list, while a non-null one appends to any list already present, so
        /// two calls accumulate entries. For example, three items of which one has no stream value
        /// add two entries, or fewer if SignatureEntry.Create returns null for any of them.
        /// </summary>
        internal void SetSignatureCollection(INodeList3 collection)
        {
            BorderStyle2 cert = null;
            if (collection != null)
            {
                if (signatureList == null)
                {
                    signatureList = new System.Collections.Generic.List<SignatureEntry>();
                }
                foreach (IPdfObject item in collection)
                {
                    cert = item.GetStreamValue();
                    if (cert != null)
                    {
                        SignatureEntry entry = SignatureEntry.Create(cert);
                        if (entry != null)
                        {
                            signatureList.Add(entry);
                        }
                    }
                }
            }
            else
            {
                signatureList = null;
            }
            signatureCollection = collection;
        }

        internal System.Collections.Generic.IList<SignatureEntry> GetSignatureList()
        {
            return signatureList;
        }

        internal void SetSignatureList(System.Collections.Generic.IList<SignatureEntry> list)
        {
            signatureList = list;
        }

        internal SignatureData GetSignatureState()
        {
            return signatureState;
        }

        internal void SetSignatureState(SignatureData state)
        {
            signatureState = state;
        }


        public bool AvoidEstimatingSignatureLength
        {
            get
            {
                return avoidEstimatingSignatureLength;
            }
            set
            {
                avoidEstimatingSignatureLength = value;
            }
        }

        public int DefaultSignatureLength
        {
            get
            {
                return defaultSignatureLength;
            }
            set
            {
                defaultSignatureLength = value;
            }
        }

        public DraneZo.Forms.SignHash CustomSignHash
        {
            get
            {
                return customSignHash;
            }
            set
            {
                customSignHash = value;
            }
        }

        /// <summary>
        /// Works only on instances built from a dictionary, because other constructors leave
        /// signatureContext null.
        /// </summary>
        public DraneZo.Security.SignatureAlgorithmInfo GetSignatureAlgorithmInfo()
        {
            return signatureContext.GetAlgorithmInfo();
        }

        /// <summary>
        /// Uses default ValidationOptions and discards the detailed result, keeping only the
        /// boolean.
        /// </summary>
        public bool Verify()
        {
            bool result = Verify(new ValidationOptions(), out _);

            return result;
        }

        /// <summary>
        /// The steps run in this order: dictionary check, sanitizer choice, sanitization, array
        /// lookup, then the engine call. An invalid dictionary therefore raises
        /// SanitizationException before its array is read.
        /// </summary>
        public bool Verify(DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult validationResult)
        {
            IResolver2 sanitizer;

            if (signatureDictionary == null)
            {
                throw new System.ArgumentException(StringTable.GetString(-259499942));
            }
            // The engine must be a PdfSignatureHandler here; the cast throws InvalidCastException
            // otherwise.
            if (((PdfSignatureHandler)engine).GetDocument().GetSettings().EnableSignatureSanitization)
            {
                sanitizer = new SanitizingSignatureProcessor(engine);
            }
            else
            {
                sanitizer = new NoOpSanitizer();
            }
            Sanitize(sanitizer, signatureDictionary);

            if (TryGetSignatureArray(out INodeList3 signatureArray))
            {
                return engine.VerifySignature(signatureContext, signatureArray, options, out validationResult);
            }

            // Reached when the dictionary lacks the entry or it is not an array; the message
            // includes the field name.
            throw new System.ArgumentException(string.Format(StringTable.GetString(-259307012), (object)GetFieldName()));
        }

        /// <summary>
        /// Throws SanitizationException carrying the field name and the sanitizer's message
        /// whenever the result is not valid; a valid result changes nothing here.
        /// </summary>
        private void Sanitize(IResolver2 sanitizer, BorderStyle2 dictionary)
        {
            SanitizationResult result = sanitizer.Resolve(dictionary);

            if (!result.IsValid)
            {
                throw new DraneZo.Sanitization.SanitizationException(string.Format(StringTable.GetString(-259307123), (object)GetFieldName(), (object)result.Message));
            }
        }

        /// <summary>
        /// The stream and password come from the caller rather than from pfxStream and pfxPassword.
        /// An ExternalSignature instance ignores both and signs with its Certificate.
        /// </summary>
        internal void Sign(string fieldName, System.IO.Stream stream, string password)
        {
            ExternalSignature externalSignature = this as ExternalSignature;

            SigningParameters parameters = new SigningParameters(Authority, Date, Location, Reason, ContactInfo, GetSignatureList(), TimestampSettings, OcspSettings, UseLtv, CustomSignHash);

            // The two length settings are not part of the constructor arguments, so they are
            // applied to the parameters separately before the engine call.
            parameters.SetDefaultSignatureLength(DefaultSignatureLength);
            parameters.SetAvoidEstimatingSignatureLength(AvoidEstimatingSignatureLength);

            if (externalSignature != null)
            {
                engine.Sign(fieldName, signatureContext, parameters, externalSignature.Certificate);
                return;
            }
            engine.Sign(fieldName, signatureContext, parameters, stream, password);
        }

        /// <summary>
        /// Passes the name stored by SetFieldName to the engine, so SetFieldName must be called
        /// first.
        /// </summary>
        internal void ApplyFieldName()
        {
            (engine as PdfSignatureHandler).ApplyFieldName(GetFieldName());
        }

        /// <summary>
        /// Returns false with array left null when there is no dictionary, the key is absent, or
        /// its value is not an array; otherwise it returns true with the value from GetNumberValue.
        /// </summary>
        private bool TryGetSignatureArray(out INodeList3 array)
        {
            array = null;
            if (signatureDictionary == null)
            {
                return false;
            }
            if (!signatureDictionary.ContainsKey(StringTable.GetString(-259498118)) || !signatureDictionary[StringTable.GetString(-259498118)].IsArray())
            {
                return false;
            }
            array = signatureDictionary[StringTable.GetString(-259498118)].GetNumberValue();
            return true;
        }

        public bool ShowProperties
        {
            get
            {
                return showProperties;
            }
            set
            {
                showProperties = value;
            }
        }

    }
}
