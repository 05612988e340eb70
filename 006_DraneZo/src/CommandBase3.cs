/// <summary>
/// Handles one tagged layout element. BeginElement enables the shared depth tracker and parses
/// leading parenthesized numbers as width, height and an optional x, y offset. It sets the
/// tracker's offset, origin, size and position, then returns the text from the found delimiter
/// onward. EndElement lowers the depth, then disables and resets the tracker, so each Begin is
/// meant to be closed by an End. RegisterHandlers adds this instance under one decoded tag.
/// </summary>
internal sealed class CommandBase3 : ResourceScope4 {
    internal override string BeginElement(string tag, string text) {
        GetDepthTracker().SetEnabled(true);
        string[] parts;
        // The second Parentheses delimiter is tried before the first; -1 from both leaves every
        // number at zero and returns the text unchanged.
        int index = LayoutUtils.IndexOfNthDelimiter(text, LayoutUtils.DelimiterPair.Parentheses, 2);
        if (index == -1) {
            index = LayoutUtils.IndexOfNthDelimiter(text, LayoutUtils.DelimiterPair.Parentheses, 1);
        }
        float offsetX = 0f;
        float offsetY = 0f;
        float width = 0f;
        float height = 0f;
        if (index >= 0) {
            // Text before the delimiter has one decoded substring removed and is split on both
            // parentheses and commas; RemoveEmptyStrings then drops the blanks the split leaves
            // between adjacent separators.
            parts = text.Substring(0, index).Replace(StringDecoder2.GetString(1580706615), string.Empty).Split(new char[]{'(', ')', ','});
            parts = LayoutUtils.RemoveEmptyStrings(parts);
            // Offsets are read only when more than three numbers are present; otherwise the element
            // starts at 0,0.
            if (parts.Length > 3) {
                offsetX = float.Parse(parts[2]);
                offsetY = float.Parse(parts[3]);
            }
            // Width and height come from the first two numbers and negatives clamp to 0; e.g.
            // pieces -4, 20, 5, 6 give width 0, height 20 and offset 5, 6.
            if (parts.Length != 0) {
                width = System.Math.Max(float.Parse(parts[0]), 0f);
                height = System.Math.Max(float.Parse(parts[1]), 0f);
            }
        }
        GetDepthTracker().SetOffset(new FloatPoint2(offsetX, offsetY));
        // The origin starts as a copy of the offset, so both point at the same coordinates after
        // parsing.
        GetDepthTracker().SetOrigin(new FloatPoint2(GetDepthTracker().GetOffset().X, GetDepthTracker().GetOffset().Y));
        GetDepthTracker().SetSize(new System.Drawing.SizeF(width, height));
        GetDepthTracker().SetPosition(0f, 0f, false);
        if (index != -1) {
            return text.Substring(index);
        }
        return text;
    }
    internal override string EndElement(string text) {
        DecrementDepth();
        GetDepthTracker().SetEnabled(false);
        GetDepthTracker().Reset();
        return text;
    }
    internal override void RegisterHandlers(System.Collections.Generic.Dictionary<string, ResourceScope4> handlers) {
        handlers.Add(StringDecoder2.GetString(1580921863), this);
    }
}
