/*
 * A dictionary node that, when constructed, stores a constant name under one key and the formatted
 * standard-font identifier under another. GetParent reads the first key back, or returns null if
 * it is missing; GetKeys parses the second back into an identifier. GetValue reads a third key and
 * returns null when it is missing.
 */
using System.Collections;
using System.Collections.Generic;

internal abstract class MetadataNodeBase : DictionaryNode, IKeyedEnumerable, INamedValueMap, IStreamObject, DocumentContext, IEnumerable<KeyValuePair<string, IStreamObject>>, IEnumerable
{
    protected MetadataNodeBase(DocumentContext context, ObjectIdentifier identifier) : base(context)
    {
        SetChild(StringDecoder2.GetString(1580725613), (IStreamObject)PdfObjectFactory.CreateName(StringDecoder2.GetString(1581208669)));
        SetChild(StringDecoder2.GetString(1580566002), (IStreamObject)PdfObjectFactory.CreateName(PdfUtility.FormatStandardFont(identifier)));
    }

    public INamedValue GetParent()
    {
        if (!ContainsKey(StringDecoder2.GetString(1580725613)))
        {
            return null;
        }
        return GetChild(StringDecoder2.GetString(1580725613)).GetYuv();
    }

    public ObjectIdentifier GetKeys()
    {
        return PdfUtility.ParseStandardFont(GetChild(StringDecoder2.GetString(1580566002)).GetYuv().ToString());
    }

    public IStreamObject GetValue()
    {
        if (ContainsKey(StringDecoder2.GetString(1580231953)))
        {
            IStreamObject value = GetChild(StringDecoder2.GetString(1580231953));
            // A value with the Wav form is replaced by that object's key; any other value is
            // returned as stored.
            if (value.HasWav())
            {
                return value.GetWav().GetKey();
            }
            return value;
        }
        return null;
    }
}
