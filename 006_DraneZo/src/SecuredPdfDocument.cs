/*
 * Wraps one underlying document object, held in `document`, that is built from a file name, a
 * stream, a password, certificate options or a bare version, and adds saving, signing, signature
 * checking and encryption on top of it. Each constructor first sets `document` through one of the
 * Open/Save overloads or the factory, then calls Initialize. Signing makes two passes over the
 * saved bytes. A trial signature sizes a contents placeholder, the document is saved again,
 * byte-range numbers are patched into the written bytes in place, and the real signature over the
 * bytes outside the placeholder is written into it. Outlines and metadata are built on first use
 * and cached in fields.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using DraneZo;
using DraneZo.Security;

#pragma warning disable
/// <summary>
/// Every member reads through `document`, so any member other than a constructor assumes one has
/// already been created.
/// </summary>
internal sealed class SecuredPdfDocument : IPdfDocument, IDisposable
{
    /// <summary>
    /// Cached by GetOutlines on its first call; ResetPageCache sets it back to null so the next
    /// call rebuilds it.
    /// </summary>
    private IElementNode outlines;
    /// <summary>
    /// Each Open/Save overload that takes a file name or stream disposes the current value before
    /// assigning a new one; Dispose releases it.
    /// </summary>
    private IDocumentSaver document;
    /// <summary>
    /// Filled by the first GetMetadata call and reused afterwards; ResetPageCache does not clear
    /// it.
    /// </summary>
    private IMetadata metadata;
    /// <summary>
    /// Created in Initialize with a reference to this instance and handed out unchanged by
    /// GetAttachments.
    /// </summary>
    private ReferenceCounter attachments;
    internal NameRegistry pendingState = new NameRegistry();
    /// <summary>
    /// Save(string) creates the document from the file name; Initialize must come second because it
    /// reads the document's form.
    /// </summary>
    public SecuredPdfDocument(string fileName)
    {
        Save(fileName);
        Initialize();
    }
    /// <summary>
    /// Same pattern as the other constructors: replace `document`, then Initialize.
    /// </summary>
    public SecuredPdfDocument(string fileName, CertificateEncryptionOptions options)
    {
        Open(fileName, options);
        Initialize();
    }
    /// <summary>
    /// isManagedStream and options are passed unchanged to the factory through Open.
    /// </summary>
    public SecuredPdfDocument(Stream input, bool isManagedStream, CertificateEncryptionOptions options)
    {
        Open(input, isManagedStream, options);
        Initialize();
    }
    public SecuredPdfDocument(Stream input, CertificateEncryptionOptions options)
    {
        Open(input, options);
        Initialize();
    }
    public SecuredPdfDocument(string fileName, string password)
    {
        Save(fileName, password, null);
        Initialize();
    }
    public SecuredPdfDocument(string fileName, string password, ICustomSecurityHandler customHandler)
    {
        Save(fileName, password, customHandler);
        Initialize();
    }
    public SecuredPdfDocument(Stream input, string password, ICustomSecurityHandler customHandler)
    {
        Save(input, password, customHandler);
        Initialize();
    }
    public SecuredPdfDocument(Stream input, bool isManagedStream)
    {
        Open(input, isManagedStream);
        Initialize();
    }
    public SecuredPdfDocument(Stream input)
    {
        Save(input);
        Initialize();
    }
    public SecuredPdfDocument(Stream input, string password, bool isManagedStream, ICustomSecurityHandler customHandler)
    {
        Open(input, password, isManagedStream, customHandler);
        Initialize();
    }
    /// <summary>
    /// Creates a fresh document for the given version instead of loading one. The document must
    /// exist before InitializeMetadata and GetOutlines run, because both read through it;
    /// Initialize runs last, as in every constructor.
    /// </summary>
    public SecuredPdfDocument(PdfVersion version, string keywords, string author, string title)
    {
        if (document != null)
        {
            document.Dispose();
        }
        document = PdfObjectFactory.CreateDocument(version);
        InitializeMetadata(version, keywords, author, title);
        // Calling GetOutlines here also builds and caches the outlines field before Initialize
        // runs.
        GetOutlines().SetFlags(1);
        Initialize();
    }
    /// <summary>
    /// Stores this instance in the form's property table under a fixed key only when that slot is
    /// empty, so an existing entry is left in place. Then it creates a new attachments counter
    /// bound to this instance. Each constructor calls this once, after `document` is set.
    /// </summary>
    private void Initialize()
    {
        if (GetForms().GetProperties()[StringDecoder2.GetString(1581146909)] == null)
        {
            GetForms().GetProperties()[StringDecoder2.GetString(1581146909)] = this;
        }
        attachments = new ReferenceCounter(this);
    }
    /// <summary>
    /// Both timestamps use the local DateTime.Now for every version. Keywords, comment, author and
    /// title are written only below v_2_0; for 2.0 and later those arguments are ignored. The cast
    /// inside the branch expects GetMetadata to return a CacheEntryAdapter, otherwise it throws
    /// InvalidCastException.
    /// </summary>
    private void InitializeMetadata(PdfVersion version, string keywords, string author, string title)
    {
        GetMetadata().SetCreatedOn(DateTime.Now);
        GetMetadata().SetModifiedOn(DateTime.Now);
        if (version < PdfVersion.v_2_0)
        {
            GetMetadata().SetKeywords(keywords);
            ((CacheEntryAdapter)GetMetadata()).SetCommentRaw(StringDecoder2.GetString(1580271762));
            GetMetadata().SetAuthor(author);
            GetMetadata().SetTitle(title);
        }
    }
    /// <summary>
    /// Runs before each stream or file save. When the DocumentData enabled flag is on, it returns
    /// at once and the encryption entry stays. When the flag is off, it removes the owner entry
    /// under the same key that EncryptDocument uses for its encrypt reference. If that entry holds
    /// a reference, the referenced object is first taken out of the cursor, because after
    /// RemoveChild it can no longer be reached through the owner.
    /// </summary>
    private void RemoveEncryptEntry()
    {
        if (document.GetNativeDocument().DocumentData().IsEnabled())
        {
            return;
        }

        if (document.GetNativeDocument().GetOwner().ContainsKey(StringDecoder2.GetString(1581150246)))
        {
            if (document.GetNativeDocument().GetOwner()[StringDecoder2.GetString(1581150246)].GetWav() != null)
            {
                document.GetNativeDocument().GetCursor().Remove4(document.GetNativeDocument().GetOwner()[StringDecoder2.GetString(1581150246)].GetWav());
            }

            document.GetNativeDocument().GetOwner().RemoveChild(StringDecoder2.GetString(1581150246));
        }
    }
    /// <summary>
    /// Passes null options to the overload below.
    /// </summary>
    public void SaveAs(Stream output)
    {
        SaveAs(output, null);
    }
    public Task SaveAsync(Stream output, CancellationToken cancellationToken)
    {
        return SaveAsync(output, null, cancellationToken);
    }
    /// <summary>
    /// ReleaseUnused and RemoveEncryptEntry run before Save so that their changes are part of the
    /// written output. After the save, the form's layout is set again from the native handle's
    /// form, the same object GetForms returns.
    /// </summary>
    public void SaveAs(Stream output, DraneZo.SaveOptions options)
    {
        ResourceCache5.GetInstance(GetForms()).ReleaseUnused();
        RemoveEncryptEntry();

        document.Save(output, options);

        GetForms().SetLayout(document.GetNativeHandle().AcroForm().GetLayout());

    }

    /// <summary>
    /// Cancellation is checked once before any change, so a token that is already cancelled leaves
    /// the document untouched; later cancellation is left to document.SaveAsync. Because of
    /// ConfigureAwait(false), the layout update after the await can run on a thread-pool thread.
    /// </summary>
    public async Task SaveAsync(Stream output, DraneZo.SaveOptions options, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        ResourceCache5.GetInstance(GetForms()).ReleaseUnused();
        RemoveEncryptEntry();

        await document.SaveAsync(output, options, cancellationToken).ConfigureAwait(false);

        GetForms().SetLayout(document.GetNativeHandle().AcroForm().GetLayout());
    }
    /// <summary>
    /// Joins the document bytes covered by a byte-range array of start/length pairs. The first loop
    /// checks every pair against the read stream's length and keeps the running total within both
    /// that length and int.MaxValue before anything is allocated. The second loop copies each block
    /// back to back. Example: [0, 100, 150, 50] on a 200-byte document yields 150 bytes, offsets
    /// 0–99 and then 150–199. Because pairCount rounds down, an odd last element is ignored.
    /// </summary>
    private byte[] ReadByteRange(IMutableNodeList byteRange)
    {
        long documentLength = document.GetNativeDocument().OpenReadStream().Length;
        int pairCount = byteRange.GetCount() / 2;
        long total = 0;
        for (int i = 0; i < pairCount; i++)
        {
            int start = byteRange[2 * i].GetSm().IntValue();
            int length = byteRange[2 * i + 1].GetSm().IntValue();
            // The sum is taken in long so that a start and length near int.MaxValue cannot wrap
            // around and slip past the bound.
            if (start < 0 || length < 0 || (long)start + length > documentLength)
            {
                throw new ArgumentOutOfRangeException(nameof(byteRange));
            }
            total += length;
            // Overlapping or repeated pairs can each pass the check above, so the total is bounded
            // separately before `new byte[total]` is allocated.
            if (total > documentLength || total > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException(nameof(byteRange));
            }
        }
        byte[] buffer = new byte[total];
        int offset = 0;
        for (int i = 0; i < pairCount; i++)
        {
            int length = byteRange[2 * i + 1].GetSm().IntValue();
            // The source offset comes from the pair, and the destination offset grows by each
            // length, so the blocks end up contiguous in the buffer.
            document.GetNativeDocument().ReadBlock(buffer, byteRange[2 * i].GetSm().IntValue(), offset, length);
            offset += length;
        }
        return buffer;
    }
    /// <summary>
    /// Null options throw ArgumentException before any reading. A bad range makes ReadByteRange
    /// throw ArgumentOutOfRangeException. Otherwise the verdict and result come entirely from
    /// options.ValidateSignature.
    /// </summary>
    public bool ValidateSignature(ISignatureOptions options, IMutableNodeList byteRange, ValidationOptions validationOptions, out ValidationResult result)
    {
        if (options == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581116734));
        }
        byte[] signedBytes = ReadByteRange(byteRange);
        return options.ValidateSignature(signedBytes, validationOptions, out result);
    }
    /// <summary>
    /// Same as the overload above, except that the supplied certificate is passed through to the
    /// options' check.
    /// </summary>
    public bool ValidateSignature(ISignatureOptions options, X509Certificate2 certificate, IMutableNodeList byteRange, ValidationOptions validationOptions, out ValidationResult result)
    {
        if (options == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581116734));
        }
        byte[] signedBytes = ReadByteRange(byteRange);
        return options.ValidateSignature(signedBytes, certificate, validationOptions, out result);
    }
    /// <summary>
    /// Reads from start in 1024-byte blocks, appends them as ASCII, and after each block searches
    /// the whole text gathered so far, so a match that crosses a block boundary is still found. It
    /// returns start + index; for example, start 500 with the match at index 37 gives 537. A match
    /// at index 0 returns start, exactly like no match, and callers test for a miss by comparing
    /// the result with the start they passed.
    /// </summary>
    private int FindOffset(Stream stream, int start, string pattern)
    {
        stream.Seek(start, SeekOrigin.Begin);
        byte[] buffer = new byte[1024];
        StringBuilder stringBuilder = new StringBuilder();
        int read;
        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
        {
            // Only the bytes filled by this read are appended, so a short final read adds no
            // bytes from an earlier block.
            stringBuilder.Append(Encoding.ASCII.GetString(buffer, 0, read));
            int index = stringBuilder.ToString().IndexOf(pattern);
            if (index > 0)
            {
                return start + index;
            }
        }
        return start;
    }
    /// <summary>
    /// Finds the contents entry after start, then the opening delimiter after it (contentsStart)
    /// and the closing delimiter (contentsEnd). The returned range leaves out both delimiters and
    /// everything between them. Example: contentsStart 1000, contentsEnd 9001, stream length 12000
    /// gives [0, 1000, 9002, 2998], and 9002 + 2998 = 12000.
    /// </summary>
    private int[] WriteByteRange(Stream stream, int start, bool fillContents)
    {
        int contentsStart = FindOffset(stream, start, string.Format(StringDecoder2.GetString(1580293588), StringDecoder2.GetString(1580249440)));
        contentsStart = FindOffset(stream, contentsStart, StringDecoder2.GetString(1580706448));
        int contentsEnd = FindOffset(stream, contentsStart, StringDecoder2.GetString(1580706472));
        // Overwrites exactly contentsLength − 1 bytes, from contentsStart + 1 up to contentsEnd −
        // 1, with the first byte of the fill string; the delimiters themselves are not touched.
        if (fillContents)
        {
            int contentsLength = contentsEnd - contentsStart;
            stream.Seek(contentsStart + 1, SeekOrigin.Begin);
            for (int i = 0; i < contentsLength - 1; i++)
            {
                stream.Write(Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706923)), 0, 1);
            }
        }
        // Element 0 stays 0 and is not written. Elements 1, 2 and 3 are written in that order,
        // each at the next marker found after the previous one. Since FindOffset ignores a match
        // at index 0, searching again from the last marker's offset moves on to the following
        // marker.
        start = FindOffset(stream, start, StringDecoder2.GetString(1581116865));
        stream.Seek(start, SeekOrigin.Begin);
        int[] byteRange = new int[4];
        byteRange[1] = contentsStart;
        byteRange[2] = contentsEnd + 1;
        byteRange[3] = (int)stream.Length - byteRange[2];
        // Each write is exactly 12 bytes: the prefix followed by the number left-aligned and
        // space-padded to 11 characters. The width does not depend on the digit count, so no later
        // byte in the file moves.
        stream.Write(Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706615) + byteRange[1].ToString().PadRight(11)), 0, 12);
        start = FindOffset(stream, start, StringDecoder2.GetString(1581116865));
        stream.Seek(start, SeekOrigin.Begin);
        stream.Write(Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706615) + byteRange[2].ToString().PadRight(11)), 0, 12);
        start = FindOffset(stream, start, StringDecoder2.GetString(1581116865));
        stream.Seek(start, SeekOrigin.Begin);
        stream.Write(Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706615) + byteRange[3].ToString().PadRight(11)), 0, 12);
        return byteRange;
    }
    /// <summary>
    /// A certificate object stands in for certificateStream and password, which are passed as null.
    /// </summary>
    public void SignDocument(string fieldName, ISignatureOptions options, SigningRequest request, X509Certificate2 certificate)
    {
        Sign(fieldName, options, request, null, null, certificate);
    }
    /// <summary>
    /// Signs the named field in place in the saved stream. The field must be in the form's fields
    /// array; a missing array or field throws PdfException. The order is fixed: add validation
    /// data, save, read the bytes, size the placeholder, let PrepareSignatureField save again and
    /// return the byte range, sign the bytes outside the placeholder, then write the signature into
    /// it. Offsets and ranges are valid only for the bytes written by that second save.
    /// </summary>
    internal void Sign(string fieldName, ISignatureOptions options, SigningRequest request, Stream certificateStream, string password, X509Certificate2 certificate)
    {
        IStreamObject fields = document.GetNativeHandle().AcroForm().GetSibling()
            .GetChild(StringDecoder2.GetString(1581156606));
        if (fields == null || fields.GetSdl() == null)
        {
            throw new PdfException(StringDecoder2.GetString(1581116882));
        }
        if (!TryFindSignatureField(fields.GetSdl(), fieldName, out var field))
        {
            throw new PdfException(string.Format(StringDecoder2.GetString(1581116840), (object)fieldName));
        }
        bool hasCertificate = certificate != null;
        // Validation data is added before the first save, so it is part of the bytes that get
        // measured and signed.
        if (request.GetValidateOnSign())
        {
            AddValidationData(options, request, certificateStream, password, certificate);
        }
        // The hash setting goes onto options before both the trial and the real signature, so both
        // are produced the same way.
        if (request.GetSignHash() != null)
        {
            options.SetSignHash(request.GetSignHash());
        }
        SaveAs();

        document.GetNativeDocument().OpenReadStream().Flush();

        byte[] data = ReadAllBytes();
        int contentsLength;
        // With a sign hash or a certificate and a cancel-requested request, the size comes from
        // GetTimeoutMs and no trial signature is made. Otherwise a trial signature's half-length
        // is doubled, which gives back its string length. Example: a trial string of 8000
        // characters gives 4000, then 8000.
        if (request.GetSignHash() != null || hasCertificate)
        {
            if (!request.IsCancelRequested())
            {
                contentsLength = EstimateSignatureLength(data, hasCertificate, options, request, certificateStream, password, certificate);
                contentsLength *= 2;
            }
            else
            {
                contentsLength = request.GetTimeoutMs();
            }
        }
        else
        {
            contentsLength = EstimateSignatureLength(data, hasCertificate, options, request, certificateStream, password, certificate);
            contentsLength *= 2;
        }
        int[] byteRange = PrepareSignatureField(data, contentsLength, hasCertificate, field, options, request, certificateStream, password, certificate, out var fieldOffset);
        GC.Collect();
        // The signed bytes are the first range from offset 0 followed by the second range from
        // byteRange[2]; the placeholder between them is skipped.
        byte[] signedBytes = new byte[byteRange[1] + byteRange[3]];
        document.GetNativeDocument().OpenReadStream().Seek(0L, SeekOrigin.Begin);
        document.GetNativeDocument().OpenReadStream().Read(signedBytes, 0, byteRange[1]);
        document.GetNativeDocument().OpenReadStream().Seek(byteRange[2], SeekOrigin.Begin);
        document.GetNativeDocument().OpenReadStream().Read(signedBytes, byteRange[1], byteRange[3]);
        string signature = CreateSignature(options, request, certificateStream, password, certificate, signedBytes);

        int signatureLength = signature.Length / 2;
        // Only the path where the size came from the request is checked afterwards. There, a
        // longer result raises SignatureLengthMismatchException carrying the measured half-length.
        if (request.GetSignHash() != null && request.IsCancelRequested() && signatureLength > contentsLength)
        {
            throw new SignatureLengthMismatchException(signatureLength);
        }
        // Finds the contents opening delimiter again from fieldOffset, using the same two searches
        // as WriteByteRange. The signature is written starting one byte after it, so a shorter
        // signature leaves the rest of the placeholder bytes as they were.
        int contentsOffset = FindOffset(document.GetNativeDocument().OpenReadStream(), fieldOffset,
            string.Format(StringDecoder2.GetString(1580293588), StringDecoder2.GetString(1580249440)));
        contentsOffset = FindOffset(document.GetNativeDocument().OpenReadStream(), contentsOffset, StringDecoder2.GetString(1580706448));
        document.GetNativeDocument().OpenReadStream().Seek(contentsOffset + 1, SeekOrigin.Begin);
        document.GetNativeDocument().OpenReadStream()
            .Write(Encoding.ASCII.GetBytes(signature), 0, signature.Length);
        // Flushes and rewinds so that later readers of the stream start at offset 0.
        document.GetNativeDocument().OpenReadStream().Flush();
        document.GetNativeDocument().OpenReadStream().Seek(0L, SeekOrigin.Begin);
    }
    /// <summary>
    /// Picks the Sign overload in three tiers. With OCSP or timestamp settings, it uses the
    /// overloads that carry both. Otherwise, when the DocumentData flag is on, it uses the
    /// overloads with null settings and a trailing true. Otherwise it uses the plain overloads.
    /// Within each tier, a non-null certificate takes precedence over certificateStream and
    /// password.
    /// </summary>
    private string CreateSignature(ISignatureOptions options, SigningRequest request, Stream certificateStream, string password, X509Certificate2 certificate, byte[] data)
    {
        bool hasCertificate = certificate != null;
        if (request.GetOcspSettings() != null || request.GetTimestampSettings() != null)
        {
            if (!hasCertificate)
            {
                return options.Sign(data, certificateStream, password, request.GetOcspSettings(), request.GetTimestampSettings());
            }
            return options.Sign(data, certificate, request.GetOcspSettings(), request.GetTimestampSettings());
        }
        string signature;
        if (document.GetNativeDocument().DocumentData().IsEnabled())
        {
            signature = hasCertificate ? options.Sign(data, certificate, (OcspSettings)null, (TimestampSettings)null, true) : options.Sign(data, certificateStream, password, (OcspSettings)null, (TimestampSettings)null, true);
        }
        else
        {
            signature = hasCertificate ? options.Sign(data, certificate) : options.Sign(data, certificateStream, password);
        }

        return signature;
    }
    /// <summary>
    /// Returns the first entry whose dictionary has a name entry whose read-back text equals
    /// fieldName exactly (ordinal, case-sensitive). Entries that are not dictionaries or have no
    /// name entry are skipped. With no match, field stays null and the result is false.
    /// </summary>
    private bool TryFindSignatureField(IMutableNodeList fields, string fieldName, out IStreamObject field)
    {
        field = null;
        foreach (IStreamObject item in fields.GetSdl())
        {
            INamedValueMap dictionary = item.AsDictionary();
            if (dictionary == null || dictionary[StringDecoder2.GetString(1580565898)] == null ||
                dictionary[StringDecoder2.GetString(1580565898)].GetEpg().ReadLine() != fieldName)
            {
                continue;
            }
            field = item;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Gets data lists from options, wrapping the certificate's raw bytes in a MemoryStream when a
    /// certificate object is given. With OCSP settings, certs[0] holds responses and certs[1]
    /// certificates; without them, certs[0] holds certificates. Each byte array becomes a stream
    /// object wrapped by CreateDictionaryWithParent using the cursor's GetStart value and 0. A key
    /// is set only for a non-empty list, and the dictionary is attached to the form host only if it
    /// got a key.
    /// </summary>
    private void AddValidationData(ISignatureOptions options, SigningRequest request, Stream certificateStream, string password, X509Certificate2 certificate)
    {
        bool hasCertificate = certificate != null;
        IList<List<byte[]>> certs = options.FetchOcspResponses(hasCertificate ? new MemoryStream(certificate.RawData) : certificateStream, password, request.GetOcspSettings());

        DocumentContext context = document.GetNativeHandle().AcroForm();
        INamedValueMap validationData = new DictionaryNode(context);
        List<byte[]> certificates;
        if (request.GetOcspSettings() != null)
        {
            IMutableNodeList responses = PdfObjectFactory.CreateArray(context);
            foreach (byte[] item in certs[0])
            {
                PdfStream stream = PdfObjectFactory.CreateStreamFromBytes(context, ObjectKind3.Stream, item);
                IChannelState reference = PdfObjectFactory.CreateDictionaryWithParent(context, GetIdGenerator().GetStart(), 0, (IStreamObject)stream);
                responses.Add((IStreamObject)reference);
            }

            if (certs[0].Count > 0)
                validationData.SetChild(StringDecoder2.GetString(1581116508), (IStreamObject)responses);
            certificates = certs[1];
        }
        else
        {
            certificates = certs[0];
        }

        IMutableNodeList certificateArray = PdfObjectFactory.CreateArray(context);
        foreach (byte[] item in certificates)
        {
            PdfStream stream = PdfObjectFactory.CreateStreamFromBytes(context, ObjectKind3.Stream, item);
            IChannelState reference = PdfObjectFactory.CreateDictionaryWithParent(context, GetIdGenerator().GetStart(), 0, (IStreamObject)stream);
            certificateArray.Add((IStreamObject)reference);
        }
        if (certificates.Count > 0)
        {
            validationData.SetChild(StringDecoder2.GetString(1581116496), (IStreamObject)certificateArray);
        }
        if (validationData.GetKeys().Count > 0)
        {
            document.GetNativeHandle().AcroForm().GetHost()
                .SetChild(StringDecoder2.GetString(1581116516), (IStreamObject)validationData);
        }

    }
    /// <summary>
    /// Sizes the buffer from the read stream's length, rewinds, and fills it with one Read call.
    /// </summary>
    private byte[] ReadAllBytes()
    {
        byte[] buffer = new byte[document.GetNativeDocument().OpenReadStream().Length];
        document.GetNativeDocument().OpenReadStream().Seek(0L, SeekOrigin.Begin);
        document.GetNativeDocument().OpenReadStream().Read(buffer, 0, buffer.Length);
        return buffer;
    }
    /// <summary>
    /// Makes a throwaway signature over the bytes as they are before signing, only to measure it,
    /// and returns half its string length. The overload choice matches CreateSignature, except that
    /// the OCSP/timestamp branch passes an explicit trailing false.
    /// </summary>
    private int EstimateSignatureLength(byte[] data, bool hasCertificate, ISignatureOptions options, SigningRequest request, Stream certificateStream, string password, X509Certificate2 certificate)
    {
        string signature = string.Empty;
        if (request.GetOcspSettings() != null || request.GetTimestampSettings() != null)
        {
            signature = (hasCertificate ? options.Sign(data, certificate, request.GetOcspSettings(), request.GetTimestampSettings(), false) : options.Sign(data, certificateStream, password, request.GetOcspSettings(), request.GetTimestampSettings(), false));
            return signature.Length / 2;
        }
        if (document.GetNativeDocument().DocumentData().IsEnabled())
        {
            signature = (hasCertificate
                ? options.Sign(data, certificate, (OcspSettings)null, (TimestampSettings)null, true)
                : options.Sign(data, certificateStream, password, (OcspSettings)null, (TimestampSettings)null, true));
        }
        else
        {
            signature = (hasCertificate ? options.Sign(data, certificate) : options.Sign(data, certificateStream, password));
        }

        return signature.Length / 2;
    }
    /// <summary>
    /// Builds the signature dictionary, links it to the field, saves, and then patches offsets into
    /// the saved bytes. In this method, "timestamp-only" means timestamp settings with neither a
    /// certificate stream nor a certificate. Such a request gets fixed values for the first two
    /// entries, an extra numeric zero entry, and no signing time; other requests take the second
    /// entry from options.GetContactInfo().
    /// </summary>
    private int[] PrepareSignatureField(byte[] data, int contentsLength, bool hasCertificate, IStreamObject field, ISignatureOptions options, SigningRequest request, Stream certificateStream, string password, X509Certificate2 certificate, out int fieldOffset)
    {
        DocumentContext context = document.GetNativeHandle().AcroForm();
        INamedValueMap fieldDictionary = field.AsDictionary();
        INamedValueMap signature = new DictionaryNode(context);
        signature.SetStyle(field as IChannelState);

        if (request.GetTimestampSettings() != null && certificateStream == null && certificate == null)
        {
            signature.SetChild(StringDecoder2.GetString(1580725613), new PathReference(StringDecoder2.GetString(1581116542)));
            signature.SetChild(StringDecoder2.GetString(1581116427), new PathReference(StringDecoder2.GetString(1581116443)));
        }
        else
        {
            signature.SetChild(StringDecoder2.GetString(1580725613), new PathReference(StringDecoder2.GetString(1581216438)));
            signature.SetChild(StringDecoder2.GetString(1581116427), new PathReference(options.GetContactInfo()));
        }

        signature.SetChild(StringDecoder2.GetString(1580232699), new PathReference(options.GetReason()));
        if (request.GetTimestampSettings() != null && certificateStream == null && certificate == null)
        {
            signature.SetChild(StringDecoder2.GetString(1580565914), new NumericValue4(0d));
        }
        // The signer name, reason, location and contact entries are each added only when the
        // request value is non-null and non-empty.
        if (request.GetSignerName() != null && request.GetSignerName() != string.Empty)
        {
            signature.SetChild(StringDecoder2.GetString(1580722739), new EncodedText2(context, request.GetSignerName()));
        }

        // DateTime.MinValue means no signing time, and a timestamp-only request skips it even when
        // a time is set.
        if (request.GetSigningTime() != DateTime.MinValue)
        {
            if (request.GetTimestampSettings() == null || certificateStream != null || certificate != null)
            {
                string signingTime = CommonHelpers.FormatPdfDate(request.GetSigningTime());
                signature.SetChild(StringDecoder2.GetString(1580565970), new EncodedText2(context, signingTime));
            }
        }

        if (request.GetReason() != null && request.GetReason() != string.Empty)
        {
            signature.SetChild(StringDecoder2.GetString(1580458221), new EncodedText2(context, request.GetReason()));
        }

        if (request.GetLocation() != null && request.GetLocation() != string.Empty)
        {
            signature.SetChild(StringDecoder2.GetString(1581116452), new EncodedText2(context, request.GetLocation()));
        }

        if (request.GetContactInfo() != null && request.GetContactInfo() != string.Empty)
        {
            signature.SetChild(StringDecoder2.GetString(1581116475), new EncodedText2(context, request.GetContactInfo()));
        }

        // When LTV is off, the raw certificate bytes are stored as a string with each byte mapped
        // to the char of the same value, so every byte from 0 to 255 maps one-to-one.
        if (!options.IsLtvEnabled())
        {
            StringBuilder stringBuilder = new StringBuilder();
            if (!hasCertificate)
            {
                foreach (byte value in new CertificateHolder(certificateStream, password).Chain[0].GetRawCertData())
                {
                    stringBuilder.Append((char)value);
                }
            }
            else
            {
                foreach (byte value in certificate.GetRawCertData())
                {
                    stringBuilder.Append((char)value);
                }
            }

            signature.SetChild(StringDecoder2.GetString(1581116613), new EncodedText2(context, stringBuilder.ToString(), true));
        }

        // The placeholder is contentsLength '\0' characters. Its size caps how much signature text
        // can later be written over it in place.
        signature.SetChild(StringDecoder2.GetString(1580249440), new EncodedText2(context, new string('\0', contentsLength), true));
        // Four slots: a numeric 0 followed by three copies of the same text value. WriteByteRange
        // leaves element 0 at 0 and writes only the other three.
        signature.SetChild(StringDecoder2.GetString(1581150510), new JsonArrayNode(context, new IStreamObject[] { new NumericValue4(0d), new EncodedText2(context, StringDecoder2.GetString(1581116638)),
            new EncodedText2(context, StringDecoder2.GetString(1581116638)), new EncodedText2(context, StringDecoder2.GetString(1581116638)) }));
        // Each chain entry becomes a dictionary; null results are skipped. Entries whose contents
        // equal LayoutKeys.SecondKey also get a parameter dictionary listing this field's name,
        // stored as an indirect object on the field with AddChild if the key exists and SetChild
        // if not. A reference built from item.GetReference() is set on the entry.
        if (request.GetChainCertificates() != null && request.GetChainCertificates().Count > 0)
        {
            IMutableNodeList references;
            if (signature.ContainsKey(StringDecoder2.GetString(1581116649)))
            {
                references = signature[StringDecoder2.GetString(1581116649)].GetSdl();
            }
            else
            {
                references = new JsonArrayNode(context);
            }

            foreach (SignatureDictionary item in request.GetChainCertificates())
            {
                INamedValueMap reference = item.ToDictionary(context);
                if (reference != null)
                {
                    if (item.GetContents().ToString() == LayoutKeys.SecondKey)
                    {
                        INamedValueMap transformParameters = new DictionaryNode(context);
                        transformParameters.SetChild(StringDecoder2.GetString(1580725613), new PathReference(StringDecoder2.GetString(1581116665)));
                        transformParameters.SetChild(StringDecoder2.GetString(1581208669), new PathReference(KindNames4.DefaultName));
                        JsonArrayNode fieldNames = new JsonArrayNode(context);
                        if (fieldNames.GetCount() == 0)
                        {
                            fieldNames.Add(fieldDictionary[StringDecoder2.GetString(1580565898)]);
                        }

                        transformParameters.SetChild(StringDecoder2.GetString(1581156606), fieldNames);
                        IChannelState lockReference = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetCursor().GetStart(), 0, transformParameters);
                        if (fieldDictionary.ContainsKey(StringDecoder2.GetString(1581090927)))
                        {
                            fieldDictionary.AddChild(StringDecoder2.GetString(1581090927), lockReference);
                        }
                        else
                        {
                            fieldDictionary.SetChild(StringDecoder2.GetString(1581090927), lockReference);
                        }

                        INamedValueMap parameters = item.GetReference().CreateDictionary(context, fieldNames);
                        IChannelState parametersReference = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetCursor().GetStart(), 0, parameters);
                        reference.SetChild(StringDecoder2.GetString(1581116554), parametersReference);
                    }

                    references.Add((IStreamObject)reference);
                }
            }

            if (signature.ContainsKey(StringDecoder2.GetString(1581116649)))
            {
                signature.AddChild(StringDecoder2.GetString(1581116649), (IStreamObject)references);
            }
            else
            {
                signature.SetChild(StringDecoder2.GetString(1581116649), (IStreamObject)references);
            }
        }
        // The signature dictionary becomes an indirect object added to the field;
        // RemoveSignatureValue later removes this same key.
        IChannelState signatureReference = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetCursor().GetStart(), 0, (IStreamObject)signature);
        fieldDictionary.AddChild(StringDecoder2.GetString(1580565914), (IStreamObject)signatureReference);

        // Entries with LayoutKeys.FirstKey contents are bound under that text to the signature
        // reference, but only when the form context is a DocumentNode.
        if (request.GetChainCertificates() != null && request.GetChainCertificates().Count > 0)
        {
            foreach (SignatureDictionary item in request.GetChainCertificates())
            {
                if (item.GetContents().ToString() == LayoutKeys.FirstKey)
                {
                    DocumentNode node = context as DocumentNode;
                    if (node != null)
                    {
                        node.Bind(item.GetContents().ToString(), signatureReference);
                    }
                }
            }
        }

        // The second save gives the signature object a real position in the file. fieldOffset is
        // its cross-reference offset, and every later search starts there.
        SaveAs();
        document.GetNativeDocument().OpenReadStream().Flush();
        document.GetNativeDocument().OpenReadStream().Position = 0L;
        fieldOffset = (int)signatureReference.GetXrefEntry().GetOffset();

        // Patches digests. FirstKey entries digest the bytes as they were before signing;
        // SecondKey entries whose reference is a FieldDescriptor5 digest its handler. For a
        // non-empty digest, it looks for digest.Length / 2 repeated units between the delimiters.
        // Example: a 64-character digest looks for 32 units.
        if (request.GetChainCertificates() != null && request.GetChainCertificates().Count > 0)
        {
            Stream stream = document.GetNativeDocument().OpenReadStream();
            foreach (SignatureDictionary item in request.GetChainCertificates())
            {
                string digest = string.Empty;
                if (item.GetContents().ToString() == LayoutKeys.FirstKey)
                {
                    digest = item.ComputeDigest(data);
                }
                else if (item.GetContents().ToString() == LayoutKeys.SecondKey)
                {
                    FieldDescriptor5 descriptor = item.GetReference() as FieldDescriptor5;
                    if (descriptor != null)
                    {
                        digest = item.ComputeDigest(descriptor.GetHandler());
                    }
                }

                if (!string.IsNullOrEmpty(digest))
                {
                    string placeholder = string.Empty;
                    for (int i = 0; i < digest.Length / 2; i++)
                    {
                        placeholder += StringDecoder2.GetString(1581116560);
                    }

                    int digestOffset = FindOffset(stream, fieldOffset,
                        StringDecoder2.GetString(1580706448) + placeholder + StringDecoder2.GetString(1580706472));
                    // A result equal to fieldOffset means not found, and that entry is then left
                    // unpatched.
                    if (digestOffset != fieldOffset)
                    {
                        stream.Seek(digestOffset + 1, SeekOrigin.Begin);
                        stream.Write(Encoding.ASCII.GetBytes(digest), 0, digest.Length);
                        // The marker is overwritten twice: first the first occurrence with
                        // digestOffset, then the next with the signature length. Each write is
                        // prefix + value padded to marker.Length − 1, the same width as the
                        // marker. Because the first occurrence is gone after the first write, the
                        // second search from fieldOffset finds the next one.
                        string marker = StringDecoder2.GetString(1581116587) + item.GetContents() + StringDecoder2.GetString(1581116600);
                        int markerOffset = FindOffset(stream, fieldOffset, marker);
                        if (markerOffset != fieldOffset)
                        {
                            stream.Seek(markerOffset, SeekOrigin.Begin);
                            stream.Write(
                                Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706615) + digestOffset.ToString().PadRight(marker.Length - 1)),
                                0, marker.Length);
                            int signatureLength = item.GetSignatureLength();
                            markerOffset = FindOffset(stream, fieldOffset, marker);
                            stream.Seek(markerOffset, SeekOrigin.Begin);
                            stream.Write(
                                Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706615) + signatureLength.ToString().PadRight(marker.Length - 1)),
                                0, marker.Length);
                        }
                    }
                }
            }
        }

        // The contents are filled only when the DocumentData flag is on; the byte range is
        // computed either way.
        return WriteByteRange(document.GetNativeDocument().OpenReadStream(), fieldOffset,
            document.GetNativeDocument().DocumentData().IsEnabled());
    }
    /// <summary>
    /// The certificate comes from certificateStream and password; the certificate object argument
    /// is null.
    /// </summary>
    public void SignDocument(string fieldName, ISignatureOptions options, SigningRequest request, Stream certificateStream, string password)
    {
        Sign(fieldName, options, request, certificateStream, password, null);
    }
    /// <summary>
    /// Removes the signature reference from the first field whose name matches exactly and whose
    /// value under that key is an IChannelState, then stops. With no match nothing changes; a
    /// missing fields array throws PdfException.
    /// </summary>
    internal void RemoveSignatureValue(string fieldName)
    {
        IStreamObject fields = document.GetNativeHandle().AcroForm().GetSibling()
            .GetChild(StringDecoder2.GetString(1581156606));
        if (fields == null || fields.GetSdl() == null)
        {
            throw new PdfException(StringDecoder2.GetString(1581117261));
        }
        foreach (IStreamObject item in fields.GetSdl())
        {
            INamedValueMap dictionary = item.AsDictionary();
            if (dictionary != null && dictionary[StringDecoder2.GetString(1580565898)] != null &&
                dictionary[StringDecoder2.GetString(1580565898)].GetEpg().ReadLine() == fieldName &&
                dictionary.ContainsKey(StringDecoder2.GetString(1580565914)) &&
                dictionary.GetChild(StringDecoder2.GetString(1580565914)) is IChannelState)
            {
                dictionary.RemoveChild(StringDecoder2.GetString(1580565914));
                break;
            }
        }
    }
    /// <summary>
    /// Re-encrypts without PDF 2.0 mode, a custom handler or recipients; ChangePasswords calls it.
    /// </summary>
    private void EncryptDocument(string userPassword, string ownerPassword, EncryptionLevel permissions, CryptoAlgorithm algorithm)
    {
        EncryptDocument(userPassword, ownerPassword, permissions, algorithm, false, null, null);
    }
    /// <summary>
    /// Refuses when the cursor's document is locked. When GetVersion is within epsilon of 2, it
    /// requires usePdf20 and rejects both RC4 algorithms with DeprecatedFeatureException. It then
    /// turns optimization off and builds the encrypt dictionary: from the certificate encryptor
    /// when recipients are given, from the custom-handler factory for Custom, otherwise from the
    /// algorithm factory.
    /// </summary>
    public void EncryptDocument(string userPassword, string ownerPassword, EncryptionLevel permissions, CryptoAlgorithm algorithm, bool usePdf20, ICustomSecurityHandler customHandler,
        IList<X509Certificate2> recipients)
    {
        if (document.GetNativeHandle().GetCursor().GetDocument() != null &&
            document.GetNativeHandle().GetCursor().GetDocument().IsLocked())
        {
            throw new PdfException(StringDecoder2.GetString(1581117199));
        }

        if (CommonHelpers.IsWithinEpsilon(GetVersion(), 2d))
        {
            if (!usePdf20)
            {
                throw new DeprecatedFeatureException(StringDecoder2.GetString(1581117388));
            }

            if (algorithm == CryptoAlgorithm.RC4x40 || algorithm == CryptoAlgorithm.RC4x128)
            {
                throw new DeprecatedFeatureException(StringDecoder2.GetString(1581117429));
            }
        }
        SetOptimized(false);
        byte[] documentId = null;
        // documentId stays null for AESx256; other algorithms read it from the first element of an
        // array entry on the owner.
        if (algorithm != CryptoAlgorithm.AESx256)
        {
            EncryptionHandler2.EnsureDefaultRecipients(document.GetNativeDocument().GetOwner());

            documentId = PdfUtility.ToByteArray(document.GetNativeDocument().GetOwner().GetChild(StringDecoder2.GetString(1580231791)).GetSdl()[0]
                .GetEpg().ReadLine());
        }

        CertificateEncryptionOptions certOptions = null;
        INamedValueMap encryptDictionary;
        if (recipients != null)
        {
            CertificateEncryptor encryptor = new CertificateEncryptor();
            encryptDictionary = encryptor.CreateEncryptionDictionary(document.GetNativeDocument(), permissions, algorithm, recipients);
            certOptions = encryptor.GetEncryptionOptions();
        }
        else
        {
            encryptDictionary = (algorithm == CryptoAlgorithm.Custom ? SecurityHandlerFactory.CreateHandler(document.GetNativeDocument(), documentId, customHandler) : SecurityHandlerFactory.CreateHandler(document.GetNativeDocument(), documentId, algorithm, usePdf20))
                .BuildEncryptDictionary(userPassword, ownerPassword, permissions, algorithm);
        }

        // The dictionary is stored as an indirect object under the owner key that
        // RemoveEncryptEntry strips. It is added before authentication, so it is already present
        // if either PdfException below is thrown.
        IChannelState encryptReference = PdfObjectFactory.CreateDictionaryWithParent(document.GetNativeDocument(), document.GetNativeDocument().GetCursor().GetStart(), 0, encryptDictionary);
        document.GetNativeDocument().GetOwner().AddChild(StringDecoder2.GetString(1581150246), encryptReference);

        ISecurityHandler handler;
        // Authenticates with the user password, passing certificate options when recipients
        // produced them, else the custom handler, else neither. A null handler throws
        // PdfException; otherwise the handler stores the password and is enabled.
        if (document.GetNativeDocument() is PdfDocument2 nativeDocument)
        {
            if (recipients != null && certOptions != null)
            {
                handler = nativeDocument.Authenticate(userPassword, customHandler, certOptions);
            }
            else if (customHandler != null)
            {
                handler = nativeDocument.Authenticate(userPassword, customHandler, null);
            }
            else
            {
                handler = nativeDocument.Authenticate(userPassword, null, null);
            }

            if (handler == null)
            {
                throw new PdfException(StringDecoder2.GetString(1581117041));
            }

            handler.SetPassword(userPassword);
            handler.SetIsEnabled(true);
        }
        else
        {
            throw new PdfException(StringDecoder2.GetString(1581117012));
        }
    }
    /// <summary>
    /// Needs existing encryption and an owner password that validates; either failure throws
    /// ConfigurationException. It then re-encrypts with the new passwords while keeping the current
    /// permissions and algorithm.
    /// </summary>
    public void ChangePasswords(string ownerPassword, string newUserPassword, string newOwnerPassword)
    {
        if (document.GetNativeDocument().GetEncryption() == null)
        {
            throw new ConfigurationException(StringDecoder2.GetString(1581116969));
        }

        if (!document.GetNativeDocument().DocumentData().ValidatePassword(ownerPassword))
        {
            throw new ConfigurationException(StringDecoder2.GetString(1581117183));
        }

        EncryptDocument(newUserPassword, newOwnerPassword, document.GetNativeDocument().DocumentData().GetPermissions()
            .GetValue(),
            document.GetNativeDocument().DocumentData().GetCryptoAlgorithm());
    }
    /// <summary>
    /// With the DocumentData flag off, later stream and file saves strip the encrypt entry, and
    /// signing uses the plain Sign overloads without filling the contents.
    /// </summary>
    public void Optimize()
    {
        document.GetNativeDocument().DocumentData().SetIsEnabled(false);
    }
    /// <summary>
    /// Builds the document from the input stream, disposing any previous one first; the Open and
    /// Save overloads below that take a stream or file name follow the same dispose-then-create
    /// steps.
    /// </summary>
    public void Save(Stream input)
    {
        if (document != null)
        {
            document.Dispose();
        }

        document = PdfObjectFactory.CreateDocument(input);
    }
    public void Open(Stream input, CertificateEncryptionOptions options)
    {
        if (document != null)
        {
            document.Dispose();
        }

        document = PdfObjectFactory.CreateDocument(input, options);
    }
    public void Open(Stream input, bool isManagedStream)
    {
        if (document != null)
        {
            document.Dispose();
        }

        document = PdfObjectFactory.CreateDocument(input, isManagedStream);
    }
    public void Open(Stream input, bool isManagedStream, CertificateEncryptionOptions options)
    {
        if (document != null)
        {
            document.Dispose();
        }

        document = PdfObjectFactory.CreateDocument(input, isManagedStream, options);
    }
    public void Save(Stream input, string password, ICustomSecurityHandler customHandler)
    {
        if (document != null)
        {
            document.Dispose();
        }

        document = PdfObjectFactory.CreateDocument(input, password, customHandler);
    }
    public void Open(Stream input, string password, bool isManagedStream, ICustomSecurityHandler customHandler)
    {
        if (document != null)
        {
            document.Dispose();
        }

        document = PdfObjectFactory.CreateDocument(input, password, isManagedStream, customHandler);
    }
    /// <summary>
    /// Returns the counter created in Initialize.
    /// </summary>
    public ReferenceCounter GetAttachments()
    {
        return attachments;
    }
    public void Save(string fileName)
    {
        if (document != null)
        {
            document.Dispose();
        }

        document = PdfObjectFactory.CreateDocument(fileName);
    }
    public void Open(string fileName, CertificateEncryptionOptions options)
    {
        if (document != null)
        {
            document.Dispose();
        }

        document = PdfObjectFactory.CreateDocument(fileName, options);
    }
    public void Save(string fileName, string password, ICustomSecurityHandler customHandler)
    {
        if (document != null)
        {
            document.Dispose();
        }

        document = PdfObjectFactory.CreateDocument(fileName, password, customHandler);
    }
    /// <summary>
    /// Passes null options; Sign and PrepareSignatureField save through this overload.
    /// </summary>
    public void SaveAs()
    {
        SaveAs((DraneZo.SaveOptions)null);
    }
    /// <summary>
    /// Unlike the stream and file overloads, this one does not call RemoveEncryptEntry, and it
    /// throws InvalidOperationException when no document exists.
    /// </summary>
    public void SaveAs(DraneZo.SaveOptions options)
    {
        if (document == null)
            throw new InvalidOperationException(StringDecoder2.GetString(1581115732));

        ResourceCache5.GetInstance(GetForms()).ReleaseUnused();

        document.Save(options);
    }
    /// <summary>
    /// Returns the underlying task directly; the resource release happens synchronously before it.
    /// </summary>
    public Task SaveAsync(DraneZo.SaveOptions options, CancellationToken cancellationToken)
    {
        if (document == null)
            throw new InvalidOperationException(StringDecoder2.GetString(1581115732));

        ResourceCache5.GetInstance(GetForms()).ReleaseUnused();

        return document.SaveAsync(options, cancellationToken);
    }

    public void SaveAs(string outputFile)
    {
        SaveAs(outputFile, null);
    }
    public Task SaveAsync(string outputFile, CancellationToken cancellationToken)
    {
        return SaveAsync(outputFile, null, cancellationToken);
    }
    /// <summary>
    /// Releases unused resources and strips the encrypt entry before writing to the file.
    /// </summary>
    public void SaveAs(string outputFile, SaveOptions options)
    {
        ResourceCache5.GetInstance(GetForms()).ReleaseUnused();
        RemoveEncryptEntry();
        document.Save(outputFile, options);
    }

    /// <summary>
    /// Both preparation steps run synchronously before the save task is returned.
    /// </summary>
    public Task SaveAsync(string outputFile, SaveOptions options, CancellationToken cancellationToken)
    {
        ResourceCache5.GetInstance(GetForms()).ReleaseUnused();

        RemoveEncryptEntry();
        return document.SaveAsync(outputFile, options, cancellationToken);
    }
    /// <summary>
    /// Attaches a new empty dictionary to the form dictionary under a fixed key.
    /// </summary>
    public void AddEmptyDictionary()
    {
        INamedValueMap dictionary = new DictionaryNode(GetForms());
        GetForms().AsDictionary().SetChild(StringDecoder2.GetString(1581167608),
            (IStreamObject)dictionary);
    }
    /// <summary>
    /// Returns the underlying document object itself, not a copy.
    /// </summary>
    public IDocumentSaver GetAnnotations()
    {
        return document;
    }
    /// <summary>
    /// Not cached: each call goes through the native handle, so it follows the current document
    /// after an Open or Save overload replaces it.
    /// </summary>
    public IDocumentNode GetForms()
    {
        return document.GetNativeHandle().AcroForm();
    }
    /// <summary>
    /// If the native handle is not an IDataStreamSource, the `as` cast yields null and the call
    /// throws NullReferenceException.
    /// </summary>
    public INamedValueMap GetDocumentRoot()
    {
        return ((document.GetNativeHandle() as IDataStreamSource).GetOwner());
    }
    /// <summary>
    /// On the first call it reads the root entry. When HasOsu is true, the entry is deep-copied
    /// with GraphCloner into a new indirect object, inserted into the cursor, put in place of the
    /// root entry, and used. Otherwise the entry's own reference is used. The wrapper is cached
    /// until ResetPageCache.
    /// </summary>
    public ITreeNavigator GetOutlines()
    {
        if (outlines == null)
        {
            INamedValueMap root = GetForms().GetRoot().AsDictionary();
            IChannelState outlinesReference = null;
            IStreamObject entry = root.GetChild(StringDecoder2.GetString(1580717382));
            if (entry.HasOsu())
            {
                GraphCloner cloner = new GraphCloner(GetForms());
                IChannelState copy = PdfObjectFactory.CreateDictionaryWithParent(GetForms(),
                    GetForms().GetCursor().GetStart(), 0,
                    cloner.Copy(entry));
                GetForms().GetCursor().Insert(copy);
                root.RemoveChild(StringDecoder2.GetString(1580717382));
                root.SetChild(StringDecoder2.GetString(1580717382), (IStreamObject)copy);
                outlinesReference = copy;
            }
            else
            {
                outlinesReference = entry.GetWav();
            }

            outlines = PdfObjectFactory.CreateFormField(outlinesReference);
        }

        return outlines;
    }
    /// <summary>
    /// When SecurityKey is null, it first creates an empty dictionary as an indirect object and
    /// installs it with SetInfo, so the wrapper has something to read and write. The wrapper is
    /// then cached.
    /// </summary>
    public IMetadata GetMetadata()
    {
        if (metadata == null)
        {
            if (document.GetNativeHandle().SecurityKey() == null)
            {
                DocumentContext context = document.GetNativeDocument();
                IChannelState infoReference = PdfObjectFactory.CreateDictionaryWithParent(context, document.GetNativeHandle().GetCursor().GetStart(), 0, PdfObjectFactory.CreateStreamDictionary(context, null));
                document.GetNativeHandle().SetInfo(infoReference);
            }
            metadata = PdfObjectFactory.CreateFileSpecification(document.GetNativeHandle());
        }
        return metadata;
    }
    /// <summary>
    /// The result comes straight from the native handle's IsModified.
    /// </summary>
    public bool IsEncrypted()
    {
        return document.GetNativeHandle().IsModified();
    }
    public void SetOptimized(bool value)
    {
        document.GetNativeHandle().SetOptimized(value);
    }
    /// <summary>
    /// EncryptDocument compares this value with 2 to choose its 2.0 rules.
    /// </summary>
    public double GetVersion()
    {
        return document.GetNativeHandle().Zoom();
    }
    public IMutableNodeList GetSignatures()
    {
        return document.GetNativeHandle().Contents();
    }
    /// <summary>
    /// Clears only the outline cache; metadata stays cached.
    /// </summary>
    internal void ResetPageCache()
    {
        outlines = null;
    }
    /// <summary>
    /// Returns null when there is no document or native document; otherwise it returns the write
    /// stream, while signing works through OpenReadStream.
    /// </summary>
    public Stream GetStream()
    {
        if (document == null || document.GetNativeDocument() == null)
        {
            return null;
        }
        return document.GetNativeDocument().OpenWriteStream();
    }
    /// <summary>
    /// Disposes only the underlying document; the field keeps its reference afterwards.
    /// </summary>
    public void Dispose()
    {
        if (document != null)
        {
            document.Dispose();
        }
    }
    /// <summary>
    /// Its GetStart value supplies the object numbers that AddValidationData uses for new indirect
    /// objects.
    /// </summary>
    public IDocumentCursor GetIdGenerator()
    {
        return document.GetNativeHandle().GetCursor();
    }
}
