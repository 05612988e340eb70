/// <summary>
/// Builds layout settings from text lines: each line is tested against five decoded keys in a fixed
/// order, and the first match parses the trimmed text after the first occurrence of a decoded
/// marker as a measurement. If the marker is missing, IndexOf gives -1 and the whole line is
/// parsed. Page width and height are set at once, while margins are gathered into two locals and
/// applied only after every line has been seen.
/// </summary>
internal sealed class MarginReader : LayoutSettings {
    public MarginReader(FontDescriptor3 font, System.Collections.Generic.List<string> lines) : base(font) {
        // -1 stands for a margin that was not given.
        float horizontalMargin = -1f;
        float verticalMargin = -1f;
        foreach (string line in lines) {
            if (line.Contains(StringDecoder2.GetString(1579504586))) {
                SetPageWidth(LayoutUtils.ParseMeasurement(line.Substring(line.IndexOf(StringDecoder2.GetString(1580636868), System.StringComparison.InvariantCulture) + 1).Trim()));
            } else if (line.Contains(StringDecoder2.GetString(1579504597))) {
                SetPageHeight(LayoutUtils.ParseMeasurement(line.Substring(line.IndexOf(StringDecoder2.GetString(1580636868), System.StringComparison.InvariantCulture) + 1).Trim()));
            } else if (line.Contains(StringDecoder2.GetString(1580725805))) {
                horizontalMargin = LayoutUtils.ParseMeasurement(line.Substring(line.IndexOf(StringDecoder2.GetString(1580636868), System.StringComparison.InvariantCulture) + 1).Trim());
                // This key sets both margins; a later line with either single-margin key overrides
                // one of them, so the order of the lines decides the result.
                verticalMargin = horizontalMargin;
            } else if (line.Contains(StringDecoder2.GetString(1580697898))) {
                verticalMargin = LayoutUtils.ParseMeasurement(line.Substring(line.IndexOf(StringDecoder2.GetString(1580636868), System.StringComparison.InvariantCulture) + 1).Trim());
            } else if (line.Contains(StringDecoder2.GetString(1580725851))) {
                horizontalMargin = LayoutUtils.ParseMeasurement(line.Substring(line.IndexOf(StringDecoder2.GetString(1580636868), System.StringComparison.InvariantCulture) + 1).Trim());
            }
        }
        // Runs when at least one margin was given; a missing one falls back to the computed
        // insets. Page width 600 with horizontal margin 50 gives sidebar width 500 and left margin
        // 50 - 72.27 = -22.27.
        if (horizontalMargin >= 0f || verticalMargin >= 0f) {
            horizontalMargin = horizontalMargin.Equals(-1f) ? ComputeTopInset() : horizontalMargin;
            verticalMargin = verticalMargin.Equals(-1f) ? ComputeBottomInset() : verticalMargin;
            SetSidebarWidth(GetPageWidth() - 2f * horizontalMargin);
            SetSidebarHeight(GetPageHeight() - 2f * verticalMargin);
            SetColumnWidth(GetSidebarWidth());
            SetColumnHeight(GetSidebarHeight());
            SetLeftMargin(horizontalMargin - 72.27f);
            SetGutterWidth(verticalMargin - 72.27f - GetIndentWidth() - GetParagraphSpacing());
        }
    }
}
