/*
 * Holds the entries T, R, Length, Filter, V, P and O, and converts them both ways. FromDictionary
 * reads a map into a new instance and returns null when a required entry is absent; ToDictionary
 * writes the fields into a DictionaryNode and fills some entries from the context. The string form
 * of contents, compared with LayoutKeys, decides which optional entries are written or required.
 * subFilter, compared with ConfigKeys.FirstKey, picks the digest algorithm, the placeholder width
 * and the signature length.
 */
using System;
using System.Security.Cryptography;
using System.Text;

internal sealed partial class SignatureDictionary
{
    private INamedValue filter;

    /// <summary>
    /// All four arguments are required: a null or empty name, or a null factory, throws
    /// ArgumentException before any field is set. The names are stored wrapped in PathReference.
    /// </summary>
    public SignatureDictionary(string filterName, string contentsName, ElementFactory6 referenceFactory, string subFilterName)
    {
        if (string.IsNullOrEmpty(filterName))
        {
            throw new ArgumentException(string.Format("{0} cannot be a null.", "type"), "name");
        }

        if (string.IsNullOrEmpty(contentsName))
        {
            throw new ArgumentException(string.Format("{0} cannot be a null.", "name"), "endCharacters");
        }

        if (referenceFactory == null)
        {
            throw new ArgumentException(string.Format("{0} cannot be a null.", "filter"), "divId");
        }

        if (string.IsNullOrEmpty(subFilterName))
        {
            throw new ArgumentException(string.Format("{0} cannot be a null.", "version"), "algorithm");
        }

        filter = new PathReference(filterName);
        contents = new PathReference(contentsName);
        reference = referenceFactory;
        subFilter = new PathReference(subFilterName);
    }

    public INamedValue GetFilter()
    {
        return filter;
    }

    public void SetFilter(INamedValue value)
    {
        filter = value;
    }

    public INamedValue GetContents()
    {
        return contents;
    }

    public void SetContents(INamedValue value)
    {
        contents = value;
    }

    public ElementFactory6 GetReference()
    {
        return reference;
    }

    public void SetReference(ElementFactory6 value)
    {
        reference = value;
    }

    public IChannelState GetDigestInfo()
    {
        return digestInfo;
    }

    public void SetDigestInfo(IChannelState value)
    {
        digestInfo = value;
    }

    public INamedValue GetSubFilter()
    {
        return subFilter;
    }

    public void SetSubFilter(INamedValue value)
    {
        subFilter = value;
    }

    public ITextCursor GetPlaceholder()
    {
        return placeholder;
    }

    public void SetPlaceholder(ITextCursor value)
    {
        placeholder = value;
    }

    public IMutableNodeList GetDataObjects()
    {
        return dataObjects;
    }

    public void SetDataObjects(IMutableNodeList value)
    {
        dataObjects = value;
    }

    /// <summary>
    /// Returns null for a null map, a missing R entry or a Length entry the factory cannot build.
    /// It also returns null when P is present, R names the first or third layout key, and O is
    /// missing. T, Filter and V are optional and leave their fields unset.
    /// </summary>
    public static SignatureDictionary FromDictionary(INamedValueMap a)
    {
        if (a == null)
        {
            return null;
        }

        var encryption = new SignatureDictionary();
        if (a.ContainsKey("T"))
        {
            encryption.SetFilter(a["T"].GetYuv());
        }

        if (!a.ContainsKey("R"))
        {
            return null;
        }

        // R must be read before Length, because ElementFactory6.Create receives the contents
        // value.
        encryption.SetContents(a["R"].GetYuv());
        if (a.ContainsKey("Length"))
        {
            INamedValueMap lengthMap = a["Length"].ToDictionary();
            ElementFactory6 factory = ElementFactory6.Create(encryption.GetContents(), lengthMap);
            if (factory == null)
            {
                return null;
            }

            encryption.SetReference(factory);
        }

        var release = encryption.GetContents().ToString();
        if (a.ContainsKey("Filter"))
        {
            encryption.SetDigestInfo(a["Filter"].GetWav());
        }

        if (a.ContainsKey("V"))
        {
            encryption.SetSubFilter(a["V"].GetYuv());
        }

        var stopReading = false;
        if (a.ContainsKey("P"))
        {
            encryption.SetPlaceholder(a["P"].GetEpg());
            stopReading = true;
        }

        // O is required only when P is present and the contents are one of these two keys; in
        // every other case it is ignored.
        if (stopReading)
        {
            if (release == LayoutKeys.FirstKey || release == LayoutKeys.ThirdKey)
            {
                if (!a.ContainsKey("O"))
                {
                    return null;
                }

                encryption.SetDataObjects(a["O"].GetSdl());
            }
        }

        return encryption;
    }

