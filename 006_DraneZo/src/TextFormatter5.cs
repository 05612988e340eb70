/// <summary>
/// Builds message text from strings that StringDecoder2.GetString returns for integer keys. Most
/// methods fill a looked-up format with their arguments through string.Format, then hand the result
/// and detail to AppendDetail, which adds the detail only when it has visible content. Methods with
/// no detail parameter return the filled format, or the looked-up text, directly. List methods
/// first join their items with a looked-up separator. No state is held, so the methods can be
/// called in any order and from any thread.
/// </summary>
internal static class TextFormatter5 {
    internal static string DecorateText(string detail) {
        // Decorate methods fill no placeholders; the looked-up text is used as is and only the
        // detail may be added to it.
        string text = StringDecoder2.GetString(1581194408);
        return AppendDetail(text, detail);
    }

    internal static string FormatItemNote(string value, string detail) {
        // The value goes in as a format argument, not as part of the format string, so braces
        // inside it are copied literally rather than parsed.
        return AppendDetail(string.Format(StringDecoder2.GetString(1581195074), value), detail);
    }

    internal static string DecorateName(string detail) {
        string text = StringDecoder2.GetString(1581195129);
        return AppendDetail(text, detail);
    }

    internal static string FormatEntryNote(string value, string detail) {
        return AppendDetail(string.Format(StringDecoder2.GetString(1581195010), value), detail);
    }

    internal static string FormatFieldNote(string value, string detail) {
        return AppendDetail(string.Format(StringDecoder2.GetString(1581195043), value), detail);
    }

    internal static string FormatListNote(System.Collections.Generic.List<string> items, string detail) {
        // A null or empty list gets its own looked-up text, so string.Join is never reached with
        // null and no empty join result is placed into the list format.
        if (items == null || items.Count == 0) {
            return AppendDetail(StringDecoder2.GetString(1581195229), detail);
        }
        // For items ["x", "y"] the result is "x", the separator text, then "y"; a single item is
        // returned without any separator.
        string joined = string.Join(StringDecoder2.GetString(1580704150), items);
        return AppendDetail(string.Format(StringDecoder2.GetString(1581195258), joined), detail);
    }

    internal static string FormatColumnNote(string value, string detail) {
        return AppendDetail(string.Format(StringDecoder2.GetString(1581195175), value), detail);
    }

    internal static string FormatRowNote(string value, string detail) {
        return AppendDetail(string.Format(StringDecoder2.GetString(1581194837), value), detail);
    }

    internal static string DecorateValue(string detail) {
        string text = StringDecoder2.GetString(1581194766);
        return AppendDetail(text, detail);
    }

    internal static string FormatNodeNote(string value, string detail) {
        return AppendDetail(string.Format(StringDecoder2.GetString(1581194795), value), detail);
    }

    internal static string DecorateKey(string detail) {
        string text = StringDecoder2.GetString(1581194969);
        return AppendDetail(text, detail);
    }

    internal static string FormatTokenNote(string value, string detail) {
        return AppendDetail(string.Format(StringDecoder2.GetString(1581195000), value), detail);
    }

    internal static string FormatSegmentNote(string value, string detail) {
        return AppendDetail(string.Format(StringDecoder2.GetString(1581194903), value), detail);
    }

    internal static string FormatGroupNote(string value, string detail) {
        return AppendDetail(string.Format(StringDecoder2.GetString(1581193551), value), detail);
    }

    internal static string FormatOptionNote(string value, string detail) {
        return AppendDetail(string.Format(StringDecoder2.GetString(1581193575), value), detail);
    }

    internal static string FormatLabelNote(string value, string detail) {
        return AppendDetail(string.Format(StringDecoder2.GetString(1581193518), value), detail);
    }

    internal static string FormatRangeNote(string first, string second, string detail) {
        string format = StringDecoder2.GetString(1581193685);
        // The first argument fills placeholder {0} and the second fills {1}; Span, Link, Edge,
        // Bind, Cell, Stamp, Stub and Pair keep this same order.
        return AppendDetail(string.Format(format, first, second), detail);
    }

    internal static string FormatSpanNote(string first, string second, string detail) {
        string format = StringDecoder2.GetString(1581193644);
        return AppendDetail(string.Format(format, first, second), detail);
    }

