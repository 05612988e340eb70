/*
 * Holds the property dictionary for a BDC marked-content operator in one of two modes. It either
 * wraps a PdfValue read from a document or holds loose mcid, lang and expansion-text fields given
 * to the public constructor. Each accessor first checks whether the stored value is a dictionary.
 * If it is, the accessor reads or edits that dictionary in place; otherwise it uses the fields
 * and, when writing, sets isAttributesChanged. BuildPdfObject turns pending fields into a new
 * dictionary, keeps the converted result as the stored value and clears the flag.
 */
using System.Collections.Generic;

namespace DraneZo.Facades;

public class BDCProperties
{
    /// <summary>
    /// Stored value that this instance wraps; BuildPdfObject replaces it after building from the
    /// fields.
    /// </summary>
    private PdfValue rawDictionary;
    /// <summary>
    /// True while the fields hold values not yet written into rawDictionary; BuildPdfObject
    /// rebuilds from the fields only while it is set.
    /// </summary>
    private bool isAttributesChanged;
    private int? mcid;
    private string lang, expanstionText;

    /// <summary>
    /// Leaves isAttributesChanged false, so BuildPdfObject converts this value instead of building
    /// from the fields.
    /// </summary>
    internal BDCProperties(PdfValue rawDictionary)
    {
        this.rawDictionary = rawDictionary;
    }

    /// <summary>
    /// Marks the fields as pending so that the first BuildPdfObject call builds a dictionary from
    /// them.
    /// </summary>
    public BDCProperties(int? mcid, string lang = null, string expansionText = null)
    {
        this.mcid = mcid;
        this.lang = lang;
        this.expanstionText = expansionText;
        isAttributesChanged = true;
    }

    internal PdfValue GetStoredValue() { return rawDictionary; }

    /// <summary>
    /// In dictionary mode the entry counts only when it is a number; a missing or non-numeric entry
    /// yields null, not the mcid field.
    /// </summary>
    public int? MCID
    {
        get
        {
            if (GetStoredValue().Kind != ValueKind.Dictionary)
                return mcid;

            var dictionary = GetStoredValue().GetDictionary();
            if (dictionary.ContainsKey(StringDecoder2.GetString(1581149149)))
            {
                var value = dictionary[StringDecoder2.GetString(1581149149)];
                if (value.IsNumber())
                {
                    return value.GetInt();
                }
            }

            return null;
        }
    }

    /// <summary>
    /// In dictionary mode a null value removes the entry instead of storing a null.
    /// </summary>
    internal void SetMcid(int? value)
    {
        if (GetStoredValue().Kind != ValueKind.Dictionary)
        {
            isAttributesChanged = true;
            this.mcid = value;
        }
        else
        {
            if (value.HasValue)
            {
                GetStoredValue().GetDictionary()[StringDecoder2.GetString(1581149149)] = new PdfValue(value.Value);
            }
            else
            {
                GetStoredValue().GetDictionary().Remove(StringDecoder2.GetString(1581149149));
            }
        }
    }

    /// <summary>
    /// Returns or sets the value for /Lang
    /// </summary>
    public string Lang
    {
        get
        {
            if (GetStoredValue().Kind != ValueKind.Dictionary)
                return lang;

            var dictionary = GetStoredValue().GetDictionary();
            // Only an entry of kind Utf8String is accepted; any other kind returns null.
            if (dictionary.ContainsKey(StringDecoder2.GetString(1581149288)) &&
                dictionary[StringDecoder2.GetString(1581149288)].Kind == ValueKind.Utf8String)
            {
                var value = dictionary[StringDecoder2.GetString(1581149288)];
                return value.GetReference().Name;
            }

            return null;
        }
        set
        {
            if (GetStoredValue().Kind != ValueKind.Dictionary)
            {
                isAttributesChanged = true;
                this.lang = value;
            }
            else
            {
                // Null removes the entry, so reading Lang afterwards returns null.
                if (value != null)
                {
                    GetStoredValue().GetDictionary()[StringDecoder2.GetString(1581149288)] = new PdfValue(new SignatureKey(value, false, null, null, null));
                }
                else
                {
                    GetStoredValue().GetDictionary().Remove(StringDecoder2.GetString(1581149288));
                }
            }
        }
    }

    /// <summary>
    /// Returns or sets the value for /E
    /// </summary>
    public string ExpansionText
    {
        get
        {
            if (GetStoredValue().Kind != ValueKind.Dictionary)
                return expanstionText;

            var dictionary = GetStoredValue().GetDictionary();
            // As with Lang, an entry of any kind other than Utf8String is reported as null.
            if (dictionary.ContainsKey(StringDecoder2.GetString(1580565802)) &&
                dictionary[StringDecoder2.GetString(1580565802)].Kind == ValueKind.Utf8String)
            {
                var value = dictionary[StringDecoder2.GetString(1580565802)];
                return value.GetReference().Name;
            }

            return null;
        }
        set
        {
            if (GetStoredValue().Kind != ValueKind.Dictionary)
            {
                isAttributesChanged = true;
                expanstionText = value;
            }
            else
            {
                if (value != null)
                {
                    GetStoredValue().GetDictionary()[StringDecoder2.GetString(1580565802)] = new PdfValue(new SignatureKey(value, false, null, null, null));
                }
                else
                {
                    GetStoredValue().GetDictionary().Remove(StringDecoder2.GetString(1580565802));
                }
            }
        }
    }

    // Сериализация свойств для использования в BDC оператое контентнго потока.
    internal IStreamObject BuildPdfObject(DocumentContext context)
    {
        // Empty or whitespace strings and a null mcid are left out. For example, new
        // BDCProperties(5, " ") yields a dictionary that holds only the mcid number.
        if (isAttributesChanged)
        {
            INamedValueMap dictionary = PdfObjectFactory.CreateStreamDictionary(context, null);
            if (!string.IsNullOrWhiteSpace(expanstionText))
                dictionary.SetChild(StringDecoder2.GetString(1580565802), (IStreamObject)PdfObjectFactory.CreateStringObjectFromText(expanstionText, context));

            if (!string.IsNullOrWhiteSpace(lang))
                dictionary.SetChild(StringDecoder2.GetString(1581149288), (IStreamObject)PdfObjectFactory.CreateStringObjectFromText(lang, context));

            if (mcid.HasValue)
                dictionary.SetChild(StringDecoder2.GetString(1581149149), (IStreamObject)PdfObjectFactory.CreateNumber(mcid.Value));

            // Storing the result and clearing the flag makes the next call convert rawDictionary
            // through ToNode instead of rebuilding from the fields.
            this.rawDictionary = NodeConversion.FromNode(dictionary);
            isAttributesChanged = false;
            return dictionary;
        }

        // A Null stored value produces an empty dictionary instead of being converted.
        if (rawDictionary.Kind == ValueKind.Null)
        {
            return PdfObjectFactory.CreateStreamDictionary(context, null);
        }

        return NodeConversion.ToNode(rawDictionary, context);
    }
}
