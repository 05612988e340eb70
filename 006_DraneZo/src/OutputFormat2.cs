/*
 * Fixed table of fourteen formats, each pairing a code with a caption and an enabled flag. The
 * static constructor creates every instance and collects them in a list in declaration order.
 * Because the constructor is private, no other instances can be made outside this class, so
 * callers either name an Option field or enumerate GetAll.
 */
using System.Collections.Generic;

internal sealed class OutputFormat2
{
    /// <summary>
    /// Seven options are created enabled (2, 3, 5, 8, 10, 13 and 14) and the other seven disabled.
    /// </summary>
    public static OutputFormat2 Option1;
    public static OutputFormat2 Option2;
    public static OutputFormat2 Option3;
    public static OutputFormat2 Option4;
    public static OutputFormat2 Option5;
    public static OutputFormat2 Option6;
    public static OutputFormat2 Option7;
    public static OutputFormat2 Option8;
    public static OutputFormat2 Option9;
    public static OutputFormat2 Option10;
    public static OutputFormat2 Option11;
    public static OutputFormat2 Option12;
    public static OutputFormat2 Option13;
    public static OutputFormat2 Option14;
    private readonly string _code;
    private readonly bool _enabled;
    private readonly string _caption;
    private static List<OutputFormat2> _all;

    static OutputFormat2()
    {
        // Codes and captions come from StringDecoder2 once, at type initialisation, and are held
        // in readonly fields after that.
        Option1 = new OutputFormat2(StringDecoder2.GetString(1580835361), StringDecoder2.GetString(1579507058), false);
        Option2 = new OutputFormat2(StringDecoder2.GetString(1579506949), StringDecoder2.GetString(1580632337), true);
        Option3 = new OutputFormat2(StringDecoder2.GetString(1579506972), StringDecoder2.GetString(1579492007), true);
        Option4 = new OutputFormat2(StringDecoder2.GetString(1581234377), StringDecoder2.GetString(1580638143), false);
        Option5 = new OutputFormat2(StringDecoder2.GetString(1580708164), StringDecoder2.GetString(1579494319), true);
        Option6 = new OutputFormat2(StringDecoder2.GetString(1580465928), StringDecoder2.GetString(1579494524), false);
        Option7 = new OutputFormat2(StringDecoder2.GetString(1579506967), StringDecoder2.GetString(1579506990), false);
        Option8 = new OutputFormat2(StringDecoder2.GetString(1579506977), StringDecoder2.GetString(1579495331), true);
        Option9 = new OutputFormat2(StringDecoder2.GetString(1579507000), StringDecoder2.GetString(1579493645), false);
        Option10 = new OutputFormat2(StringDecoder2.GetString(1580708173), StringDecoder2.GetString(1579506995), true);
        Option11 = new OutputFormat2(StringDecoder2.GetString(1579507146), StringDecoder2.GetString(1579496813), false);
        Option12 = new OutputFormat2(StringDecoder2.GetString(1579551760), StringDecoder2.GetString(1580633693), false);
        Option13 = new OutputFormat2(StringDecoder2.GetString(1580497234), StringDecoder2.GetString(1579507165), true);
        Option14 = new OutputFormat2(StringDecoder2.GetString(1579507156), StringDecoder2.GetString(1579494519), true);
        // The list is built after every Option field is assigned, so it holds no nulls, and its
        // order matches the numbering from Option1 to Option14.
        _all = new List<OutputFormat2>
        {
            Option1, Option2, Option3, Option4, Option5, Option6, Option7, Option8, Option9, Option10, Option11, Option12, Option13, Option14
        };
    }

    private OutputFormat2(string code, string caption, bool enabled)
    {
        _code = code;
        _caption = caption;
        _enabled = enabled;
    }

    /// <summary>
    /// Returns the shared list itself, typed so that callers only enumerate it.
    /// </summary>
    public static IEnumerable<OutputFormat2> GetAll() => _all;

    public string GetCode() => _code;

    public string GetCaption() => _caption;

    public bool IsEnabled() => _enabled;
}