    internal static string FormatLinkNote(string first, string second, string detail) {
        string format = StringDecoder2.GetString(1581193312);
        return AppendDetail(string.Format(format, first, second), detail);
    }

    internal static string DecorateLabel(string detail) {
        string text = StringDecoder2.GetString(1581193268);
        return AppendDetail(text, detail);
    }

    internal static string DecorateTag(string detail) {
        string text = StringDecoder2.GetString(1581193427);
        return AppendDetail(text, detail);
    }

    internal static string FormatDetailNote(string value, string detail) {
        return AppendDetail(string.Format(StringDecoder2.GetString(1581193459), value), detail);
    }

    internal static string FormatSummaryNote(string value, string detail) {
        string format = StringDecoder2.GetString(1581193387);
        return AppendDetail(string.Format(format, value), detail);
    }

    internal static string FormatHeaderNote(string value, string detail) {
        return AppendDetail(string.Format(StringDecoder2.GetString(1581194076), value), detail);
    }

    internal static string FormatFooterNote(string value, string detail) {
        string format = StringDecoder2.GetString(1581194097);
        return AppendDetail(string.Format(format, value), detail);
    }

    internal static string FormatTripleNote(string first, string second, string third, string detail) {
        string format = StringDecoder2.GetString(1581194023);
        // The three values fill {0}, {1} and {2} in that order; if the looked-up format names an
        // index past {2}, string.Format throws FormatException.
        return AppendDetail(string.Format(format, first, second, third), detail);
    }

    internal static string FormatEdgeNote(string first, string second, string detail) {
        string format = StringDecoder2.GetString(1581194231);
        return AppendDetail(string.Format(format, first, second), detail);
    }

    internal static string DecorateTitle(string detail) {
        string text = StringDecoder2.GetString(1581194168);
        return AppendDetail(text, detail);
    }

    internal static string FormatTitleNote(string value, string detail) {
        return AppendDetail(string.Format(StringDecoder2.GetString(1581193809), value), detail);
    }

    internal static string FormatStepNote(string first, string second, string detail) {
        string format = StringDecoder2.GetString(1581193739);
        // The arguments are swapped here: second fills {0} and first fills {1}. Mark and Slot do
        // the same, so callers depend on this order.
        return AppendDetail(string.Format(format, second, first), detail);
    }

    internal static string FormatMarkNote(string first, string second, string detail) {
        string format = StringDecoder2.GetString(1581193786);
        return AppendDetail(string.Format(format, second, first), detail);
    }

    internal static string FormatSlotNote(string first, string second, string detail) {
        string format = StringDecoder2.GetString(1581193958);
        return AppendDetail(string.Format(format, second, first), detail);
    }

    internal static string FormatCaptionNote(string value, string detail) {
        return AppendDetail(string.Format(StringDecoder2.GetString(1581193874), value), detail);
    }

    internal static string FormatPrefixNote(string value, string detail) {
        return AppendDetail(string.Format(StringDecoder2.GetString(1581213036), value), detail);
    }

    internal static string FormatBindNote(string first, string second, string detail) {
        string format = StringDecoder2.GetString(1581212946);
        return AppendDetail(string.Format(format, first, second), detail);
    }

    internal static string FormatCellNote(string first, string second, string detail) {
        string format = StringDecoder2.GetString(1581213155);
        return AppendDetail(string.Format(format, first, second), detail);
    }

    internal static string FormatCodeNote(string value, string detail) {
        return AppendDetail(string.Format(StringDecoder2.GetString(1581212749), value), detail);
    }

    internal static string FormatStampNote(string first, string second, string detail) {
        string format = StringDecoder2.GetString(1581212677);
        return AppendDetail(string.Format(format, first, second), detail);
    }

    internal static string FormatStubNote(string first, string second, string detail) {
        string format = StringDecoder2.GetString(1581212883);
        return AppendDetail(string.Format(format, first, second), detail);
    }

    internal static string FormatPairNote(string first, string second, string detail) {
        string format = StringDecoder2.GetString(1581212858);
        return AppendDetail(string.Format(format, first, second), detail);
    }

    internal static string FormatBare(string value) {
        // Unlike the Note methods, this and the methods below it never take a detail, so nothing
        // is appended after the filled format.
        string format = StringDecoder2.GetString(1581213470);
        return string.Format(format, value);
    }

