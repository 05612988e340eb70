/// <summary>
/// Lays out a token from the Symbols table as a large symbol and attaches up to one subscript and
/// one superscript to it. ParseSegment draws and measures the symbol, then scans the following text
/// for '_' and '^' groups. Each group is parsed through the owning parser eini at a reduced size
/// and placed either after the symbol or, in centered mode, centered below or above it. Finally the
/// pen moves past the widest part. The table pairs a source token with the text actually drawn.
/// </summary>
internal sealed class MathScriptParser : BaseRenderer {
    /// <summary>
    /// Each row is {token, drawn text}. Some rows share the same drawn text, so FindRule, which
    /// searches by drawn text, returns the first such row.
    /// </summary>
    private static readonly string[][] Symbols = new string[][] {
        new string[] { StringTable5.Lookup(-843784769), StringTable5.Lookup(-844682252) },
        new string[] { StringTable5.Lookup(-843784636), StringTable5.Lookup(-843784632) },
        new string[] { StringTable5.Lookup(-843784609), StringTable5.Lookup(-843784606) },
        new string[] { StringTable5.Lookup(-843784599), StringTable5.Lookup(-843784579) },
        new string[] { StringTable5.Lookup(-843784700), StringTable5.Lookup(-843784681) },
        new string[] { StringTable5.Lookup(-843784674), StringTable5.Lookup(-844682252) },
        new string[] { StringTable5.Lookup(-843784672), StringTable5.Lookup(-843784579) },
        new string[] { StringTable5.Lookup(-843784655), StringTable5.Lookup(-844682620) },
        new string[] { StringTable5.Lookup(-843784506), StringTable5.Lookup(-844682519) },
        new string[] { StringTable5.Lookup(-843784502), StringTable5.Lookup(-844664933) }
    };
    private readonly string symbolFontName;
    /// <summary>
    /// Fetched once per instance and used only by CreateSymbol.
    /// </summary>
    private readonly IGraphicsFactory graphicsFactory = AppContext2.fzhg().__n0ad9d08ad6cacfc947e8ed34();
    public MathScriptParser(FormulaParser parser) : base(parser) {
        symbolFontName = eini.Name();
    }
    public override bool IsScriptable() {
        return true;
    }
    /// <summary>
    /// Requires an exact match with a table token, whereas CreateSymbol accepts any token that
    /// begins with one.
    /// </summary>
    public override bool __n040ee2aa56130e86defe6741(string token) {
        foreach (string[] symbol in Symbols) {
            if (token.Equals(symbol[0])) {
                return true;
            }
        }
        return false;
    }
    public override System.Collections.Generic.List<CommandResult> ParseSegment(string text, FontSpec2 font, FormulaParser.PenPosition position, int index) {
        string token = TextScanner.blbq(text.Substring(index));
        int hasMarker;
        // offset becomes 1 when the token contains the marker string and 0 otherwise, and it
        // scales the small position nudges below. Centered layout is used only when
        // eini.IsEnabled() is true and there is no marker; in that case the symbol is drawn 3
        // units larger.
        if (token.IndexOf(StringTable5.Lookup(-844158906)) < 0) {
            hasMarker = 0;
        } else {
            hasMarker = 1;
        }
        float offset = hasMarker;
        bool centered = eini.IsEnabled() && offset == 0f;
        float symbolSize = centered ? font.__n9f38effce59a74136c93efcb() + 3f : font.__n9f38effce59a74136c93efcb();
        // From here on, text holds only what follows the token, while index keeps counting
        // positions in the original string.
        index += token.Length;
        text = text.Substring(index);
        System.Collections.Generic.List<CommandResult> symbol = CreateSymbol(position.ardi, position.ardj, symbolSize, token);
        float symbolWidth = TextUtils.GetWidth((System.Collections.Generic.IList<CommandResult>)symbol);
        float right = TextUtils.MeasureExtent((System.Collections.Generic.IList<CommandResult>)symbol, TextUtils.Direction2.Right);
        System.Collections.Generic.List<CommandResult> result = new System.Collections.Generic.List<CommandResult>();
        result.AddRange(symbol);
        bool hasSubscript = false;
        bool hasSuperscript = false;
        // Two passes, each attaching at most one script, so both '_a^b' and '^b_a' give a
        // subscript and a superscript. A pass skips spaces and stops at the end of the text, at a
        // backslash, or at any character that is not an unused '_' or '^'.
        for (int pass = 0; pass < 2; pass++) {
            for (int i = 0; i < text.Length; i++) {
                if (text[i] == ' ') {
                    index++;
                } else {
                    text = text.Substring(i);
                    if (text.Length <= 0 || text[0] == '\\') {
                        break;
                    }
                    float x = 0f;
                    float y = position.ardj;
                    float scriptSize = 0f;
                    bool isScript = false;
                    if (!hasSubscript && text[0] == '_') {
                        if (centered) {
                            x = position.ardi + symbolWidth / 2f;
                        } else {
                            // Uncentered, the subscript starts at the symbol's right edge, pulled
                            // back by offset, or by twice offset above size 17. With offset 1,
                            // size 20 gives x = ardi + width − 2 and size 12 gives ardi + width −
                            // 1.
                            x = position.ardi + symbolWidth - offset * (1 + System.Math.Sign(System.Math.Max(0f, font.__n9f38effce59a74136c93efcb() - 17f)));
                        }
                        scriptSize = TokenDispatcher.dwie(font.__n9f38effce59a74136c93efcb(), eini.GetScale());
                        y += scriptSize / 2f - offset * 1.5f;
                        isScript = true;
                        hasSubscript = true;
                    } else if (!hasSuperscript && text[0] == '^') {
                        if (centered) {
                            x = position.ardi + symbolWidth / 2f;
                        } else {
                            x = position.ardi + symbolWidth - offset * System.Math.Sign(System.Math.Max(0f, font.__n9f38effce59a74136c93efcb() - 17f));
                            // The superscript pull-back applies only above size 17. When the token
                            // equals the second table token and IsSpecialOperator rejects it, the
                            // superscript moves right by a quarter of the symbol width.
                            if (token == StringTable5.Lookup(-843784636) && !IsSpecialOperator(token)) {
                                x += symbolWidth / 4f;
                            }
                        }
                        // The superscript is raised by half the font size plus 0.5, plus 2 ×
                        // offset when the size is above 12. For example, size 20 with offset 1
                        // gives y − 12.5.
                        y -= font.__n9f38effce59a74136c93efcb() / 2f + (offset * 2f * System.Math.Sign(System.Math.Max(0f, font.__n9f38effce59a74136c93efcb() - 12f)) + 0.5f);
                        scriptSize = TokenDispatcher.dwie(font.__n9f38effce59a74136c93efcb(), eini.GetScale());
                        isScript = true;
                        hasSuperscript = true;
                        // Clearing hasSubscript makes the centered branch below treat this script
                        // as the one above the symbol, and it lets a later '_' still be accepted.
                        hasSubscript = false;
                    }
                    if (!isScript) {
                        break;
                    }
                    System.Text.StringBuilder builder = new System.Text.StringBuilder();
                    // blbk reads the script body after the '_' or '^' into builder and returns the
                    // number of characters it used. The +1 below covers the '_' or '^' itself.
                    int consumed = TextScanner.blbk(text.Substring(1), builder, false);
                    string scriptText = builder.ToString();
                    builder.Remove(0, builder.Length);
                    text = text.Substring(consumed + 1);
                    // The script keeps the two other font values and changes only the size, to
                    // scriptSize.
                    FontSpec2 scriptFont = new FontSpec2(font.__n0f4e64482fe0ab4145bbc732(), font.__n751b72591fc8c3ca88f4079f(), scriptSize);
                    System.Collections.Generic.List<CommandResult> script = eini.ParseSegments(scriptText, scriptFont, new FormulaParser.PenPosition(x, y), false);
                    // A centered script is moved left by half its width so that it sits on x, the
                    // symbol's midpoint. A subscript is then shifted by the difference between the
                    // symbol's and the script's downward extents, plus its line height and
                    // 15/scriptSize. A superscript is shifted by the symbol's upward extent minus
                    // the script's downward extent, plus its logical line height, minus
                    // 5/scriptSize.
                    if (centered) {
                        float scriptWidth = TextUtils.GetWidth((System.Collections.Generic.IList<CommandResult>)script);
                        float scriptHeight = TextUtils.GetLineHeight((System.Collections.Generic.IList<CommandResult>)script, true);
                        TextUtils.ShiftX((System.Collections.Generic.IList<CommandResult>)script, -scriptWidth / 2f);
                        if (hasSubscript) {
                            TextUtils.ShiftY((System.Collections.Generic.IList<CommandResult>)script, TextUtils.MeasureExtent((System.Collections.Generic.IList<CommandResult>)symbol, TextUtils.Direction2.Down) - TextUtils.MeasureExtent((System.Collections.Generic.IList<CommandResult>)script, TextUtils.Direction2.Down) + scriptHeight + 15f / scriptSize);
                        } else {
                            TextUtils.ShiftY((System.Collections.Generic.IList<CommandResult>)script, TextUtils.MeasureExtent((System.Collections.Generic.IList<CommandResult>)symbol, TextUtils.Direction2.Up) - TextUtils.MeasureExtent((System.Collections.Generic.IList<CommandResult>)script, TextUtils.Direction2.Down) + TextUtils.GetLogicalLineHeight(script, false) - 5f / scriptSize);
                        }
                    }
                    // right keeps the furthest right edge of the symbol and its scripts, so the
                    // pen clears a script that reaches past the symbol.
                    float scriptRight = TextUtils.MeasureExtent((System.Collections.Generic.IList<CommandResult>)script, TextUtils.Direction2.Right);
                    if (scriptRight > right) {
                        right = scriptRight;
                    }
                    result.AddRange(script);
                    index += consumed + 1;
                    break;
                }
            }
        }
        // index points just past the last consumed character, so stepping back stores that
        // character's position in einj. The pen then moves to right plus a 3-unit gap.
        index--;
        einj = index;
        position.ardi = right + 3f;
        return result;
    }
    private static bool IsSpecialOperator(string token) {
        if (StringTable5.Lookup(-843784769).Equals(token)) {
            return true;
        }
        return StringTable5.Lookup(-843784674).Equals(token);
    }
    private System.Collections.Generic.List<CommandResult> CreateSymbol(float x, float y, float size, string token) {
        foreach (string[] symbol in Symbols) {
            // The first row whose token is a prefix of the given token wins, so row order matters
            // when one table token begins another. With no match, an empty list is returned.
            if (token.StartsWith(symbol[0])) {
                CommandResult layout = graphicsFactory.CreateTextLayout(symbol[1], eini.GetCurrentStyle(), x, y, symbolFontName, DefaultMode.bsnh, size, (Alignment4)1);
                CommandResult wrapped = ElementFactory7.WrapInContainer(layout);
                return new System.Collections.Generic.List<CommandResult>(new CommandResult[] { wrapped });
            }
        }
        return new System.Collections.Generic.List<CommandResult>();
    }
    public static string[] FindRule(string name) {
        foreach (string[] symbol in Symbols) {
            if (name.Equals(symbol[1])) {
                // Returns a copy so callers cannot change the shared table, or null when no row
                // draws that text.
                return (string[])symbol.Clone();
            }
        }
        return null;
    }
}
