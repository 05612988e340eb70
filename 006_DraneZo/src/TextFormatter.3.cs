/*
 * Builds message text from resource-string templates: each method fetches a template by numeric
 * key and fills it with its arguments through string.Format. Most methods then pass the result
 * through AppendDetail, which adds a trailing detail only when that detail has non-whitespace
 * content, so an empty detail leaves the formatted text unchanged. A few methods swap argument
 * order, join lists with a shared separator key, or return a template without formatting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal static class TextFormatter
{
    /// <summary>
    /// With no placeholder to fill, the template itself is the base text; msg is appended only if
    /// it has non-whitespace content.
    /// </summary>
    internal static string PrependHeader(string msg)
    {
        return ResourceStrings.GetString(1336344626).AppendDetail(msg);
    }

    /// <summary>
    /// obj fills the first placeholder; string.Format renders a null argument as an empty string
    /// rather than throwing.
    /// </summary>
    internal static string FormatLabelled(string obj, string msg)
    {
        return string.Format(ResourceStrings.GetString(1336345048), obj).AppendDetail(msg);
    }

    internal static string PrependNotice(string msg)
    {
        return ResourceStrings.GetString(1336345061).AppendDetail(msg);
    }

    internal static string FormatNotice(string key, string msg)
    {
        return string.Format(ResourceStrings.GetString(1336344984), key).AppendDetail(msg);
    }

    internal static string FormatDetail(string obj, string msg)
    {
        return string.Format(ResourceStrings.GetString(1336345019), obj).AppendDetail(msg);
    }

    /// <summary>
    /// A null or empty list skips joining and yields a fixed label, still followed by the optional
    /// detail.
    /// </summary>
    internal static string JoinListWithLabel(List<string> obj, string detail)
    {
        if (obj == null || obj.Count == 0)
            return ResourceStrings.GetString(1336344921).AppendDetail(detail);
        // Items are joined with the same separator key FormatTwoLists uses, so ["a","b"] becomes
        // a, the separator, then b.
        string joined = string.Join(ResourceStrings.GetString(1336913760), obj);
        return string.Format(ResourceStrings.GetString(1336344928), joined).AppendDetail(detail);
    }

    internal static string FormatCaption(string value, string detail)
    {
        return string.Format(ResourceStrings.GetString(1336344895), value).AppendDetail(detail);
    }

    internal static string FormatHint(string value, string detail)
    {
        return string.Format(ResourceStrings.GetString(1336346305), value).AppendDetail(detail);
    }

    internal static string PrependWarning(string msg)
    {
        return ResourceStrings.GetString(1336346260).AppendDetail(msg);
    }

    internal static string FormatWarning(string value, string detail)
    {
        return string.Format(ResourceStrings.GetString(1336346291), value).AppendDetail(detail);
    }

    internal static string PrependError(string msg)
    {
        return ResourceStrings.GetString(1336346181).AppendDetail(msg);
    }

    internal static string FormatError(string value, string detail)
    {
        return string.Format(ResourceStrings.GetString(1336346210), value).AppendDetail(detail);
    }

    internal static string FormatInfo(string value, string detail)
    {
        return string.Format(ResourceStrings.GetString(1336346127), value).AppendDetail(detail);
    }

    internal static string FormatSummary(string value, string detail)
    {
        return string.Format(ResourceStrings.GetString(1336346583), value).AppendDetail(detail);
    }

    internal static string FormatTitle(string value, string detail)
    {
        return string.Format(ResourceStrings.GetString(1336346623), value).AppendDetail(detail);
    }

    internal static string FormatStatus(string value, string detail)
    {
        return string.Format(ResourceStrings.GetString(1336346548), value).AppendDetail(detail);
    }

    /// <summary>
    /// first and second fill the first two placeholders in order; the third argument only feeds
    /// AppendDetail.
    /// </summary>
    internal static string FormatPairWithSuffix(string first, string second, string detail)
    {
        return string.Format(ResourceStrings.GetString(1336346433), first, second).AppendDetail(detail);
    }

    /// <summary>
    /// The parameter named fullyQualifiedName is used purely as the appended detail, never inside
    /// the template.
    /// </summary>
    internal static string FormatPairNote(string first, string second, string fullyQualifiedName)
    {
        return string.Format(ResourceStrings.GetString(1336346422), first, second).AppendDetail(fullyQualifiedName);
    }

    internal static string FormatPairDetail(string msg, string second, string type)
    {
        // type is not a template argument; it is only appended when non-blank.
        return string.Format(ResourceStrings.GetString(1336345850), msg, second).AppendDetail(type);
    }

    internal static string PrependCaption(string detail)
    {
        return ResourceStrings.GetString(1336345774).AppendDetail(detail);
    }

    internal static string PrependLabelText(string val)
    {
        return ResourceStrings.GetString(1336345675).AppendDetail(val);
    }

    /// <summary>
    /// maxNumFailures fills the template while failCount becomes the optional appended detail; both
    /// arrive already converted to strings.
    /// </summary>
    internal static string FormatMessage(string maxNumFailures, string failCount)
    {
        return string.Format(ResourceStrings.GetString(1336345707), maxNumFailures).AppendDetail(failCount);
    }

    internal static string FormatReason(string value, string timeouts)
    {
        // A blank timeouts value leaves only the formatted reason.
        return string.Format(ResourceStrings.GetString(1336345651), value).AppendDetail(timeouts);
    }

    internal static string FormatOutcome(string value, string detail)
    {
        return string.Format(ResourceStrings.GetString(1336346054), value).AppendDetail(detail);
    }

    internal static string FormatRemark(string value, string detail)
    {
        return string.Format(ResourceStrings.GetString(1336346093), value).AppendDetail(detail);
    }

    /// <summary>
    /// Three values fill the first three placeholders; detail is the fourth argument and is only
    /// appended.
    /// </summary>
    internal static string FormatQuad(string first, string second, string third, string detail)
    {
        return string.Format(ResourceStrings.GetString(1336346047), first, second, third).AppendDetail(detail);
    }

    internal static string FormatPairTail(string first, string second, string detail)
    {
        return string.Format(ResourceStrings.GetString(1336345967), first, second).AppendDetail(detail);
    }

    internal static string PrependTail(string detail)
    {
        return ResourceStrings.GetString(1336345890).AppendDetail(detail);
    }

    internal static string FormatRecord(string value, string reason)
    {
        return string.Format(ResourceStrings.GetString(1336351437), value).AppendDetail(reason);
    }

    internal static string FormatSwappedPair(string first, string second, string detail)
    {
        // Arguments reach the template reversed: second fills the first placeholder, so ("x","y")
        // supplies y then x.
        return string.Format(ResourceStrings.GetString(1336351379), second, first).AppendDetail(detail);
    }

    internal static string FormatSwappedNote(string first, string second, string detail)
    {
        // Same reversed order as FormatSwappedPair, with a different template key.
        return string.Format(ResourceStrings.GetString(1336351392), second, first).AppendDetail(detail);
    }

    internal static string FormatSwappedDetail(string first, string second, string detail)
    {
        // Also reversed: second precedes first in the template arguments.
        return string.Format(ResourceStrings.GetString(1336351356), second, first).AppendDetail(detail);
    }

    internal static string FormatEntry(string value, string detail)
    {
        return string.Format(ResourceStrings.GetString(1336351240), value).AppendDetail(detail);
    }

    internal static string FormatItem(string value, string detail)
    {
        return string.Format(ResourceStrings.GetString(1336351734), value).AppendDetail(detail);
    }

    internal static string FormatTriple(string first, string second, string detail)
    {
        // Only two values fill the template; detail is appended afterwards when non-blank.
        return string.Format(ResourceStrings.GetString(1336351624), first, second).AppendDetail(detail);
    }

    internal static string FormatTripleNote(string first, string second, string detail)
    {
        return string.Format(ResourceStrings.GetString(1336351611), first, second).AppendDetail(detail);
    }

    internal static string FormatValue(string value, string detail)
    {
        return string.Format(ResourceStrings.GetString(1336351529), value).AppendDetail(detail);
    }

    internal static string FormatTripleSwapped(string first, string second, string detail)
    {
        // Passes first then second in normal order, unlike the FormatSwapped methods.
        return string.Format(ResourceStrings.GetString(1336350865), first, second).AppendDetail(detail);
    }

    internal static string FormatTripleAlt(string first, string second, string detail)
    {
        return string.Format(ResourceStrings.GetString(1336350795), first, second).AppendDetail(detail);
    }

    internal static string FormatTripleBase(string first, string second, string detail)
    {
        return string.Format(ResourceStrings.GetString(1336350752), first, second).AppendDetail(detail);
    }

    internal static string FormatOnly(string value)
    {
        // No AppendDetail step: the formatted template is returned as is.
        return string.Format(ResourceStrings.GetString(1336351108), value);
    }

    internal static string FormatDuration(TimeSpan duration)
    {
        // The TimeSpan is passed as an object, so any format specifier has to live in the
        // template.
        return string.Format(ResourceStrings.GetString(1336351041), duration);
    }

    internal static string FormatDuration(TimeSpan duration, string format)
    {
        // format is a second template argument, not a format specifier applied to duration.
        return string.Format(ResourceStrings.GetString(1336351084), duration, format);
    }

    internal static string FormatDate(System.DateTime date)
    {
        // No IFormatProvider is given, so the date is rendered under the current thread culture.
        return string.Format(ResourceStrings.GetString(1336351033), date);
    }

    internal static string FormatText(string value)
    {
        return string.Format(ResourceStrings.GetString(1336352451), value);
    }

    internal static string GetPlaceholder()
    {
        // Plain lookup returning the template text without formatting.
        return ResourceStrings.GetString(1336352490);
    }

    internal static string FormatTwoLists(List<string> first, List<string> second)
    {
        // Both lists share one separator key; a null list makes string.Join throw
        // ArgumentNullException, and an empty list joins to an empty string.
        string joinedFirst = string.Join(ResourceStrings.GetString(1336913760), first);
        string joinedSecond = string.Join(ResourceStrings.GetString(1336913760), second);
        return string.Format(ResourceStrings.GetString(1336352433), joinedFirst, joinedSecond);
    }

    internal static string GetNoneLabel()
    {
        return ResourceStrings.GetString(1336352367);
    }

    internal static string GetDefaultLabel()
    {
        return ResourceStrings.GetString(1336352265);
    }

    internal static string FormatTokenType(System.Text.Json.JsonTokenType runtimeTokenType, System.Type targetType)
    {
        // The enum value renders as its member name and the Type through ToString, which gives its
        // full name.
        return string.Format(ResourceStrings.GetString(1336352720), runtimeTokenType, targetType);
    }

    internal static string FormatType(System.Type typeToConvert)
    {
        return string.Format(ResourceStrings.GetString(1336352671), typeToConvert);
    }

    internal static string FormatQuoted(string format)
    {
        return string.Format(ResourceStrings.GetString(1336352595), format);
    }

    internal static string FormatPair(string format, string runtimeValueType)
    {
        return string.Format(ResourceStrings.GetString(1336352617), format, runtimeValueType);
    }

    internal static string FormatLines(List<string> programTextLines)
    {
        // The separator is itself built from a template that takes Environment.NewLine, so the
        // line breaks between items follow the host platform.
        string joined = string.Join(string.Format(ResourceStrings.GetString(1336654724), System.Environment.NewLine), programTextLines);
        // The outer template receives the newline first and the joined lines second.
        return string.Format(ResourceStrings.GetString(1336351961), System.Environment.NewLine, joined);
    }

    internal static string FormatLinesWithCount(List<string> programTextLines, double timeoutMs)
    {
        string joined = string.Join(string.Format(ResourceStrings.GetString(1336654724), System.Environment.NewLine), programTextLines);
        // Same joining as FormatLines, but timeoutMs takes the first placeholder, shifting the
        // newline to the second and the joined lines to the third; the double is formatted under
        // the current culture.
        return string.Format(ResourceStrings.GetString(1336351892), timeoutMs, System.Environment.NewLine, joined);
    }

    internal static string GetSeparator()
    {
        // Uses a different key from the separator used for joining lists, so the two are not
        // interchangeable.
        return ResourceStrings.GetString(1336351826);
    }

    internal static string FormatCode(string value)
    {
        return string.Format(ResourceStrings.GetString(1336351856), value);
    }

    internal static string FormatMarker(string msg)
    {
        return string.Format(ResourceStrings.GetString(1336351746), msg);
    }

    /// <summary>
    /// Private extension method, so the text.AppendDetail(detail) call form works only inside this
    /// class. A null, empty or whitespace-only detail such as "   " returns text unchanged;
    /// otherwise a template combines text as its first argument and detail as its second.
    /// </summary>
    private static string AppendDetail(this string text, string detail)
    {
        if (!string.IsNullOrWhiteSpace(detail))
            return string.Format(ResourceStrings.GetString(1336352221), text, detail);
        return text;
    }
}
