/// <summary>
/// Extension methods on LogSinkBase that each write one fatal-level entry by calling Fatal with a
/// ValueTable3 entry, a decoded format string and an object array of arguments. Every method except
/// WriteTwoValues boxes the int code as the first argument, and some also add a text, a LookupKey3
/// or a fixed decoded string. No method keeps state, so they can be called in any order.
/// </summary>
internal static class LogExtensions
{
    public static void WriteStatusCode(this LogSinkBase log, int code)
    {
        // The code is boxed into a one-element object array so it can be handed to Fatal as a
        // format argument.
        log.Fatal(ValueTable3.Entry300, StringDecoder2.GetString(1580241402), new[] { (object)code });
    }

    public static void WriteCodeWithText(this LogSinkBase log, int code, string text)
    {
        log.Fatal(ValueTable3.Entry301, StringDecoder2.GetString(1580241322), new[] { (object)code, text });
    }

    public static void WriteCodeWithSuffix(this LogSinkBase log, int code)
    {
        // WriteCodeWithSuffix, WriteCodeWithAlternate and WriteCodeWithLabel share Entry306 and
        // the same format string; they differ only in the decoded string passed as the second
        // argument.
        log.Fatal(ValueTable3.Entry306, StringDecoder2.GetString(1580241020), new[] { (object)code, StringDecoder2.GetString(1580240953) });
    }

    public static void WriteCodeWithAlternate(this LogSinkBase log, int code)
    {
        log.Fatal(ValueTable3.Entry306, StringDecoder2.GetString(1580241020), new[] { (object)code, StringDecoder2.GetString(1580241097) });
    }

    public static void WriteCodeWithLabel(this LogSinkBase log, int code)
    {
        log.Fatal(ValueTable3.Entry306, StringDecoder2.GetString(1580241020), new[] { (object)code, StringDecoder2.GetString(1580241118) });
    }

    public static void WriteCodeWithTag(this LogSinkBase log, int code, LookupKey3 key)
    {
        // The key is passed as a plain object argument, so how it appears in the entry depends on
        // how Fatal formats it.
        log.Fatal(ValueTable3.Entry302, StringDecoder2.GetString(1580241132), new[] { (object)code, key });
    }

    public static void WriteCountValue(this LogSinkBase log, int code)
    {
        log.Fatal(ValueTable3.Entry303, StringDecoder2.GetString(1580241047), new[] { (object)code });
    }

    public static void WriteIndexValue(this LogSinkBase log, int code)
    {
        log.Fatal(ValueTable3.Entry307, StringDecoder2.GetString(1580241739), new[] { (object)code });
    }

    public static void WriteLengthValue(this LogSinkBase log, int code)
    {
        log.Fatal(ValueTable3.Entry304, StringDecoder2.GetString(1580241777), new[] { (object)code });
    }

    public static void WriteOffsetValue(this LogSinkBase log, int code)
    {
        log.Fatal(ValueTable3.Entry305, StringDecoder2.GetString(1580241706), new[] { (object)code });
    }

    public static void WriteWidthValue(this LogSinkBase log, int code)
    {
        log.Fatal(ValueTable3.Entry308, StringDecoder2.GetString(1580241884), new[] { (object)code });
    }

    public static void WriteHeightValue(this LogSinkBase log, int code)
    {
        log.Fatal(ValueTable3.Entry309, StringDecoder2.GetString(1580241909), new[] { (object)code });
    }

    public static void WriteTwoValues(this LogSinkBase log, int code, int value)
    {
        // The code parameter is not placed in the arguments; value is the only argument.
        log.Fatal(ValueTable3.Entry323A, StringDecoder2.GetString(1580241808), new[] { (object)value });
    }

    public static void WriteDepthValue(this LogSinkBase log, int code)
    {
        log.Fatal(ValueTable3.Entry311, StringDecoder2.GetString(1580241477), new[] { (object)code });
    }

    public static void WriteLevelValue(this LogSinkBase log, int code)
    {
        log.Fatal(ValueTable3.Entry322, StringDecoder2.GetString(1580241526), new[] { (object)code });
    }

    public static void WriteOrdinalValue(this LogSinkBase log, int code)
    {
        log.Fatal(ValueTable3.Entry323B, StringDecoder2.GetString(1580241442), new[] { (object)code });
    }

    public static void WriteValueWithTag(this LogSinkBase log, int code, LookupKey3 key)
    {
        // Same shape as WriteCodeWithTag, but with Entry310 and its own format string.
        log.Fatal(ValueTable3.Entry310, StringDecoder2.GetString(1580241646), new[] { (object)code, key });
    }
}