    internal static string FormatDuration(System.TimeSpan duration) {
        string format = StringDecoder2.GetString(1581213653);
        // The TimeSpan is formatted by string.Format, so how it appears depends on any format
        // specifier in the looked-up text.
        return string.Format(format, duration);
    }

    internal static string FormatDuration(System.TimeSpan duration, string suffix) {
        // Same as the one-argument overload, but with its own format, in which suffix fills {1}
        // after the duration.
        string format = StringDecoder2.GetString(1581213686);
        return string.Format(format, duration, suffix);
    }

    internal static string FormatDateStamp(System.DateTime timestamp) {
        string format = StringDecoder2.GetString(1581213629);
        // The DateTime is formatted with the current culture unless the looked-up format gives an
        // explicit specifier.
        return string.Format(format, timestamp);
    }

    internal static string FormatQuoted(string value) {
        return string.Format(StringDecoder2.GetString(1581213275), value);
    }

    internal static string GetBannerText() {
        return StringDecoder2.GetString(1581213296);
    }

    internal static string FormatListPair(System.Collections.Generic.List<string> first, System.Collections.Generic.List<string> second) {
        // Neither list is checked here: string.Join throws ArgumentNullException on a null list,
        // while an empty list joins to an empty string.
        string firstJoined = string.Join(StringDecoder2.GetString(1580704150), first);
        string secondJoined = string.Join(StringDecoder2.GetString(1580704150), second);
        return string.Format(StringDecoder2.GetString(1581213221), firstJoined, secondJoined);
    }

    internal static string GetSeparatorText() {
        return StringDecoder2.GetString(1581213431);
    }

    internal static string GetEmptyText() {
        return StringDecoder2.GetString(1581213357);
    }

    internal static string FormatTokenType(System.Text.Json.JsonTokenType tokenType, System.Type targetType) {
        // The enum value and the Type are written through their ToString results, which gives the
        // token type name and the type name.
        return string.Format(StringDecoder2.GetString(1581211978), tokenType, targetType);
    }

    internal static string FormatTypeName(System.Type type) {
        string format = StringDecoder2.GetString(1581211911);
        return string.Format(format, type);
    }

    internal static string FormatWrapped(string value) {
        return string.Format(StringDecoder2.GetString(1581212107), value);
    }

    internal static string FormatPair(string first, string second) {
        string format = StringDecoder2.GetString(1581212045);
        return string.Format(format, first, second);
    }

    internal static string FormatLines(System.Collections.Generic.List<string> lines) {
        string separatorFormat = StringDecoder2.GetString(1580445847);
        // The separator is itself a format whose {0} receives Environment.NewLine, so the line
        // break matches the platform running the code.
        string joined = string.Join(string.Format(separatorFormat, System.Environment.NewLine), lines);
        // Environment.NewLine fills {0} and the joined lines fill {1}, so the format can place a
        // line break before the list.
        return string.Format(StringDecoder2.GetString(1581211741), System.Environment.NewLine, joined);
    }

    internal static string FormatListWithCount(System.Collections.Generic.List<string> lines, double count) {
        string separatorFormat = StringDecoder2.GetString(1580445847);
        string joined = string.Join(string.Format(separatorFormat, System.Environment.NewLine), lines);
        // Here count fills {0}, NewLine {1} and the joined lines {2}; count is a double, so it is
        // formatted with the current culture.
        return string.Format(StringDecoder2.GetString(1581211662), count, System.Environment.NewLine, joined);
    }

    internal static string GetDefaultText() {
        return StringDecoder2.GetString(1581211848);
    }

    internal static string FormatBracketed(string value) {
        string format = StringDecoder2.GetString(1581211882);
        return string.Format(format, value);
    }

    internal static string FormatEnclosed(string value) {
        return string.Format(StringDecoder2.GetString(1581211800), value);
    }

    private static string AppendDetail(this string message, string detail) {
        if (string.IsNullOrWhiteSpace(detail)) {
            return message;
        }
        // A null, empty or whitespace-only detail leaves the message unchanged; for example detail
        // "  " returns message as it was, while detail "x" fills {1} of the suffix format, with
        // message in {0}.
        return string.Format(StringDecoder2.GetString(1581212481), message, detail);
    }
}
