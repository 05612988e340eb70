/// <summary>
/// Reads the digital signatures kept in a compound storage. Both constructors settle the encryption
/// context and immediately call LoadSignatures. That method walks each stream of the signature
/// substorage, parses a certificate and signing details from its text, and adds a DigitalSignature
/// marked valid only if both parses succeed. VerifyEntries checks each child of a node by reading
/// the part it names, rebuilding the signed content and verifying the stored digest. HasSignatures
/// is a static test on a context's root storage.
/// </summary>
internal sealed class DigitalSignatureLoader : SignatureLoaderBase
{
    public DigitalSignatureLoader(global::System.IO.Stream stream)
    {
        EncryptionContext context = new EncryptionContext(stream);
        this.context = context;
        this.LoadSignatures();
    }

    public DigitalSignatureLoader(EncryptionContext context)
    {
        this.context = context;
        this.LoadSignatures();
    }

    protected override bool VerifyEntries(Node node)
    {
        bool result;
        foreach (NamedValueNode entry in node.GetChildren())
        {
            try
            {
                // An exception anywhere in reading the part, building the certificate or decoding
                // the base64 digest makes the whole check return false. The first digest that
                // fails also returns false, and a node with no children passes.
                byte[] xmlBuf = this.ReadPartBytes(entry.GetAttributeValue(StringTable.GetString(-301379897)));
                SignedContent contents = BuildSignedContent(entry);
                SigningCertificate remoteCert = SigningCertificate.Create(xmlBuf, contents);
                byte[] digestValue = global::System.Convert.FromBase64String(entry[StringTable.GetString(-301380035)].GetText());
                bool flag = !VerifyDigest(remoteCert, digestValue);
                if (flag)
                {
                    result = false;
                    return result;
                }
            }
            catch
            {
                result = false;
                return result;
            }
        }
        result = true;
        return result;
    }

    protected override bool LoadSignatures()
    {
        // Without the signature substorage no signatures are added, and the method still returns
        // true.
        CompoundStorage storage = this.context.GetRootStorage().GetSubStorage(StringTable.GetString(-301380061));
        if (storage != null)
        {
            foreach (string text in storage.Keys)
            {
                bool flag = true;
                SigningCertificate remoteCert = null;
                string text2 = this.ReadAllText(storage.GetStream(text));
                bool flag2 = text2 != null;
                if (flag2)
                {
                    bool flag3 = !TryReadCertificate(text2, out remoteCert);
                    if (flag3)
                    {
                        flag = false;
                    }
                    // A failed parse only clears the validity flag; the signature is still added
                    // to the list.
                    bool flag4 = !TryReadSignatureInfo(text2, out string authorAndPublishTime, out global::System.DateTime signTime, out global::Aspose.Cells.DigitalSignatures.XAdESType xadesType);
                    if (flag4)
                    {
                        flag = false;
                    }
                    global::Aspose.Cells.DigitalSignatures.DigitalSignature signature = new global::Aspose.Cells.DigitalSignatures.DigitalSignature(remoteCert, authorAndPublishTime, signTime, flag);
                    signature.SetXAdESType(xadesType);
                    GetSignatures().Add(signature);
                }
            }
        }
        // The context is cleared once loading ends, so the loader keeps no reference to the
        // storage afterwards.
        this.context = null;
        return true;
    }

    private byte[] ReadPartBytes(string partUri)
    {
        // The part URI must contain '?'. The text before it is split on '/', empty segments are
        // dropped, and each remaining segment is unescaped and mapped to a storage name. For
        // '/a/b?x', 'a' is opened as a substorage and 'b' as the stream. A URI without '?' makes
        // Substring throw.
        string[] resList = partUri.Substring(0, partUri.IndexOf('?')).Split(new char[]
        {
            '/'
        });
        global::System.Collections.ArrayList arrayList = new global::System.Collections.ArrayList();
        foreach (string value in resList)
        {
            bool flag = value.Length != 0;
            if (flag)
            {
                string text = value;
                text = PartNameCodec.Unescape(text);
                arrayList.Add(PartNameCodec.ToStorageName(text));
            }
        }
        int count = arrayList.Count;
        CompoundStorage storage = this.context.GetRootStorage();
        for (int i = 0; i < count - 1; i++)
        {
            storage = storage.GetSubStorage((string)arrayList[i]);
        }
        string text2 = (string)arrayList[count - 1];
        global::System.IO.MemoryStream memoryStream = storage.GetStream(text2);
        memoryStream.Position = 0L;
        byte[] buffer;
        // Parts whose stored name marks them as compressed are decompressed before the bytes are
        // copied out. Others are read from position 0 as stored.
        if (PartNameCodec.IsCompressed(text2))
        {
            global::System.IO.MemoryStream memoryStream2 = PartNameCodec.Decompress(memoryStream);
            buffer = new byte[memoryStream2.Length];
            memoryStream2.Read(buffer, 0, buffer.Length);
            memoryStream2.Close();
        }
        else
        {
            buffer = new byte[memoryStream.Length];
            memoryStream.Read(buffer, 0, buffer.Length);
        }
        return buffer;
    }

    private string ReadAllText(global::System.IO.Stream stream)
    {
        return new global::System.IO.StreamReader(stream).ReadToEnd();
    }

    internal static bool HasSignatures(EncryptionContext context)
    {
        CompoundStorage storage = context.GetRootStorage();
        // Either the specific root entry or a non-empty signature substorage counts as having
        // signatures.
        bool flag = storage.ContainsKey(StringTable.GetString(-301380074));
        bool result;
        if (flag)
        {
            result = true;
        }
        else
        {
            CompoundStorage digitalSignatureCollection = storage.GetSubStorage(StringTable.GetString(-301380061));
            bool flag2 = digitalSignatureCollection != null && digitalSignatureCollection.Count > 0;
            result = flag2;
        }
        return result;
    }

    private EncryptionContext context;
}
