/// <summary>
/// Parses lines that start with one of two fixed prefixes: one opens a nested, indented layout
/// level and the other closes it, then the rest of the line is processed as ordinary text.
/// Registration maps both prefixes to this one parser.
/// </summary>
internal sealed class PrefixResolver2 : LocalizedParser {
    private static readonly string[] Prefixes = new[] {
        StringDecoder2.GetString(1579450385),
        StringDecoder2.GetString(1579450430),
    };

    public static string FindPrefix(string text) {
        foreach (var prefix in Prefixes) {
            // Prefixes are tried in array order, so if one begins with the other, the earlier
            // entry wins.
            if (text.StartsWith(prefix)) {
                return prefix;
            }
        }

        return null;
    }

    public override bool CanParse(string text) {
        return FindPrefix(text) != null;
    }

    public override ParseResult Parse(string text) {
        // Parse assumes CanParse already returned true; with no matching prefix, prefix is null
        // and the Length access throws.
        string prefix = FindPrefix(text);
        string rest = text.Substring(prefix.Length);
        if (prefix.StartsWith(StringDecoder2.GetString(1579507675))) {
            Context.ContextLevel = Context.ContextLevel + 1;
            Context.BeginLayout();
            // Left is indented first and Height then shrinks by twice the new Left, e.g. Left 10
            // plus a step of 5 gives 15, and Height 100 becomes 70.
            Context.Left = Context.Left + TrackController.StepSizes[1] * Context.DocumentMetrics.GetUnitSize();
            Context.Height = Context.Height - 2f * Context.Left;
            Context.MoveToStart();
            Source.RenderSubLayout(StringDecoder2.GetString(1579451757), string.Empty);
            Source.RenderSubLayout(StringDecoder2.GetString(1579450565), string.Empty);
            Source.RenderSubLayout(StringDecoder2.GetString(1579450576), string.Empty);
            Source.RenderSubLayout(StringDecoder2.GetString(1580953126), string.Empty);
            Source.RenderSubLayout(StringDecoder2.GetString(1579450592), string.Empty);
            Context.MoveToStart();
            Context.Page.SetEnabled(false);
            // The scale here is negative; the closing branch sets a positive 0.6 times the font
            // size.
            Context.SetScale(-0.6f * Context.GetFontSize());
        } else {
            Context.EndLayout();
            Context.ContextLevel = Context.ContextLevel - 1;
            Context.ClearBlocks(true);
            Context.MoveToStart();
            Context.SetScale(0.6f * Context.GetFontSize());
        }

        ProcessText(rest.TrimStart());
        return null;
    }

    internal override void Register(System.Collections.Generic.Dictionary<string, LocalizedParser> parsers) {
        foreach (var prefix in Prefixes) {
            // Dictionary.Add throws if either prefix is already registered.
            parsers.Add(prefix, this);
        }
    }
}
