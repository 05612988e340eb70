/*
 * Turns a delimited formula string into a list of CommandResult layout items. ParseText strips the
 * enclosing delimiter, removes markers and wraps digit runs, then hands the body to ParseSegments.
 * ParseSegments scans it one character at a time and collects plain text in a StringBuilder;
 * FlushText turns that text into glyphs at the shared PenPosition and moves its X forward.
 * Backslash commands go to the first matching handler in a list built by the constructor, ^ and _
 * go to the TokenDispatcher, and braces and operators recurse into ParseSegments. AppendToGroup
 * merges each result into a trailing GroupedSpan, while style, symbol-mode, busy and stopped flags
 * are state that handlers reach through this parser.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Xml.Serialization;
#pragma warning disable 1591

/// <summary>
/// Parser class. Parses a latex formula to CommandResult's
/// </summary>
internal sealed partial class FormulaParser
{
    private readonly IDocumentView view;
    private readonly float lineHeight;
    /// <summary>
    /// Pen shared by every top-level parse: ParseText passes this same instance each time, and
    /// FlushText and brace handling move its X in place.
    /// </summary>
    private readonly PenPosition position;
    private readonly IDictionary<string, Color2> styles;
    private Color2 currentStyle;
    private readonly string fontFamily;
    private readonly string language;
    /// <summary>
    /// Set through SetItalic; while true, CreateGlyphs leaves letters upright instead of adding
    /// Italic.
    /// </summary>
    private bool symbolMode;
    /// <summary>
    /// Cleared at the start of every ParseSegments call, nested ones included, and set by one
    /// specific backslash command.
    /// </summary>
    private bool stopped;
    /// <summary>
    /// The order of this array decides handler priority, because FindHandler takes the first
    /// handler that accepts a command.
    /// </summary>
    private readonly Type[] handlerTypes;
    private readonly List<BaseRenderer> handlers;
    private readonly TokenDispatcher tokenDispatcher;
    /// <summary>
    /// Set by ParseText only for one delimiter form and cleared once parsing returns.
    /// </summary>
    private bool busy;
    /// <summary>
    /// allDelimiters lists the block delimiters first and the inline ones after them, so FindPrefix
    /// prefers a block delimiter when both match.
    /// </summary>
    private static readonly string[] blockDelimiters;
    private static readonly string[] inlineDelimiters;
    private static readonly string[] allDelimiters;

    static FormulaParser()
    {
        blockDelimiters = [StringTable5.Lookup(-844372729), StringTable5.Lookup(-843787244), StringTable5.Lookup(-843787222), StringTable5.Lookup(-845000521), StringTable5.Lookup(-845000514), StringTable5.Lookup(-843787070), StringTable5.Lookup(-843787045), StringTable5.Lookup(-843787018), StringTable5.Lookup(-843787121), StringTable5.Lookup(-843787110), StringTable5.Lookup(-843787086), StringTable5.Lookup(-843786932), StringTable5.Lookup(-843786920), StringTable5.Lookup(-843786890), StringTable5.Lookup(-843787008)];
        inlineDelimiters = [StringTable5.Lookup(-844751169), StringTable5.Lookup(-844227477), StringTable5.Lookup(-844159920), StringTable5.Lookup(-843786980), StringTable5.Lookup(-843786967)];
        // Copies the two arrays one after the other into a single array sized to hold both.
        allDelimiters = new string[inlineDelimiters.Length + blockDelimiters.Length];
        var num = 0;
        foreach (var text in blockDelimiters)
        {
            allDelimiters[num++] = text;
        }

        foreach (var text2 in inlineDelimiters)
        {
            allDelimiters[num++] = text2;
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FormulaParser" /> class.
    /// </summary>
    /// <param name="ctx">Context that was used to create this parser</param>
    public FormulaParser(IDocumentView ctx)
    {
        // One handler is created per entry, in this order, and that order is the lookup order
        // FindHandler uses.
        Type[] obj =
        [
            typeof(ArrayLayout), typeof(LabelLayout2), typeof(MathScriptParser), typeof(LayoutSegment2), typeof(DelimiterElement), typeof(FormulaParser3), typeof(SymbolCodec), typeof(SymbolFontParser),
            typeof(LengthUnitParser), typeof(MatrixHandler), typeof(MathCommandParser), typeof(StyledTextSegmenter), typeof(SymbolHandler2), typeof(ArrowHandler), typeof(EscapeHandler)
        ];
        handlerTypes = obj;
        handlers = new List<BaseRenderer>();
        view = ctx;
        fontFamily = view.GetDocumentTitle();
        language = view.Language();
        // The view's start position seeds the pen that every parse writes into.
        var namedSizes = view.GetStartPosition();
        position = new PenPosition(namedSizes);
        lineHeight = ctx.LineHeight();
        styles = view.GetResources();
        SetCurrentStyle(view.GetDefaultStyle());
        // Handlers get this parser in their constructors before tokenDispatcher is assigned.
        CreateHandlers();
        tokenDispatcher = new TokenDispatcher(this);
    }

    protected internal string Name()
    {
        return language;
    }

    /// <summary>
    /// Returns the first delimiter that inStr starts with, testing block delimiters before inline
    /// ones, or null if none matches; a null inStr throws when StartsWith is called on it.
    /// </summary>
    public static string FindPrefix(string inStr)
    {
        var array = allDelimiters;
        foreach (var text in array)
        {
            if (inStr.StartsWith(text))
            {
                return text;
            }
        }

        return null;
    }

    /// <summary>
    /// Associates the specified name with a style
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="style">Style.</param>
    public void AddStyle(string name, Color2 style)
    {
        // Overwrites any style already stored under the same name.
        styles[name] = style;
    }

    /// <summary>
    /// Gets the current style
    /// </summary>
    /// <returns></returns>
    public Color2 GetCurrentStyle()
    {
        return currentStyle;
    }

    public string GetFontFamily()
    {
        return fontFamily;
    }

    /// <summary>
    /// Returns the line height the parser was built with.
    /// </summary>
    public float GetScale()
    {
        return lineHeight;
    }

    /// <summary>
    /// Parses the given instruction
    /// </summary>
    /// <param name="str">Instruction.</param>
    /// <returns>List of CommandResult</returns>
    public List<CommandResult> ParseText(string str)
    {
        // Null input is rejected before any stripping or parsing takes place.
        if (str == null)
        {
            throw new ParseException3(StringTable5.Lookup(-843786952));
        }

        // ExtractName throws ParseException3 unless the string is enclosed and starts with one of
        // its known delimiters.
        var text = ExtractName(str);
        var text2 = StripMarkers(text);
        var text3 = WrapDigitRuns(text2);
        // The test is made on the original string, not the stripped body, so only this delimiter
        // form gets the extra wrapping and the busy flag.
        if (str.StartsWith(StringTable5.Lookup(-843786890)))
        {
            text3 = StringTable5.Lookup(-843786788) + text3 + StringTable5.Lookup(-843786776);
            SetBusy(true);
        }

        // Root font spec: the parser's font family in Normal mode, with the line height as the
        // size.
        var inClr = new FontSpec2(fontFamily, DefaultMode.Normal, lineHeight);
        var list = ParseSegments(text3, inClr, position, true);
        SetBusy(false);
        return list;
    }

    /// <summary>
    /// Parses the default formula
    /// </summary>
    /// <returns>List of CommandResult</returns>
    internal List<CommandResult> ParseDefault()
    {
        return ParseText(StringTable5.Lookup(-843786874));
    }

    /// <summary>
    /// Parses the given instruction
    /// </summary>
    /// <param name="str">Instruction.</param>
    /// <param name="inClr">ColoredMathStyle.</param>
    /// <param name="inPosition">Position for the next appended CommandResult</param>
    /// <param name="inPercentageOfCurrentFontSize">Flag passed on to the handlers and used for operator spacing</param>
    /// <returns>List of CommandResult created by the parser</returns>
    public List<CommandResult> ParseSegments(string str, FontSpec2 inClr, PenPosition inPosition, bool inPercentageOfCurrentFontSize)
    {
        // Reset here so that every call, recursive ones included, starts with stopped cleared.
        stopped = false;
        // Callers must strip the outer delimiters first; a still-enclosed string is rejected.
        if (TextUtils.IsEnclosedInDelimiters(str))
        {
            throw new ParseException3(string.Concat(StringTable5.Lookup(-843786871), str));
        }

        var list = new List<CommandResult>();
        var text = new StringBuilder();
        var list2 = new List<CommandResult>();
        // TrimStart with an empty array removes leading white space.
        str = str.TrimStart([]);
        var num = 0;
        // Set after an operator, because HandleOperator has already parsed the rest of the string
        // recursively, so the loop must stop.
        var flag = false;
        for (; num < str.Length; num++)
        {
            var c = str[num];
            switch (c)
            {
                // Spaces in the source are dropped; visible spacing comes only from AppendOperator
                // padding.
                case ' ':
                    break;
                // An apostrophe is rendered as a prime character.
                case '\'':
                    text.Append('′');
                    break;
                case '+':
                case '-':
                case '=':
                case '−':
                    // Both the ASCII hyphen and the Unicode minus sign take this path.
                    HandleOperator(text, str, inClr, inPosition, list, num, c, inPercentageOfCurrentFontSize);
                    flag = true;
                    break;
                case '^':
                case '_':
                    text.Append(c);
                    // The dispatcher gets the previous handler result in list2 as the script base,
                    // along with the pending text (which now ends with the script sign) and the
                    // output list; it reports where scanning resumes.
                    list2 = tokenDispatcher.Dispatch(list2, text, list, str, inClr, inPosition, num);
                    num = tokenDispatcher.GetPosition();
                    text.Remove(0, text.Length);
                    break;
                case '\\':
                {
                    // '?' stands in when the backslash is the last character, so the index never
                    // runs past the end.
                    var next = num + 1 < str.Length ? str[num + 1] : '?';
                    if (next == '|')
                    {
                        AppendBar(text, inClr, inPosition, list, DecorationKind.Double);
                        list2?.Clear();
                        // Skips the pipe so it is not handled again as a single bar.
                        num++;
                        break;
                    }

                    // Only the first backslash is appended here; the next iteration visits the
                    // second one, and that one is handled as the start of a command against the
                    // character after it.
                    if (next == '\\')
                    {
                        text.Append(c);
                        break;
                    }

                    // Pending text becomes glyphs now so that it sits before the command output;
                    // it is appended together with the handler result.
                    var list3 = FlushText(text, inPosition, inClr);
                    var text3 = str.Substring(num);
                    var text4 = TextScanner.ReadCommand(text3);
                    // DelimiterElement is tested against the whole remainder from the backslash,
                    // every other handler only against the command name.
                    var text5 = FindHandler(text3, text4);
                    if (text5 != null)
                    {
                        text5.SetNested(inPercentageOfCurrentFontSize);
                        // The handler gets the full string and the backslash index, and
                        // GetPosition afterwards tells the loop where to continue.
                        list2 = text5.ParseSegment(str, inClr, inPosition, num);
                        // When the result starts with a SymbolNode, leading glyphs are built and
                        // shifted left by their own width. With no pending text they take its
                        // place and list2 becomes null, so only those glyphs are appended.
                        if (list2 != null && list2[0] is SymbolNode)
                        {
                            list2 = CreateLeadingGlyphs(list2, inPosition, inClr);
                            if (list3 == null)
                            {
                                list3 = list2;
                                list2 = null;
                            }
                        }

                        AppendHandlerResult(text5, list2, list, list3);
                        num = text5.GetPosition();
                        break;
                    }

                    // Commands that no handler claims are compared with three names. For any other
                    // name num is not advanced, so the loop goes on with the character after the
                    // backslash and the command's letters are appended as plain text.
                    if (text4 == StringTable5.Lookup(-843786688))
                    {
                        view.IsBusy(true);
                        num += text4.Length;
                    }
                    else if (text4 == StringTable5.Lookup(-843786660))
                    {
                        stopped = true;
                        num += text4.Length;
                    }
                    else if (text4 == StringTable5.Lookup(-843786643))
                    {
                        // ApplySetting returns how many characters it used, and the scan skips
                        // that many.
                        num += ApplySetting(text3);
                    }

                    // Pending text flushed before the command is still appended when no handler
                    // matched.
                    AppendHandlerResult(text5, null, list, list3);
                    break;
                }
                case '|':
                    AppendBar(text, inClr, inPosition, list, DecorationKind.Single);
                    // Empties list2, the base the dispatcher would receive for a ^ or _ that
                    // follows.
                    list2?.Clear();
                    break;
                case '{':
                {
                    // Text before the brace goes into the current group first, so the group's
                    // contents come after it.
                    var list4 = FlushText(text, inPosition, inClr);
                    AppendToGroup(list4, list, false);
                    var sb = new StringBuilder();
                    // ReadGroup copies the braced content into sb and returns how many characters
                    // it used.
                    var num2 = TextScanner.ReadGroup(str.Substring(num), sb, false, TextUtils.BracketPair.Braces);
                    list2 = ParseSegments(sb.ToString(), inClr, inPosition, true);
                    if (list2.Count > 0)
                    {
                        // Later output starts at the right edge of the group's contents, as
                        // measured from the items themselves.
                        inPosition.X = TextUtils.MeasureExtent(list2, TextUtils.Direction2.Right);
                        AppendToGroup(list2, list, false);
                    }

                    // One less than the consumed length, because the for loop's own increment adds
                    // the last step.
                    num += num2 - 1;
                    break;
                }
                case '}':
                    // An unmatched closing brace throws InvalidOperationException, not
                    // ParseException3.
                    throw new InvalidOperationException(string.Concat(StringTable5.Lookup(-843786640), str));
                default:
                    text.Append(c);
                    break;
            }

            if (flag)
            {
                break;
            }
        }

        // Text left over at the end of the string, or before an operator break, is added to the
        // trailing group.
        var list5 = FlushText(text, inPosition, inClr);
        AppendToGroup(list5, list, false);
        return list;
    }

    /// <summary>
    /// Sets the current style
    /// </summary>
    /// <param name="style">Style.</param>
    public void SetCurrentStyle(Color2 style)
    {
        currentStyle = style;
    }

    /// <summary>
    /// Activates the symbol mode.
    /// </summary>
    /// <param name="value">If set to <c>true</c> symbol mode is on.</param>
    public void SetItalic(bool value)
    {
        // Despite the method name, this sets symbol mode; when true, CreateGlyphs stops
        // italicizing letters.
        symbolMode = value;
    }

    /// <summary>
    /// Selects a style based on its name.
    /// </summary>
    /// <param name="inFontName">A string representing the name of the style to select.</param>
    public void SetStyleByName(string inFontName)
    {
        // An unknown name throws and the current style stays unchanged.
        if (!styles.ContainsKey(inFontName))
        {
            throw new InvalidOperationException(StringTable5.Lookup(-843790118) + inFontName);
        }

        SetCurrentStyle(styles[inFontName]);
    }

    /// <summary>
    /// Appends the operator to the given string builder
    /// </summary>
    /// <param name="inSize">font size</param>
    /// <param name="b">string builder</param>
    /// <param name="inC">character for operator</param>
    /// <param name="str">current formula</param>
    /// <param name="inI">current parser position</param>
    /// <param name="inStall">if set to <c>true</c> the operator may be padded with spaces.</param>
    private static void AppendOperator(float inSize, StringBuilder b, char inC, string str, int inI, bool inStall)
    {
        var text = inC.ToString();
        if (inC == '-')
        {
            // A hyphen is drawn as the Unicode minus sign.
            text = '−'.ToString();
        }

        // Padding needs all of these: padding enabled, pending text different from two fixed
        // strings, the operator neither first nor last in the string, and the next character not
        // ')'. Example: in "a+b" the plus at index 1 becomes " + ", while in "+b" the plus at
        // index 0 gets no spaces.
        if (inStall && b.ToString() != StringTable5.Lookup(-844758401) && b.ToString() != StringTable5.Lookup(-844756260) &&
            inI < str.Length - 1 && str[inI + 1] != ')' && inI > 0)
        {
            b.Append(' ').Append(text).Append(' ');
        }
        else
        {
            b.Append(text);
        }
    }

    /// <summary>
    /// Reads brace arguments from the command text. If there are none, it falls back to a single
    /// digit at index 6 and counts seven characters as used. The first argument names a default
    /// setting, which gets the value of another setting, and the return value is the number of
    /// characters consumed.
    /// </summary>
    private int ApplySetting(string str)
    {
        var list = new List<string>();
        var num = TextScanner.ReadArguments(str, TextUtils.BracketPair.Braces, list);
        if (list.Count == 0 && str.Length > 6 && char.IsDigit(str[6]))
        {
            list.Add(str.Substring(6, 1));
            num = 7;
        }

        if (list.Count > 0)
        {
            view.DefaultSettings().SetValue(list[0], view.Settings().GetValue(StringTable5.Lookup(-843789094)));
        }

        return num;
    }

    /// <summary>
    /// Pending text always goes before the handler result. A terminal handler's result is merged
    /// into the trailing group, while a non-terminal result is appended as separate shifted
    /// entries. When both lists are null, nothing is added.
    /// </summary>
    private static void AppendHandlerResult(BaseRenderer inB, List<CommandResult> inListM, List<CommandResult> inCurrentBuilderTarget,
        List<CommandResult> extraStuffToAppend)
    {
        if (inListM == null && extraStuffToAppend != null)
        {
            AppendToGroup(extraStuffToAppend, inCurrentBuilderTarget);
        }
        else if (inListM == null)
        {
        }
        else if (inB.IsTerminal())
        {
            if (extraStuffToAppend != null)
            {
                AppendToGroup(extraStuffToAppend, inCurrentBuilderTarget);
            }

            AppendToGroup(inListM, inCurrentBuilderTarget);
        }
        else
        {
            if (extraStuffToAppend != null)
            {
                AppendToGroup(extraStuffToAppend, inCurrentBuilderTarget);
            }

            TextUtils.AppendShifted(inCurrentBuilderTarget, inListM);
        }
    }

    /// <summary>
    /// Takes the last entry off the target, unpacks it if it is a GroupedSpan, appends the new
    /// items shifted after it and pushes one new GroupedSpan. Example: [A] plus [B] gives
    /// [Group(A,B)], and then plus [C] gives [Group(A,B,C)]. A null input leaves the target
    /// untouched, and the keep flag comes only from the latest call.
    /// </summary>
    private static void AppendToGroup(List<CommandResult> currentBuilderCopy, List<CommandResult> outCurrentRunTarget,
        bool pushBackExceedingSequence = false)
    {
        if (currentBuilderCopy == null)
        {
            return;
        }

        var list = new List<CommandResult>();
        if (outCurrentRunTarget.Count != 0)
        {
            var index = outCurrentRunTarget.Count - 1;
            var last = outCurrentRunTarget[index];
            outCurrentRunTarget.RemoveAt(index);
            if (last is GroupedSpan span)
            {
                for (var i = 0; i < span.GetCount(); i++)
                {
                    list.Add(span[i]);
                }
            }
            else
            {
                list.Add(last);
            }
        }

        TextUtils.AppendShifted(list, currentBuilderCopy);
        outCurrentRunTarget.Add(new GroupedSpan(list, pushBackExceedingSequence));
    }

    /// <summary>
    /// Returns the first handler, in creation order, that accepts the input, or null when none
    /// does.
    /// </summary>
    private BaseRenderer FindHandler(string str, string inCommand)
    {
        BaseRenderer handler = null;
        var array = handlers;
        foreach (var item in array)
        {
            if (item.GetType() == typeof(DelimiterElement))
            {
                if (item.CanHandle(str))
                {
                    handler = item;
                    break;
                }

                continue;
            }

            if (item.CanHandle(inCommand))
            {
                handler = item;
                break;
            }
        }

        return handler;
    }

    /// <summary>
    /// Builds one glyph per character, from left to right, and moves inX forward by each glyph's
    /// width. Hebrew characters switch to a fixed font in Regular style with a fixed class. Because
    /// inC is reassigned, that font also applies to every later character in the same call. Spaces
    /// and minus signs get a fixed class, and glyphs left at Auto are classified from their text
    /// and font.
    /// </summary>
    private List<CommandResult> CreateGlyphs(string str, Color2 inS, float inX, float inCurrentY, string inC, FontStyle inT,
        float inCurrentParameterFontSize)
    {
        var list = new List<CommandResult>();
        for (var i = 0; i < str.Length; i++)
        {
            var c = str[i];
            var t = inT;
            var kind = CharacterClassifier.CharacterKind.Auto;
            if (TextUtils.IsHebrewChar(c))
            {
                inC = StringTable5.Lookup(-843786706);
                t = FontStyle.Regular;
                kind = CharacterClassifier.CharacterKind.Fixed;
            }
            else if (!IsSymbolMode() && char.IsLetter(c))
            {
                t |= FontStyle.Italic;
            }
            else if (c == ' ' || c == '−')
            {
                kind = CharacterClassifier.CharacterKind.Fixed;
            }
            else if (IsSymbolMode())
            {
                kind = CharacterClassifier.CharacterKind.Auto;
            }

            var glyph = AppContext2.GetInstance().GetGlyphFactory().CreateGlyph(c.ToString(), inS, inX, inCurrentY, inC, t,
                inCurrentParameterFontSize, Alignment4.Baseline);
            if (kind == CharacterClassifier.CharacterKind.Auto)
            {
                glyph.SetCharacterClass(CharacterClassifier.Classify(glyph.GetText(), glyph.GetFontName()));
            }

            list.Add(glyph);
            inX += TextUtils.GetWidth(glyph);
        }

        return list;
    }

    /// <summary>
    /// Returns null for an empty builder. Otherwise it turns the text into glyphs at the pen using
    /// the current style, moves the pen by their total width and clears the builder.
    /// </summary>
    private List<CommandResult> FlushText(StringBuilder inB, PenPosition inPosition, FontSpec2 inC)
    {
        if (inB.Length == 0)
        {
            return null;
        }

        var list = CreateGlyphs(inB.ToString(), GetCurrentStyle(), inPosition.X, inPosition.Y, inC.GetFontName(), inC.GetFontStyle(),
            inC.GetFontSize());
        inPosition.X += TextUtils.GetWidth(list);
        inB.Remove(0, inB.Length);
        return list;
    }

    /// <summary>
    /// Builds glyphs for a fixed string at the pen and shifts them left by their width, so they end
    /// where the pen stands.
    /// </summary>
    private List<CommandResult> CreateLeadingGlyphs(List<CommandResult> items, PenPosition pos, FontSpec2 ti)
    {
        var list = CreateGlyphs(StringTable5.Lookup(-844756260), GetCurrentStyle(), pos.X, pos.Y, ti.GetFontName(), ti.GetFontStyle(),
            ti.GetFontSize());
        TextUtils.ShiftX(list, -TextUtils.GetWidth(list));
        return list;
    }

    /// <summary>
    /// Returns the input unchanged when the marker is missing. Otherwise each match is bracketed:
    /// one string is inserted before it and another after the digit run that ReadDigits reports,
    /// and the search resumes from that end position in the updated text.
    /// </summary>
    internal static string WrapDigitRuns(string str)
    {
        if (str.IndexOf(StringTable5.Lookup(-843786549)) == -1)
        {
            return str;
        }

        var stringBuilder = new StringBuilder(str);
        var num = str.IndexOf(StringTable5.Lookup(-843786549));
        var text = str;
        while (num != -1)
        {
            text = text.Substring(num);
            var stringBuilder2 = new StringBuilder();
            var inC = num;
            var num2 = num + TextScanner.ReadDigits(text, stringBuilder2);
            stringBuilder.Insert(inC, StringTable5.Lookup(-844751017));
            stringBuilder.Insert(num2 + 1, StringTable5.Lookup(-844751289));
            text = stringBuilder.ToString();
            num = stringBuilder.ToString().IndexOf(StringTable5.Lookup(-843786549), num2);
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Removes every occurrence of two marker strings.
    /// </summary>
    private static string StripMarkers(string str)
    {
        return str.Replace(StringTable5.Lookup(-844753847), string.Empty).Replace(StringTable5.Lookup(-844753817), string.Empty);
    }

    /// <summary>
    /// Strips a fixed-length prefix and suffix chosen by the delimiter the string starts with,
    /// checked in this order. Example: a seven-character string under the first two-character rule
    /// gives Substring(2, 3). A string that matches no rule throws.
    /// </summary>
    internal static string ExtractName(string str)
    {
        if (!TextUtils.IsEnclosedInDelimiters(str))
        {
            throw new ParseException3(StringTable5.Lookup(-843786529) + str);
        }

        if (str.StartsWith(StringTable5.Lookup(-844372729)) && str.Length > 2)
        {
            return str.Substring(2, str.Length - 2 - 2);
        }

        if (str.StartsWith(StringTable5.Lookup(-844751169)) && str.Length > 1)
        {
            return str.Substring(1, str.Length - 1 - 1);
        }

        if (str.StartsWith(StringTable5.Lookup(-844227477)) && str.Length > 2)
        {
            return str.Substring(2, str.Length - 2 - 2);
        }

        if (str.StartsWith(StringTable5.Lookup(-843786980)) && str.Length > 12)
        {
            return str.Substring(12, str.Length - 10 - 12);
        }

        if (str.StartsWith(StringTable5.Lookup(-845000521)) && str.Length > 2)
        {
            return str.Substring(2, str.Length - 2 - 2);
        }

        if (str.StartsWith(StringTable5.Lookup(-843787244)) && str.Length > 19)
        {
            return str.Substring(19, str.Length - 17 - 19);
        }

        if (str.StartsWith(StringTable5.Lookup(-843787070)) && str.Length > 16)
        {
            return str.Substring(16, str.Length - 14 - 16);
        }

        if (str.StartsWith(StringTable5.Lookup(-843786890)) && str.Length > 15)
        {
            return str.Substring(15, str.Length - 13 - 15);
        }

        throw new ParseException3(StringTable5.Lookup(-843786609) + str);
    }

    /// <summary>
    /// Creates one handler per entry of handlerTypes, each bound to this parser, and adds them to
    /// handlers in the same order.
    /// </summary>
    private void CreateHandlers()
    {
        BaseRenderer handler = null;
        var array = handlerTypes;
        foreach (var type in array)
        {
            if (type == typeof(ArrayLayout))
            {
                handler = new ArrayLayout(this);
            }
            else if (type == typeof(LabelLayout2))
            {
                handler = new LabelLayout2(this);
            }
            else if (type == typeof(MathScriptParser))
            {
                handler = new MathScriptParser(this);
            }
            else if (type == typeof(LayoutSegment2))
            {
                handler = new LayoutSegment2(this);
            }
            else if (type == typeof(DelimiterElement))
            {
                handler = new DelimiterElement(this);
            }
            else if (type == typeof(FormulaParser3))
            {
                handler = new FormulaParser3(this);
            }
            else if (type == typeof(SymbolCodec))
            {
                handler = new SymbolCodec(this);
            }
            else if (type == typeof(SymbolFontParser))
            {
                handler = new SymbolFontParser(this);
            }
            else if (type == typeof(LengthUnitParser))
            {
                handler = new LengthUnitParser(this);
            }
            else if (type == typeof(MatrixHandler))
            {
                handler = new MatrixHandler(this);
            }
            else if (type == typeof(MathCommandParser))
            {
                handler = new MathCommandParser(this);
            }
            else if (type == typeof(StyledTextSegmenter))
            {
                handler = new StyledTextSegmenter(this);
            }
            else if (type == typeof(SymbolHandler2))
            {
                handler = new SymbolHandler2(this);
            }
            else if (type == typeof(ArrowHandler))
            {
                handler = new ArrowHandler(this);
            }
            else if (type == typeof(EscapeHandler))
            {
                handler = new EscapeHandler(this);
            }

            handlers.Add(handler);
        }
    }

    private bool IsSymbolMode()
    {
        return symbolMode;
    }

    /// <summary>
    /// Reports the view's IsBusy flag, which ParseSegments sets through one specific command.
    /// </summary>
    internal bool IsEnabled()
    {
        return view.IsBusy();
    }

    internal bool IsBusy()
    {
        return busy;
    }

    internal void SetBusy(bool value)
    {
        busy = value;
    }

    /// <summary>
    /// Delegates to the view's ShowMessage.
    /// </summary>
    internal List<CommandResult> LookupSegments(string inPath, PointCoord virtualEquation)
    {
        return view.ShowMessage(inPath, virtualEquation);
    }

    internal bool IsLoaded()
    {
        return view.IsLoaded();
    }

    internal bool IsStopped()
    {
        return stopped;
    }

    internal void SetStopped(bool value)
    {
        stopped = value;
    }

    /// <summary>
    /// IsOpen and SetOpen read and write the view's capturing flag.
    /// </summary>
    internal bool IsOpen()
    {
        return view.IsCapturing();
    }

    internal void SetOpen(bool setValue)
    {
        view.IsCapturing(setValue);
    }

    internal FontInfo GetFontInfo()
    {
        return view.CreateNumberedItem();
    }

    /// <summary>
    /// Appends the operator to the pending text and flushes it as a group marked keep. It then
    /// parses everything after the operator recursively with the same pen and appends that result,
    /// so each operator adds one recursion level: "a+b+c" nests twice.
    /// </summary>
    private void HandleOperator(StringBuilder inB, string str, FontSpec2 inC, PenPosition inPosition, List<CommandResult> inCurrentRunTarget,
        int inI, char inOperator, bool inExp)
    {
        AppendOperator(inC.GetFontSize(), inB, inOperator, str, inI, inExp);
        var list = FlushText(inB, inPosition, inC);
        AppendToGroup(list, inCurrentRunTarget, true);
        var inIstr = str.Substring(inI + 1);
        var list2 = ParseSegments(inIstr, inC, inPosition, inExp);
        TextUtils.AppendShifted(inCurrentRunTarget, list2);
    }

    /// <summary>
    /// Flushes pending text, then builds one placeholder glyph for a single bar or two for a double
    /// bar. If there was text, the placeholders are appended after it and both go into the trailing
    /// group together.
    /// </summary>
    private void AppendBar(StringBuilder inB, FontSpec2 inC, PenPosition inPosition, List<CommandResult> inCurrentRunTarget, DecorationKind inType)
    {
        var list = FlushText(inB, inPosition, inC);
        List<CommandResult> list2;
        switch (inType)
        {
            case DecorationKind.Single:
                list2 = DelimiterElement.AddPlaceholderGlyph(inPosition, inC, GetCurrentStyle());
                break;
            case DecorationKind.Double:
                list2 = DelimiterElement.AddTwoPlaceholderGlyphs(inPosition, inC, GetCurrentStyle());
                break;
            default:
                throw new ArgumentException(string.Concat(StringTable5.Lookup(-843786419), inType));
        }

        if (list != null)
        {
            TextUtils.AppendShifted(list, list2);
            AppendToGroup(list, inCurrentRunTarget);
        }
        else
        {
            AppendToGroup(list2, inCurrentRunTarget);
        }
    }

    public sealed partial class PenPosition
    {
        /// <summary>
        /// Public mutable coordinates; the same instance is passed down through recursive parses
        /// and is moved in place.
        /// </summary>
        public float X;

        public float Y;

        public PenPosition(float inX, float inY)
        {
            X = inX;
            Y = inY;
        }

        public override string ToString()
        {
            return StringTable5.Lookup(-843787153) + X + StringTable5.Lookup(-843787262) + Y + StringTable5.Lookup(-844753667);
        }
    }

    public sealed class GroupedSpan : LayoutGroup
    {
        /// <summary>
        /// True only for the group that HandleOperator flushes, because AppendToGroup defaults this
        /// to false.
        /// </summary>
        private bool keepGroup;

        public GroupedSpan(List<CommandResult> jlst, bool pushBackExceedingSequence)
        {
            keepGroup = pushBackExceedingSequence;
            AddItems(jlst);
        }

        public bool IsKeepGroup()
        {
            return keepGroup;
        }

        public override string ToString()
        {
            return StringTable5.Lookup(-844755688) + base.ToString();
        }
    }

    /// <summary>
    /// Single comes from a bare pipe and Double from a backslash followed by a pipe.
    /// </summary>
    public enum DecorationKind
    {
        Single,
        Double
    }
}
