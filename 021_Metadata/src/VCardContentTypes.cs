/*
 * Decides which typed record class the values of a vCard property should use, based on the
 * property name. Known names map to a list of allowed content types. A name with exactly one
 * allowed type is converted to that type's record array, names with several types are left as they
 * are, and unknown names are treated as text.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GalnoRas.Metadata.Formats.BusinessCard;

internal static class VCardContentTypes
{
    private static readonly VCardContentType[] UnknownRecordContentTypes = new VCardContentType[]
    {
        VCardContentType.Text
    };

    /// <summary>
    /// Lookups use the default string comparer, so keys are case-sensitive and a null key throws.
    /// </summary>
    private static readonly Dictionary<string, VCardContentType[]> KnownRecordContentTypes = new Dictionary<string, VCardContentType[]>
    {
        {"PHOTO", new VCardContentType[] { VCardContentType.Binary, VCardContentType.Text }},
        {"BDAY", new VCardContentType[] { VCardContentType.DateTime, VCardContentType.Text }},
        {"REV", new VCardContentType[] { VCardContentType.DateTime, VCardContentType.Text }},
        {"LOGO", new VCardContentType[] { VCardContentType.Binary, VCardContentType.Text }},
        {"AGENT", new VCardContentType[] { VCardContentType.Agent, VCardContentType.Text }},
        {"SOUND", new VCardContentType[] { VCardContentType.Binary, VCardContentType.Text }},
        {"PRODID", new VCardContentType[] { VCardContentType.Binary, VCardContentType.Text }},
        {"X-PHOTO", new VCardContentType[] { VCardContentType.DateTime }}
    };

    internal static VCardRecord[] ConvertRecords(string key, VCardRecord[] records)
    {
        // For example, "X-PHOTO" gives DateTime and a VCardDateTimeRecord array, "PHOTO" gives
        // Custom and returns the input array, and an unlisted name gives a VCardTextRecord array.
        VCardContentType contentType = DefineContentType(key);
        VCardRecord[] result;
        switch (contentType)
        {
            case VCardContentType.Text:
                result = new VCardTextRecord[records.Length];
                break;
            case VCardContentType.DateTime:
                result = new VCardDateTimeRecord[records.Length];
                break;
            case VCardContentType.Binary:
                result = new VCardBinaryRecord[records.Length];
                break;
            case VCardContentType.Agent:
                result = new VCardAgentRecord[records.Length];
                break;
            default:
                return records;
        }
        // Array.Copy checks each element against the new element type and throws
        // InvalidCastException if a record is not of that subtype.
        if (result != records)
            Array.Copy(records, result, records.Length);
        return result;
    }

    internal static VCardContentType[] GetContentTypes(string key)
    {
        VCardContentType[] contentTypes;
        // The returned arrays are the shared static instances, not copies.
        if (KnownRecordContentTypes.TryGetValue(key, out contentTypes))
            return contentTypes;
        return UnknownRecordContentTypes;
    }

    private static VCardContentType DefineContentType(string key)
    {
        VCardContentType[] types;
        if (KnownRecordContentTypes.TryGetValue(key, out types))
        {
            return types.Length == 1 ? types[0] : VCardContentType.Custom;
        }
        return VCardContentType.Text;
    }
}
