/// <summary>
/// Handles text that starts with a fixed prefix: Parse drops the first six characters, splits
/// brace-delimited arguments from the rest, stores the first one as the context value, keeps the
/// trimmed remainder and returns null.
/// </summary>
internal sealed class PrefixHandler10 : LocalizedParser {
    public override bool CanParse(string text) {
        var input = text;
        var result = input.StartsWith(StringDecoder2.GetString(1579506431));
        return result;
    }

    public override ParseResult Parse(string text) {
        // Text shorter than six characters makes Substring throw ArgumentOutOfRangeException.
        var body = text.Substring(6);
        var parentValues = Source.SplitArguments(ref body, LayoutUtils.DelimiterPair.Braces);

        if (parentValues.Count == 0) {
            throw new ParseException3(StringDecoder2.GetString(1579451209));
        }

        var parentFormula = parentValues[0];

        string parentValue = parentFormula;
        Context.SetValue(parentValue);
        SetRemainder(LayoutUtils.TrimAfterMarker(body));
        return null;
    }

    internal override void Register(System.Collections.Generic.Dictionary<string, LocalizedParser> parsers) {
        // Dictionary.Add throws ArgumentException if a parser is already registered under this
        // prefix.
        parsers.Add(StringDecoder2.GetString(1579506431), this);
    }
}