    /// <summary>
    /// Builds a new DictionaryNode in context a, and returns null for a null a. As a side effect it
    /// also overwrites digestInfo and, for two contents keys, placeholder.
    /// </summary>
    public INamedValueMap ToDictionary(DocumentContext a)
    {
        if (a == null)
        {
            return null;
        }

        INamedValueMap dictionary = new DictionaryNode(a);
        dictionary.SetChild("T", filter);
        dictionary.SetChild("R", contents);
        var num = contents.ToString();
        var std = subFilter?.ToString();
        // Length is omitted for the third layout key and whenever no reference is set.
        if (num != LayoutKeys.ThirdKey && reference != null)
        {
            dictionary.SetChild("Length", reference.ToDictionary(a, null));
        }

        if (num == LayoutKeys.ThirdKey || num == LayoutKeys.FirstKey || num == LayoutKeys.FourthKey)
        {
            // Filter is written only when the context is itself a DocumentNode, and that node also
            // becomes the stored digestInfo.
            DocumentNode node = a as DocumentNode;
            if (node != null)
            {
                digestInfo = node;
                dictionary.SetChild("Filter", digestInfo);
            }
        }

        // V and P are set even when their field is null.
        dictionary.SetChild("V", subFilter);
        if (num == LayoutKeys.FirstKey || num == LayoutKeys.ThirdKey)
        {
            int num2;
            string text;
            // The placeholder is zero formatted as hex, padded to 16 digits for the first config
            // key and to 20 otherwise; for example, format x16 gives sixteen zeros.
            if (std == ConfigKeys.FirstKey)
            {
                num2 = 0;
                text = num2.ToString("x" + 16.ToString());
            }
            else
            {
                num2 = 0;
                text = num2.ToString("x" + 20.ToString());
            }

            placeholder = new EncodedText2(a, text, true);
        }

        dictionary.SetChild("P", placeholder);
        if (num == LayoutKeys.FirstKey || num == LayoutKeys.ThirdKey)
        {
            // Both array elements carry the same text, built from the contents string.
            dictionary.SetChild("O", new JsonArrayNode(a, new IStreamObject[] { new EncodedText2(a, "Owner Password " + num + " Characters"), new EncodedText2(a, "Owner Password " + num + " Characters") }));
        }

        return dictionary;
    }

    /// <summary>
    /// ConfigKeys.FirstKey selects the library's default algorithm; any other value, including
    /// null, selects SHA-1.
    /// </summary>
    private static HashAlgorithm CreateDigest(string name)
    {
        if (name == ConfigKeys.FirstKey)
        {
            return DigestAlgorithms.CreateDefaultHashAlgorithm();
        }

        return DigestAlgorithms.CreateHashAlgorithm(DraneZo.DigestHashAlgorithm.Sha1);
    }

    /// <summary>
    /// Writes two lowercase hex digits per byte, so an empty array gives an empty string.
    /// </summary>
    private static string ToHexString(byte[] data)
    {
        var text = new StringBuilder(data.Length * 2);
        foreach (var b in data)
        {
            text.AppendFormat("{0:x2}", b);
        }

        return text.ToString();
    }

    /// <summary>
    /// Each item's text is hashed on its own and replaces the previous hash. The result is
    /// therefore the hash of the last item with non-empty ASCII text, or an empty string if there
    /// is none.
    /// </summary>
    public string ComputeDigest(IMutableNodeList items)
    {
        using (var messageDigest = CreateDigest(subFilter?.ToString()))
        {
            byte[] array = new byte[0];
            foreach (IStreamObject item in items)
            {
                var bytes = Encoding.ASCII.GetBytes(item.ToString());
                if (bytes.Length != 0)
                {
                    array = messageDigest.ComputeHash(bytes);
                }
            }

            return ToHexString(array);
        }
    }

    /// <summary>
    /// Hashes data only when reference is a DocMdpSignature whose permission code is NoChanges,
    /// FillingInForms or AnnotationModification. Any other case returns an empty string.
    /// </summary>
    public string ComputeDigest(byte[] data)
    {
        using (var messageDigest = CreateDigest(subFilter?.ToString()))
        {
            DocMdpSignature docMdp = reference as DocMdpSignature;
            byte[] array = new byte[0];
            if (docMdp != null)
            {
                switch ((DraneZo.Forms.DocMDPAccessPermissions)docMdp.GetPermissions().GetCode())
                {
                    case DraneZo.Forms.DocMDPAccessPermissions.NoChanges:
                        array = messageDigest.ComputeHash(data);
                        break;
                    case DraneZo.Forms.DocMDPAccessPermissions.FillingInForms:
                        array = messageDigest.ComputeHash(data);
                        break;
                    case DraneZo.Forms.DocMDPAccessPermissions.AnnotationModification:
                        array = messageDigest.ComputeHash(data);
                        break;
                }
            }

            return ToHexString(array);
        }
    }

    /// <summary>
    /// Returns 34 for the first config key and 42 for any other sub filter, including null.
    /// </summary>
    public int GetSignatureLength()
    {
        int result;
        if (subFilter?.ToString() == ConfigKeys.FirstKey)
        {
            result = 34;
        }
        else
        {
            result = 42;
        }

        return result;
    }

    /// <summary>
    /// The string form of this value is compared against LayoutKeys throughout.
    /// </summary>
    private INamedValue contents;

    private ElementFactory6 reference;

    /// <summary>
    /// ToDictionary sets this from the context when it writes Filter.
    /// </summary>
    private IChannelState digestInfo;

    private INamedValue subFilter;

    private ITextCursor placeholder;

    private IMutableNodeList dataObjects;
}
