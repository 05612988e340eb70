/*
 * Maps each AttributeKind2 value to a fixed text. The constructor looks the kind up once in a
 * static table and stores the result, and GetStatusText returns it unchanged.
 */
using System.Collections.Generic;

#pragma warning disable
internal sealed class StatusTextMap
{
    /// <summary>
    /// Set only in the constructor, so an instance's text never changes.
    /// </summary>
    private string statusText;

    public StatusTextMap(AttributeKind2 kind)
    {
        statusText = LookupText(kind);
    }

    /// <summary>
    /// Built once, when the type is first used, with one entry for each of Kind0 through Kind43, 44
    /// entries in all. Every text is produced by StringDecoder2 at that point, so a failure there
    /// surfaces as a TypeInitializationException.
    /// </summary>
    private static readonly Dictionary<AttributeKind2, string> texts = new Dictionary<AttributeKind2, string>() {
        { AttributeKind2.Kind0, StringDecoder2.GetString(1580722963) },
        { AttributeKind2.Kind1, StringDecoder2.GetString(1580722983) },
        { AttributeKind2.Kind2, StringDecoder2.GetString(1580723001) },
        { AttributeKind2.Kind3, StringDecoder2.GetString(1580723144) },
        { AttributeKind2.Kind4, StringDecoder2.GetString(1580723166) },
        { AttributeKind2.Kind5, StringDecoder2.GetString(1580723181) },
        { AttributeKind2.Kind6, StringDecoder2.GetString(1580723199) },
        { AttributeKind2.Kind7, StringDecoder2.GetString(1580723081) },
        { AttributeKind2.Kind8, StringDecoder2.GetString(1580723099) },
        { AttributeKind2.Kind9, StringDecoder2.GetString(1580723113) },
        { AttributeKind2.Kind10, StringDecoder2.GetString(1580723133) },
        { AttributeKind2.Kind11, StringDecoder2.GetString(1580723121) },
        { AttributeKind2.Kind12, StringDecoder2.GetString(1580722762) },
        { AttributeKind2.Kind13, StringDecoder2.GetString(1580722776) },
        { AttributeKind2.Kind14, StringDecoder2.GetString(1580722793) },
        { AttributeKind2.Kind15, StringDecoder2.GetString(1580722812) },
        { AttributeKind2.Kind16, StringDecoder2.GetString(1580722801) },
        { AttributeKind2.Kind17, StringDecoder2.GetString(1580722696) },
        { AttributeKind2.Kind18, StringDecoder2.GetString(1580722717) },
        { AttributeKind2.Kind19, StringDecoder2.GetString(1580722706) },
        { AttributeKind2.Kind20, StringDecoder2.GetString(1580722722) },
        { AttributeKind2.Kind21, StringDecoder2.GetString(1580722739) },
        { AttributeKind2.Kind22, StringDecoder2.GetString(1580722884) },
        { AttributeKind2.Kind23, StringDecoder2.GetString(1580722907) },
        { AttributeKind2.Kind24, StringDecoder2.GetString(1580722920) },
        { AttributeKind2.Kind25, StringDecoder2.GetString(1580722941) },
        { AttributeKind2.Kind26, StringDecoder2.GetString(1580722931) },
        { AttributeKind2.Kind27, StringDecoder2.GetString(1580722821) },
        { AttributeKind2.Kind28, StringDecoder2.GetString(1580722842) },
        { AttributeKind2.Kind29, StringDecoder2.GetString(1580722863) },
        { AttributeKind2.Kind30, StringDecoder2.GetString(1580722849) },
        { AttributeKind2.Kind31, StringDecoder2.GetString(1580722869) },
        { AttributeKind2.Kind32, StringDecoder2.GetString(1580725578) },
        { AttributeKind2.Kind33, StringDecoder2.GetString(1580725593) },
        { AttributeKind2.Kind34, StringDecoder2.GetString(1580725613) },
        { AttributeKind2.Kind35, StringDecoder2.GetString(1580725606) },
        { AttributeKind2.Kind36, StringDecoder2.GetString(1580725621) },
        { AttributeKind2.Kind37, StringDecoder2.GetString(1580725513) },
        { AttributeKind2.Kind38, StringDecoder2.GetString(1580725533) },
        { AttributeKind2.Kind39, StringDecoder2.GetString(1580725523) },
        { AttributeKind2.Kind40, StringDecoder2.GetString(1580725538) },
        { AttributeKind2.Kind41, StringDecoder2.GetString(1580704294) },
        { AttributeKind2.Kind42, StringDecoder2.GetString(1580695820) },
        { AttributeKind2.Kind43, StringDecoder2.GetString(1580725552) }
    };

    internal string GetStatusText()
    {
        return statusText;
    }

    /// <summary>
    /// The indexer throws KeyNotFoundException for a kind missing from the table, so the
    /// constructor throws and no map is returned.
    /// </summary>
    private static string LookupText(AttributeKind2 kind)
    {
        return texts[kind];
    }
}
#pragma warning restore
