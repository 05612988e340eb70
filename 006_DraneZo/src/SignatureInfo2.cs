/*
 * Models a signature dictionary entry: field name, field type, handler, timestamp, digest name,
 * appearance and contents. FromDictionary reads these from a dictionary and returns null when a
 * required entry is missing or no handler can be built. ToDictionary writes them into a new
 * PdfDictionary for a document and fills in placeholder appearance and contents for two of the
 * types. CreateHashAlgorithm and GetSignatureSize both test the digest name against
 * LookupStrings.FirstLookupName, so the two ComputeDigest overloads and the size agree on one
 * choice.
 */
using DraneZo;
using DraneZo.Forms;
using System;
using System.Security.Cryptography;
using System.Text;

internal sealed partial class SignatureInfo2
{
    public SignatureInfo2(string fieldName, string fieldType, LayoutConverter handler, string digestName)
    {
        // Each of the four inputs is required: a null or empty string, or a null handler, throws
        // ArgumentException. Timestamp, appearance and contents stay null until set.
        bool flag = string.IsNullOrEmpty(fieldName);
        if (flag)
        {
            throw new ArgumentException(StringTable5.Lookup(-844316556), StringTable5.Lookup(-844316652));
        }
        bool flag2 = string.IsNullOrEmpty(fieldType);
        if (flag2)
        {
            throw new ArgumentException(StringTable5.Lookup(-844316556), StringTable5.Lookup(-844316647));
        }
        bool flag3 = handler == null;
        if (flag3)
        {
            throw new ArgumentException(StringTable5.Lookup(-844316626), StringTable5.Lookup(-844316473));
        }
        bool flag4 = string.IsNullOrEmpty(digestName);
        if (flag4)
        {
            throw new ArgumentException(StringTable5.Lookup(-844316556), StringTable5.Lookup(-844316468));
        }
        this.fieldName = new PdfName(fieldName);
        this.fieldType = new PdfName(fieldType);
        this.handler = handler;
        this.digestName = new PdfName(digestName);
    }
    public INamedValue GetFieldName()
    {
        return this.fieldName;
    }
    public void SetFieldName(INamedValue value)
    {
        this.fieldName = value;
    }
    public INamedValue GetFieldType()
    {
        return this.fieldType;
    }
    public void SetFieldType(INamedValue value)
    {
        this.fieldType = value;
    }
    public LayoutConverter GetHandler()
    {
        return this.handler;
    }
    public void SetHandler(LayoutConverter value)
    {
        this.handler = value;
    }
    public IFlowNode GetTimestamp()
    {
        return this.timestamp;
    }
    public void SetTimestamp(IFlowNode value)
    {
        this.timestamp = value;
    }
    public INamedValue GetDigestName()
    {
        return this.digestName;
    }
    public void SetDigestName(INamedValue value)
    {
        this.digestName = value;
    }
    public ITextRange GetAppearance()
    {
        return this.appearance;
    }
    public void SetAppearance(ITextRange value)
    {
        this.appearance = value;
    }
    public IItemList3 GetContents()
    {
        return this.contents;
    }
    public void SetContents(IItemList3 value)
    {
        this.contents = value;
    }
    public static SignatureInfo2 FromDictionary(INamedNodeCollection dictionary)
    {
        bool flag = dictionary == null;
        SignatureInfo2 result;
        if (flag)
        {
            result = null;
        }
        else
        {
            SignatureInfo2 info = new SignatureInfo2();
            // The field name is optional and stays unset when absent.
            bool flag2 = dictionary.Contains(StringTable5.Lookup(-844737472));
            if (flag2)
            {
                info.SetFieldName(dictionary[StringTable5.Lookup(-844737472)].__n487f7410cdcd3a7db89440b4());
            }
            // Without the type entry, nothing is returned but null, even though the field name may
            // already have been read.
            bool flag3 = !dictionary.Contains(StringTable5.Lookup(-844316463));
            if (flag3)
            {
                result = null;
            }
            else
            {
                info.SetFieldType(dictionary[StringTable5.Lookup(-844316463)].__n487f7410cdcd3a7db89440b4());
                // The handler entry is optional, but when present it is built from the type and
                // its sub-dictionary, and failing to build one makes the whole result null.
                bool flag4 = dictionary.Contains(StringTable5.Lookup(-844355923));
                if (flag4)
                {
                    INamedNodeCollection handlerDictionary = dictionary[StringTable5.Lookup(-844355923)].__n60ce7a6f460d0f6727ed136b();
                    LayoutConverter handler = LayoutConverter.Create(info.GetFieldType(), handlerDictionary);
                    bool flag5 = handler == null;
                    if (flag5)
                    {
                        result = null;
                        return result;
                    }
                    info.SetHandler(handler);
                }
                // This type text selects the extra contents check below.
                string type = info.GetFieldType().ToString();
                bool flag6 = dictionary.Contains(StringTable5.Lookup(-844790597));
                if (flag6)
                {
                    info.SetTimestamp(dictionary[StringTable5.Lookup(-844790597)].__nbad25f458777881a9093bb20());
                }
                bool flag7 = dictionary.Contains(StringTable5.Lookup(-844316437));
                if (flag7)
                {
                    info.SetDigestName(dictionary[StringTable5.Lookup(-844316437)].__n487f7410cdcd3a7db89440b4());
                }
                // Contents are required only when an appearance entry exists and the type is
                // FirstKey or cyme; without an appearance, contents are never read for any type.
                bool flag8 = false;
                bool flag9 = dictionary.Contains(StringTable5.Lookup(-844316424));
                if (flag9)
                {
                    info.SetAppearance(dictionary[StringTable5.Lookup(-844316424)].__n2bc0fb4f47299868cbbc5282());
                    flag8 = true;
                }
                bool flag10 = flag8;
                if (flag10)
                {
                    bool flag11 = type == StringKeys.FirstKey || type == StringKeys.cyme;
                    if (flag11)
                    {
                        bool flag12 = !dictionary.Contains(StringTable5.Lookup(-844316522));
                        if (flag12)
                        {
                            result = null;
                            return result;
                        }
                        info.SetContents(dictionary[StringTable5.Lookup(-844316522)].__n11a3872c28fcfe6b207b95d2());
                    }
                }
                result = info;
            }
        }
        return result;
    }
    public INamedNodeCollection ToDictionary(INodeContainer document)
    {
        // A null document yields null instead of a dictionary.
        bool flag = document == null;
        INamedNodeCollection result;
        if (flag)
        {
            result = null;
        }
        else
        {
            INamedNodeCollection dictionary = new PdfDictionary(document);
            dictionary.Add(StringTable5.Lookup(-844737472), (PdfObject)this.fieldName);
            dictionary.Add(StringTable5.Lookup(-844316463), (PdfObject)this.fieldType);
            string text = this.fieldType.ToString();
            string digest = this.digestName.ToString();
            // Every type except cyme writes the converted handler, so a non-null handler is needed
            // for those types.
            bool flag2 = text != StringKeys.cyme;
            if (flag2)
            {
                dictionary.Add(StringTable5.Lookup(-844355923), (PdfObject)this.handler.Convert(document, null));
            }
            // For cyme, FirstKey and FourthKey, a document that is a SignatureFieldInfo is itself
            // stored as this instance's timestamp and written out. Any other document adds no
            // timestamp entry.
            bool flag3 = text == StringKeys.cyme || text == StringKeys.FirstKey || text == StringKeys.FourthKey;
            if (flag3)
            {
                SignatureFieldInfo field = document as SignatureFieldInfo;
                bool flag4 = field != null;
                if (flag4)
                {
                    this.timestamp = field;
                    dictionary.Add(StringTable5.Lookup(-844790597), (PdfObject)this.timestamp);
                }
            }
            dictionary.Add(StringTable5.Lookup(-844316437), (PdfObject)this.digestName);
            // For FirstKey and cyme, the appearance is replaced by a placeholder made by
            // formatting zero with the looked-up format plus 16 when the digest name is
            // FirstLookupName, or plus 20 otherwise. This instance keeps that new value.
            bool flag5 = text == StringKeys.FirstKey || text == StringKeys.cyme;
            if (flag5)
            {
                string placeholder;
                bool flag6 = digest == LookupStrings.FirstLookupName;
                if (flag6)
                {
                    placeholder = 0.ToString(StringTable5.Lookup(-844728932) + 16.ToString());
                }
                else
                {
                    placeholder = 0.ToString(StringTable5.Lookup(-844728932) + 20.ToString());
                }
                this.appearance = new PdfString(document, placeholder, true);
            }
            // The appearance is added for every type, with whatever value the field holds at this
            // point.
            dictionary.Add(StringTable5.Lookup(-844316424), (PdfObject)this.appearance);
            // Both contents entries are identical strings built from the same prefix, the type
            // text and the same suffix.
            bool flag7 = text == StringKeys.FirstKey || text == StringKeys.cyme;
            if (flag7)
            {
                dictionary.Add(StringTable5.Lookup(-844316522), (PdfObject)new PdfArray2(document, new PdfObject[]
                {
                    new PdfString(document, StringTable5.Lookup(-844909489) + text + StringTable5.Lookup(-844316511)),
                    new PdfString(document, StringTable5.Lookup(-844909489) + text + StringTable5.Lookup(-844316511))
                }));
            }
            result = dictionary;
        }
        return result;
    }
    private static HashAlgorithm CreateHashAlgorithm(string name)
    {
        // Only FirstLookupName selects DigestHelper2's default algorithm; any other name,
        // including an unrecognized one, falls back to its Sha1 algorithm.
        if (name == LookupStrings.FirstLookupName)
        {
            return DigestHelper2.GetDefaultHashAlgorithm();
        }
        return DigestHelper2.GetHashAlgorithm(DigestHashAlgorithm.Sha1);
    }
    private static string ToHexString(byte[] data)
    {
        // Reserves two characters per byte and formats each byte with the looked-up format string;
        // an empty array gives an empty string.
        StringBuilder stringBuilder = new StringBuilder(data.Length * 2);
        foreach (byte b in data)
        {
            stringBuilder.AppendFormat(StringTable5.Lookup(-844724343), b);
        }
        return stringBuilder.ToString();
    }
    public string ComputeDigest(IItemList3 items)
    {
        HashAlgorithm hashAlgorithm = SignatureInfo2.CreateHashAlgorithm(this.digestName.ToString());
        byte[] array = new byte[0];
        // Each item's text is hashed on its own as ASCII, and that result replaces the previous
        // one. The returned string therefore comes from the last item with non-empty text: for
        // items "a", "", "b" it is the digest of "b". With no such item, it is built from an empty
        // array.
        foreach (PdfObject item in items)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(item.ToString());
            bool flag = bytes.Length == 0;
            if (!flag)
            {
                array = hashAlgorithm.ComputeHash(bytes);
            }
        }
        return SignatureInfo2.ToHexString(array);
    }
    public string ComputeDigest(byte[] data)
    {
        DocMdpSignatureInfo docMdp = null;
        HashAlgorithm hashAlgorithm = SignatureInfo2.CreateHashAlgorithm(this.digestName.ToString());
        // Only a DocMdpSignatureInfo handler produces a digest; any other handler, or none, leaves
        // the array empty.
        DocMdpSignatureInfo candidate = this.handler as DocMdpSignatureInfo;
        bool flag = candidate != null;
        if (flag)
        {
            docMdp = candidate;
        }
        byte[] array = new byte[0];
        bool flag2 = docMdp != null;
        if (flag2)
        {
            // The three listed permission values all hash the whole input the same way; any other
            // value leaves the array empty.
            switch ((DocMDPAccessPermissions)docMdp.GetPermissions().__n707023625ae1641da180be23())
            {
                case DocMDPAccessPermissions.NoChanges:
                    {
                        array = hashAlgorithm.ComputeHash(data);
                        break;
                    }
                case DocMDPAccessPermissions.FillingInForms:
                    {
                        array = hashAlgorithm.ComputeHash(data);
                        break;
                    }
                case DocMDPAccessPermissions.AnnotationModification:
                    {
                        array = hashAlgorithm.ComputeHash(data);
                        break;
                    }
            }
        }
        return SignatureInfo2.ToHexString(array);
    }
    public int GetSignatureSize()
    {
        // Uses the same test as CreateHashAlgorithm: 34 for FirstLookupName, 42 for any other
        // digest name.
        return (this.digestName.ToString() == LookupStrings.FirstLookupName) ? 34 : 42;
    }


    private INamedValue fieldName;


    private INamedValue fieldType;


    private LayoutConverter handler;


    /// <summary>
    /// Set directly, or replaced by ToDictionary when the document is a SignatureFieldInfo.
    /// </summary>
    private IFlowNode timestamp;


    private INamedValue digestName;


    private ITextRange appearance;


    private IItemList3 contents;

}
