/*
 * Maps AttributeKey2 values to names. A static dictionary is filled once, when the type
 * initializes, with one string per key from StringDecoder2.GetString, and LookupName reads it. The
 * table holds an entry for each of Key0 through Key62, written out of numeric order, and lookup
 * does not depend on that order. A listed key yields a shared string and any other value yields
 * null, so callers must check for null.
 */
using System.Collections.Generic;

/// <summary>
/// Only static members are shown, so all use goes through the class itself.
/// </summary>
internal sealed class ErrorCodeTable
{
    /// <summary>
    /// The collection initializer calls Add for each pair, so a repeated key would throw during
    /// type initialization; as written, each of the 63 keys appears once. A GetString failure here
    /// would likewise surface as a TypeInitializationException on first use of the class.
    /// </summary>
    private static readonly Dictionary<AttributeKey2, string> ElementValues = new Dictionary<AttributeKey2, string>()
    {
        {AttributeKey2.Key0,  StringDecoder2.GetString(1580725482)},
        {AttributeKey2.Key1,  StringDecoder2.GetString(1580725491)},
        {AttributeKey2.Key2,  StringDecoder2.GetString(1580725400)},
        {AttributeKey2.Key3,  StringDecoder2.GetString(1580725414)},
        {AttributeKey2.Key4,  StringDecoder2.GetString(1580725427)},
        {AttributeKey2.Key5,  StringDecoder2.GetString(1580726108)},
        {AttributeKey2.Key6,  StringDecoder2.GetString(1580726121)},
        {AttributeKey2.Key7,  StringDecoder2.GetString(1580726136)},
        {AttributeKey2.Key8,  StringDecoder2.GetString(1580726021)},
        {AttributeKey2.Key9,  StringDecoder2.GetString(1580726033)},
        {AttributeKey2.Key10, StringDecoder2.GetString(1580726051)},
        {AttributeKey2.Key11, StringDecoder2.GetString(1580696711)},
        {AttributeKey2.Key21, StringDecoder2.GetString(1580726068)},
        {AttributeKey2.Key22, StringDecoder2.GetString(1580726219)},
        {AttributeKey2.Key23, StringDecoder2.GetString(1580726235)},
        {AttributeKey2.Key24, StringDecoder2.GetString(1580726249)},
        {AttributeKey2.Key12, StringDecoder2.GetString(1580726268)},
        {AttributeKey2.Key13, StringDecoder2.GetString(1580726158)},
        {AttributeKey2.Key14, StringDecoder2.GetString(1580726174)},
        {AttributeKey2.Key25, StringDecoder2.GetString(1580726185)},
        {AttributeKey2.Key15, StringDecoder2.GetString(1580726202)},
        {AttributeKey2.Key16, StringDecoder2.GetString(1580725828)},
        {AttributeKey2.Key26, StringDecoder2.GetString(1580725851)},
        {AttributeKey2.Key27, StringDecoder2.GetString(1580725868)},
        {AttributeKey2.Key19, StringDecoder2.GetString(1580725886)},
        {AttributeKey2.Key20, StringDecoder2.GetString(1580725767)},
        {AttributeKey2.Key28, StringDecoder2.GetString(1580725805)},
        {AttributeKey2.Key29, StringDecoder2.GetString(1580725792)},
        {AttributeKey2.Key30, StringDecoder2.GetString(1580725964)},
        {AttributeKey2.Key31, StringDecoder2.GetString(1580725982)},
        {AttributeKey2.Key32, StringDecoder2.GetString(1580725995)},
        {AttributeKey2.Key33, StringDecoder2.GetString(1580726010)},
        {AttributeKey2.Key35, StringDecoder2.GetString(1580725898)},
        {AttributeKey2.Key36, StringDecoder2.GetString(1580725909)},
        {AttributeKey2.Key34, StringDecoder2.GetString(1580725924)},
        {AttributeKey2.Key37, StringDecoder2.GetString(1580725941)},
        {AttributeKey2.Key38, StringDecoder2.GetString(1580724555)},
        {AttributeKey2.Key39, StringDecoder2.GetString(1580724566)},
        {AttributeKey2.Key40, StringDecoder2.GetString(1580724579)},
        {AttributeKey2.Key41, StringDecoder2.GetString(1580724495)},
        {AttributeKey2.Key42, StringDecoder2.GetString(1580724505)},
        {AttributeKey2.Key43, StringDecoder2.GetString(1580724516)},
        {AttributeKey2.Key44, StringDecoder2.GetString(1580724533)},
        {AttributeKey2.Key17, StringDecoder2.GetString(1580724676)},
        {AttributeKey2.Key46, StringDecoder2.GetString(1580724690)},
        {AttributeKey2.Key47, StringDecoder2.GetString(1580697898)},
        {AttributeKey2.Key45, StringDecoder2.GetString(1580724734)},
        {AttributeKey2.Key48, StringDecoder2.GetString(1580724613)},
        {AttributeKey2.Key18, StringDecoder2.GetString(1580724628)},
        {AttributeKey2.Key49, StringDecoder2.GetString(1580724648)},
        {AttributeKey2.Key50, StringDecoder2.GetString(1580724666)},
        {AttributeKey2.Key51, StringDecoder2.GetString(1580724296)},
        {AttributeKey2.Key52, StringDecoder2.GetString(1580724309)},
        {AttributeKey2.Key55, StringDecoder2.GetString(1580724320)},
        {AttributeKey2.Key53, StringDecoder2.GetString(1580724236)},
        {AttributeKey2.Key54, StringDecoder2.GetString(1580724244)},
        {AttributeKey2.Key56, StringDecoder2.GetString(1580724259)},
        {AttributeKey2.Key57, StringDecoder2.GetString(1580706934)},
        {AttributeKey2.Key61, StringDecoder2.GetString(1580724428)},
        {AttributeKey2.Key58, StringDecoder2.GetString(1580724433)},
        {AttributeKey2.Key59, StringDecoder2.GetString(1580724470)},
        {AttributeKey2.Key60, StringDecoder2.GetString(1580724371)},
        {AttributeKey2.Key62, StringDecoder2.GetString(1580724405)}
    };
    /// <summary>
    /// Returns the same dictionary instance rather than a copy, so any change made through it is
    /// seen by LookupName.
    /// </summary>
    private static Dictionary<AttributeKey2, string> GetElementValues()
    {
        return ElementValues;
    }

    /// <summary>
    /// Performs a single hash lookup with no fallback. A key with an entry yields its decoded
    /// string; any value without one yields null rather than throwing as the dictionary indexer
    /// would.
    /// </summary>
    public static string LookupName(AttributeKey2 nodeName)
    {
        string value;
        // TryGetValue keeps a miss from being an exception; the failed lookup leaves value at its
        // default.
        if (!ElementValues.TryGetValue(nodeName, out value))
        {
            // A miss is reported as null, which callers must tell apart from a found name.
            value = null;
        }
        return value;
    }
}
