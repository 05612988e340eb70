/// <summary>
/// Turns an RTF token stream into a SectionState of paragraphs, where each paragraph holds text
/// runs and pictures, plus document-level styles, palette, font entries and info fields.
/// ReadDocument pulls tokens from an RtfTokenizer and hands each one to ProcessToken. ProcessToken
/// keeps a stack of character formats, one per open group, and routes control words to
/// ProcessControlWord. Certain control words install a destination handler that takes every token
/// until its group closes. Handlers exist for the font table, color table, style sheet, info,
/// picture and skipped groups. All parsing state lives in instance fields shared across these
/// methods, so one reader parses one stream at a time.
/// </summary>
internal sealed class RtfReader {
    /// <summary>
    /// Font-table entry under construction; null between entries, and while null the handler
    /// ignores control words and text.
    /// </summary>
    private ServerEntry currentFont;
    /// <summary>
    /// Style-sheet entry under construction; null outside an entry group.
    /// </summary>
    private ViewState3 currentStyle;
    /// <summary>
    /// Color being assembled from separate component words; it is added to the palette when a
    /// separator text token arrives.
    /// </summary>
    private System.Drawing.Color currentColor;
    /// <summary>
    /// Last control word seen inside the info destination; the next text token is stored under it.
    /// </summary>
    private string infoKey;
    /// <summary>
    /// Brace depth counted from the active destination's own group. It is set to 1 when a
    /// destination word appears just inside its opening brace, and the handler is cleared when it
    /// reaches 0.
    /// </summary>
    private int groupDepth;
    private RtfTokenizer tokenizer;
    private SectionState section;
    private System.Collections.Generic.Stack<CharFormat> formatStack;
    /// <summary>
    /// When non-null, every token goes to this handler instead of normal processing.
    /// </summary>
    private System.Action<ObjectDescriptor> destinationHandler;
    /// <summary>
    /// Hex text of the open picture group; null when no picture is being read.
    /// </summary>
    private System.Text.StringBuilder pictureHex;
    private PictureType pictureType;
    /// <summary>
    /// Color an entry resets to after being added to the palette (System.Drawing gives it alpha
    /// 255).
    /// </summary>
    private readonly System.Drawing.Color defaultColor = System.Drawing.Color.FromArgb(0, 0, 0);
    /// <summary>
    /// Fallback used only when the format stack is empty; callers receive a clone, so this instance
    /// is never modified.
    /// </summary>
    private readonly CharFormat defaultFormat = new CharFormat();

    // Constructor
    public RtfReader()
    {
    }

    /// <summary>
    /// Each call replaces the tokenizer, section and format stack, then processes tokens until
    /// EndOfDocument and returns the filled section.
    /// </summary>
    public SectionState ReadDocument(System.IO.Stream stream)
    {
        tokenizer = new RtfTokenizer(stream);
        section = new SectionState();
        formatStack = new System.Collections.Generic.Stack<CharFormat>();
        // This base format sits at the bottom of the stack, and GroupEnd never pops it, so
        // CurrentFormat normally peeks a real entry.
        formatStack.Push(new CharFormat());
        ObjectDescriptor token = tokenizer.NextToken();
        while (token.GetKind() != ObjectKind.EndOfDocument)
        {
            ProcessToken(token);
            token = tokenizer.NextToken();
        }
        return section;
    }

    /// <summary>
    /// The handler sees each token before groupDepth changes, so at a GroupEnd it still sees the
    /// depth of the group being closed. Trace for {X{A text}} where X installs a handler: the outer
    /// { is pushed normally; X sets depth 1; the inner { reaches the handler at 1 and raises depth
    /// to 2; A and text reach it at 2; the inner } reaches it at 2 and lowers depth to 1; the outer
    /// } reaches it at 1, lowers depth to 0, clears the handler and then pops normally.
    /// </summary>
    private void ProcessToken(ObjectDescriptor token)
    {
        if (destinationHandler != null)
        {
            destinationHandler(token);
            if (token.GetKind() == ObjectKind.GroupStart)
            {
                groupDepth++;
            }
            else if (token.GetKind() == ObjectKind.GroupEnd)
            {
                groupDepth--;
                if (groupDepth == 0)
                {
                    destinationHandler = null;
                }
            }
            // The GroupEnd that closes the destination falls through to the normal switch so the
            // format pushed for the destination's group is popped as well. Every other token,
            // including nested braces, is consumed by the handler.
            if (token.GetKind() != ObjectKind.GroupEnd || destinationHandler != null)
            {
                return;
            }
        }
        switch (token.GetKind())
        {
        case ObjectKind.GroupStart:
            // A new group starts with a copy of the enclosing format, so changes made inside it
            // are lost when the group closes.
            formatStack.Push(CurrentFormat().Clone());
            return;
        case ObjectKind.GroupEnd:
            // Keeping the base entry means extra closing braces cannot empty the stack.
            if (formatStack.Count > 1)
            {
                formatStack.Pop();
            }
            return;
        case ObjectKind.ControlWord:
            ProcessControlWord(token);
            return;
        case ObjectKind.Text:
        {
            // Text always goes into the last paragraph of the section, and one is created when the
            // section has none.
            RenderState paragraph = (section.GetItems().Count == 0) ? null : section.GetItems()[section.GetItems().Count - 1];
            if (paragraph == null)
            {
                paragraph = new RenderState();
                section.GetItems().Add(paragraph);
            }
            System.Collections.Generic.List<NamedPayload> runs = paragraph.GetBlocks();
            NamedPayload run = new NamedPayload();
            run.SetName(token.GetText());
            // The run holds a snapshot of the current format, so a later control word in the
            // same group does not change runs already added.
            run.SetPayload(CurrentFormat().Clone());
            runs.Add(run);
            return;
        }
        default:
            return;
        }
    }

    /// <summary>
    /// Returns the live top of the stack rather than a copy, so control words that change it affect
    /// the current group and the groups nested in it later.
    /// </summary>
    private CharFormat CurrentFormat()
    {
        if (formatStack.Count != 0)
        {
            return formatStack.Peek();
        }
        return defaultFormat.Clone();
    }

    /// <summary>
    /// Dispatches on the word's length first and then compares against strings from
    /// StringDecoder2.GetString. The format here is the live top of the stack, so its setters
    /// change the current group. The paragraph is the last one in the section or null, and the
    /// AddText and EnsureParagraph helpers create one when it is null.
    /// </summary>
    private void ProcessControlWord(ObjectDescriptor token)
    {
        CharFormat format = CurrentFormat();
        RenderState paragraph = (section.GetItems().Count == 0) ? null : section.GetItems()[section.GetItems().Count - 1];
        string word = token.GetText();
        if (word == null)
        {
            return;
        }
        switch (word.Length)
        {
        case 1:
            switch (word[0])
            {
            case '*':
                // The rest of this group is discarded: SkipDestination ignores every token until
                // depth returns to 0.
                destinationHandler = SkipDestination;
                groupDepth = 1;
                break;
            case '-':
                AddText(StringDecoder2.GetString(1580945858), paragraph);
                break;
            case '_':
                AddText(StringDecoder2.GetString(1580945882), paragraph);
                break;
            case '~':
                AddText(StringDecoder2.GetString(1580691305), paragraph);
                break;
            case 'b':
                // When GetFlag is false, bold is turned on. Otherwise it depends on the index:
                // index 0 clears bold, while 1 or a null index sets it, because null != 0 is true
                // for an int?.
                format.SetBold(token.GetFlag() == false || token.GetIndex() != 0);
                break;
            case 'i':
                format.SetItalic(token.GetFlag() == false || token.GetIndex() != 0);
                break;
            case 'f':
                // A null index is stored as is.
                format.SetFontIndex(token.GetIndex());
                break;
            case 'u':
                if (token.GetIndex().HasValue)
                {
                    // The cast wraps in the default unchecked context, so for example -10 becomes
                    // char 65526.
                    char ch = (char)token.GetIndex().Value;
                    AddText(ch.ToString(), paragraph);
                    // After the character, the tokenizer skips as many characters as the current
                    // format's unicode-skip count.
                    tokenizer.SkipChars(format.GetUnicodeSkip());
                }
                break;
            }
            return;
        case 2:
            if (word == StringDecoder2.GetString(1580630472))
            {
                paragraph = EnsureParagraph(paragraph);
                if (paragraph != null)
                {
                    // A missing parameter becomes 0 here and in the other paragraph setters below.
                    paragraph.SetGap(token.GetIndex() ?? 0);
                }
            }
            else if (word == StringDecoder2.GetString(1580928978))
            {
                format.SetBackColor(token.GetIndex() ?? 0);
            }
            else if (word == StringDecoder2.GetString(1580945763))
            {
                paragraph = EnsureParagraph(paragraph);
                if (paragraph != null)
                {
                    paragraph.SetPadding(token.GetIndex() ?? 0);
                }
            }
            else if (word == StringDecoder2.GetString(1580723068))
            {
                // The word itself is stored as the title, not a parameter.
                section.GetStyles().SetTitle(word);
            }
            else if (word == StringDecoder2.GetString(1580945740))
            {
                // Defaults to 1 when the word has no parameter.
                format.SetUnicodeSkip(token.GetIndex() ?? 1);
            }
            else if (word == StringDecoder2.GetString(1580945735))
            {
                // EnsureParagraph never returns null, so this call needs no check.
                EnsureParagraph(paragraph).SetContext(ParagraphAlignment.Center);
            }
            else if (word == StringDecoder2.GetString(1580945768))
            {
                format.SetForeColor(token.GetIndex() ?? 0);
            }
            else if (word == StringDecoder2.GetString(1580631168))
            {
                paragraph = EnsureParagraph(paragraph);
                if (paragraph != null)
                {
                    paragraph.SetWidth(token.GetIndex() ?? 0);
                }
            }
            else if (word == StringDecoder2.GetString(1581178979))
            {
                paragraph = EnsureParagraph(paragraph);
                if (paragraph != null)
                {
                    paragraph.SetHeight(token.GetIndex() ?? 0);
                }
            }
            else if (word == StringDecoder2.GetString(1580711544))
            {
                paragraph = EnsureParagraph(paragraph);
                if (paragraph != null)
                {
                    paragraph.SetMargin(token.GetIndex() ?? 0);
                }
            }
            else if (word == StringDecoder2.GetString(1580945677))
            {
                EnsureParagraph(paragraph).SetContext(ParagraphAlignment.Justify);
            }
            else if (word == StringDecoder2.GetString(1580493855))
            {
                format.SetUnderline(true);
            }
            else if (word == StringDecoder2.GetString(1580945758))
            {
                EnsureParagraph(paragraph).SetContext(ParagraphAlignment.Left);
            }
            else if (word == StringDecoder2.GetString(1580945786))
            {
                EnsureParagraph(paragraph).SetContext(ParagraphAlignment.Right);
            }
            else if (word == StringDecoder2.GetString(1580945745))
            {
                // Defaults to 24 when the word has no parameter.
                format.SetFontSize(token.GetIndex() ?? 24);
            }
            // Paragraph words start a paragraph when none exists yet. Otherwise they apply to the
            // last paragraph.
            return;
        case 3:
            if (word == StringDecoder2.GetString(1580947084))
            {
                format.SetUnderline(false);
            }
            else if (word == StringDecoder2.GetString(1580947194) || word == StringDecoder2.GetString(1580652376))
            {
                section.GetStyles().SetTitle(word);
            }
            else if (word == StringDecoder2.GetString(1580671747))
            {
                AddText(StringDecoder2.GetString(1580709212), paragraph);
            }
            else if (word == StringDecoder2.GetString(1580947168))
            {
                // Defaults to 1 when the word has no parameter.
                section.GetStyles().SetWidth(token.GetIndex() ?? 1);
            }
            else if (word == StringDecoder2.GetString(1580947078))
            {
                // Starts a fresh RenderState, so later text and paragraph settings go to it, and
                // earlier paragraph settings are not carried over.
                section.GetItems().Add(new RenderState());
            }
            return;
        case 4:
            if (word == StringDecoder2.GetString(1580947096))
            {
                section.GetStyles().SetTitle(word);
            }
            else if (word == StringDecoder2.GetString(1580947117))
            {
                section.GetStyles().SetDepth(token.GetIndex() ?? 0);
            }
            else if (word == StringDecoder2.GetString(1580947110))
            {
                destinationHandler = ReadInfoToken;
                groupDepth = 1;
            }
            else if (word == StringDecoder2.GetString(1580697464))
            {
                AddText(StringDecoder2.GetString(1580706464), paragraph);
            }
            else if (word == StringDecoder2.GetString(1580947131))
            {
                // Only an existing paragraph is reset; unlike other paragraph words, this one does
                // not create a paragraph.
                if (paragraph != null)
                {
                    ResetParagraph(paragraph);
                }
            }
            else if (word == StringDecoder2.GetString(1580671953))
            {
                destinationHandler = ReadPictureToken;
                groupDepth = 1;
                // Each picture gets a new buffer and its type resets to None, so data from an
                // earlier picture cannot mix in.
                pictureHex = new System.Text.StringBuilder();
                pictureType = PictureType.None;
            }
            else if (word == StringDecoder2.GetString(1580716306))
            {
                section.GetItems().Add(new RenderState());
            }
            return;
        case 5:
            if (word == StringDecoder2.GetString(1580224385))
            {
                // Only these four attributes are cleared; font, size, colors and unicode skip stay
                // as they were.
                format.SetBold(false);
                format.SetItalic(false);
                format.SetUnderline(false);
                format.SetStrikeout(false);
            }
            return;
        case 6:
            if (word == StringDecoder2.GetString(1580674343))
            {
                format.SetStrikeout(true);
            }
            else if (word == StringDecoder2.GetString(1580945871))
            {
                format.SetUnderline(false);
            }
            return;
        case 7:
            if (word == StringDecoder2.GetString(1580945668))
            {
                // Defaults to 1252 when the word has no parameter.
                section.GetStyles().SetHeight(token.GetIndex() ?? 1252);
            }
            else if (word == StringDecoder2.GetString(1580945704))
            {
                format.SetBackColor(token.GetIndex() ?? 0);
            }
            else if (word == StringDecoder2.GetString(1580945690))
            {
                destinationHandler = ReadFontTableToken;
                groupDepth = 1;
            }
            return;
        case 8:
            if (word == StringDecoder2.GetString(1580945726))
            {
                // The palette starts empty. The table text then adds one entry per separator, so
                // indices from later color words line up with the palette.
                section.GetStyles().GetPalette().Clear();
                // Starts the first entry from zero components before the table's tokens arrive.
                currentColor = System.Drawing.Color.FromArgb(0, 0, 0);
                destinationHandler = ReadColorTableToken;
                groupDepth = 1;
            }
            return;
        case 9:
            if (word == StringDecoder2.GetString(1580674466))
            {
                format.SetBackColor(token.GetIndex() ?? 0);
            }
            return;
        case 10:
            if (word == StringDecoder2.GetString(1580725032))
            {
                destinationHandler = ReadStyleSheetToken;
                groupDepth = 1;
            }
            return;
        default:
            return;
        }
    }

    /// <summary>
    /// Adds text the same way as a Text token: a run in the given paragraph with a snapshot of the
    /// current format, creating and appending a paragraph when none is given.
    /// </summary>
    private void AddText(string text, RenderState paragraph)
    {
        if (paragraph == null)
        {
            paragraph = new RenderState();
            section.GetItems().Add(paragraph);
        }
        System.Collections.Generic.List<NamedPayload> runs = paragraph.GetBlocks();
        NamedPayload run = new NamedPayload();
        run.SetName(text);
        run.SetPayload(CurrentFormat().Clone());
        runs.Add(run);
    }

    /// <summary>
    /// Returns the given paragraph, or appends a new one to the section and returns it, so callers
    /// then hold the section's last paragraph.
    /// </summary>
    private RenderState EnsureParagraph(RenderState paragraph)
    {
        if (paragraph == null)
        {
            paragraph = new RenderState();
            section.GetItems().Add(paragraph);
        }
        return paragraph;
    }

    /// <summary>
    /// Depth 1 means directly inside the table group, so a brace there opens an entry, and the
    /// entry's own words and text are at depth 2. Words and text in deeper groups are ignored.
    /// </summary>
    private void ReadFontTableToken(ObjectDescriptor token)
    {
        switch (token.GetKind())
        {
        case ObjectKind.GroupStart:
            if (groupDepth == 1)
            {
                // An entry whose port word never appears keeps port 0.
                currentFont = new ServerEntry(0, string.Empty);
            }
            return;
        case ObjectKind.GroupEnd:
            if (groupDepth != 2)
            {
                return;
            }
            // The entry is stored only with a non-negative port and a non-empty host. The host is
            // trimmed and trailing semicolons removed, for example "  Name;" becomes "Name".
            if (currentFont != null && currentFont.GetPort() >= 0 && !string.IsNullOrEmpty(currentFont.GetHost()))
            {
                currentFont.SetHost(currentFont.GetHost().Trim().TrimEnd(';'));
                // The indexer replaces any earlier entry with the same port, so the last one wins.
                section.GetStyles().GetTiles()[currentFont.GetPort()] = currentFont;
            }
            currentFont = null;
            return;
        case ObjectKind.ControlWord:
        {
            if (currentFont == null)
            {
                return;
            }
            if (groupDepth > 2)
            {
                return;
            }
            string word = token.GetText();
            if (word == null)
            {
                return;
            }
            if (word == StringDecoder2.GetString(1580565539))
            {
                currentFont.SetPort(token.GetIndex() ?? 0);
            }
            else if (word == StringDecoder2.GetString(1580945827))
            {
                currentFont.SetTimeout(token.GetIndex() ?? 0);
            }
            else if (word == StringDecoder2.GetString(1580945911)
                || word == StringDecoder2.GetString(1580945888)
                || word == StringDecoder2.GetString(1580945901)
                || word == StringDecoder2.GetString(1580945802)
                || word == StringDecoder2.GetString(1580945816)
                || word == StringDecoder2.GetString(1580945838))
            {
                // Only one of these words is kept; a later one overwrites an earlier one.
                currentFont.SetUser(word);
            }
            return;
        }
        case ObjectKind.Text:
            if (currentFont != null && groupDepth == 2)
            {
                ServerEntry font = currentFont;
                // Text tokens at entry depth are concatenated into the host in arrival order.
                font.SetHost(font.GetHost() + token.GetText());
            }
            return;
        default:
            return;
        }
    }

    /// <summary>
    /// Component words set one channel of the color under construction, and group tokens are
    /// ignored. A text token equal to the separator string adds the color to the palette and
    /// restarts from defaultColor. A table reading R then G then B then separator therefore yields
    /// one palette entry per separator, in order.
    /// </summary>
    private void ReadColorTableToken(ObjectDescriptor token)
    {
        if (token.GetKind() == ObjectKind.ControlWord)
        {
            int value = token.GetIndex() ?? 0;
            // Values are clamped to 0..255, for example 300 gives 255, -5 gives 0, and a missing
            // parameter gives 0.
            byte component = (byte)System.Math.Max(0, System.Math.Min(255, value));
            string word = token.GetText();
            if (word == StringDecoder2.GetString(1580718384))
            {
                currentColor = System.Drawing.Color.FromArgb(currentColor.A, component, currentColor.G, currentColor.B);
            }
            else if (word == StringDecoder2.GetString(1580682037))
            {
                currentColor = System.Drawing.Color.FromArgb(currentColor.A, currentColor.R, component, currentColor.B);
            }
            else if (word == StringDecoder2.GetString(1580718341))
            {
                currentColor = System.Drawing.Color.FromArgb(currentColor.A, currentColor.R, currentColor.G, component);
            }
        }
        else if (token.GetKind() == ObjectKind.Text && token.GetText() == StringDecoder2.GetString(1580697006))
        {
            section.GetStyles().GetPalette().Add(currentColor);
            currentColor = defaultColor;
        }
    }

    /// <summary>
    /// Resets alignment to left and all spacing values to 0; the paragraph's runs and pictures are
    /// kept.
    /// </summary>
    private void ResetParagraph(RenderState paragraph)
    {
        paragraph.SetContext(ParagraphAlignment.Left);
        paragraph.SetWidth(0);
        paragraph.SetHeight(0);
        paragraph.SetMargin(0);
        paragraph.SetPadding(0);
        paragraph.SetGap(0);
    }

    /// <summary>
    /// Group braces are ignored, so nesting inside the info group does not matter.
    /// </summary>
    private void ReadInfoToken(ObjectDescriptor token)
    {
        if (token.GetKind() == ObjectKind.ControlWord)
        {
            infoKey = token.GetText();
            return;
        }
        if (token.GetKind() == ObjectKind.Text && infoKey != null)
        {
            // Only text that directly follows a key is stored, trimmed, under the matching field.
            string value = token.GetText().Trim();
            if (infoKey == StringDecoder2.GetString(1580717654))
            {
                section.GetStyles().GetConfig().SetTitle(value);
            }
            else if (infoKey == StringDecoder2.GetString(1580945840))
            {
                section.GetStyles().GetConfig().SetSubject(value);
            }
            else if (infoKey == StringDecoder2.GetString(1580670810))
            {
                section.GetStyles().GetConfig().SetAuthor(value);
            }
            else if (infoKey == StringDecoder2.GetString(1580248423))
            {
                section.GetStyles().GetConfig().SetKeywords(value);
            }
            // The key is cleared after one text token, so a second text token under the same key
            // is dropped, and so is text under any key that has no match.
            infoKey = null;
        }
    }

    /// <summary>
    /// Drops every token; ProcessToken still tracks depth and ends the skip when the group closes.
    /// </summary>
    private void SkipDestination(ObjectDescriptor token)
    {
    }

    /// <summary>
    /// Builds one style per group: the group's words set its attributes, and its text becomes the
    /// title.
    /// </summary>
    private void ReadStyleSheetToken(ObjectDescriptor token)
    {
        switch (token.GetKind())
        {
        // Any opening brace, including a nested one, replaces the style being built.
        case ObjectKind.GroupStart:
            currentStyle = new ViewState3();
            return;
        case ObjectKind.GroupEnd:
            if (currentStyle != null)
            {
                if (!string.IsNullOrEmpty(currentStyle.GetTitle()))
                {
                    currentStyle.SetTitle(currentStyle.GetTitle().Trim().TrimEnd(';'));
                }
                // Only the first style for a level is kept; a later one with the same level is
                // dropped. This is the opposite of the font table, where the later entry wins.
                if (section.GetStyles().GetRecords().ContainsKey(currentStyle.GetLevel()) == false)
                {
                    section.GetStyles().GetRecords()[currentStyle.GetLevel()] = currentStyle;
                }
            }
            currentStyle = null;
            return;
        case ObjectKind.ControlWord:
        {
            if (currentStyle == null)
            {
                return;
            }
            string word = token.GetText();
            if (word == null)
            {
                return;
            }
            switch (word.Length)
            {
            case 1:
                switch (word[0])
                {
                case 'b':
                    currentStyle.GetLegend().SetBold(token.GetFlag() == false || token.GetIndex() != 0);
                    break;
                case 'i':
                    currentStyle.GetLegend().SetItalic(token.GetFlag() == false || token.GetIndex() != 0);
                    break;
                case 'f':
                    currentStyle.GetLegend().SetFontIndex(token.GetIndex());
                    break;
                case 's':
                    // A one-letter word marks the style as a paragraph style, and the two-letter
                    // word below marks it as a character style; both set the level, with 0 when no
                    // parameter is given.
                    currentStyle.SetLevel(token.GetIndex() ?? 0);
                    currentStyle.SetTheme(StyleKind3.Paragraph);
                    break;
                }
                return;
            case 2:
                if (word == StringDecoder2.GetString(1580945768))
                {
                    currentStyle.GetLegend().SetForeColor(token.GetIndex() ?? 0);
                }
                else if (word == StringDecoder2.GetString(1580928978))
                {
                    currentStyle.GetLegend().SetBackColor(token.GetIndex() ?? 0);
                }
                else if (word == StringDecoder2.GetString(1580719262))
                {
                    currentStyle.SetLevel(token.GetIndex() ?? 0);
                    currentStyle.SetTheme(StyleKind3.Character);
                }
                else if (word == StringDecoder2.GetString(1580945745))
                {
                    currentStyle.GetLegend().SetFontSize(token.GetIndex() ?? 24);
                }
                else if (word == StringDecoder2.GetString(1580493855))
                {
                    currentStyle.GetLegend().SetUnderline(true);
                }
                return;
            case 5:
                if (word == StringDecoder2.GetString(1580945492))
                {
                    // Without a parameter, the value falls back to the style's current level.
                    currentStyle.SetHeight(token.GetIndex() ?? currentStyle.GetLevel());
                }
                return;
            case 6:
                if (word == StringDecoder2.GetString(1580945871))
                {
                    currentStyle.GetLegend().SetUnderline(false);
                }
                return;
            case 8:
                if (word == StringDecoder2.GetString(1580945479))
                {
                    // Defaults to 222 when the word has no parameter.
                    currentStyle.SetWidth(token.GetIndex() ?? 222);
                }
                return;
            default:
                return;
            }
        }
        case ObjectKind.Text:
            if (currentStyle != null)
            {
                ViewState3 style = currentStyle;
                // Text pieces are appended to the title, and the closing brace trims it.
                style.SetTitle(style.GetTitle() + token.GetText());
            }
            return;
        default:
            return;
        }
    }

    /// <summary>
    /// Control words set the picture type, and text tokens at any depth inside the group add to the
    /// hex buffer.
    /// </summary>
    private void ReadPictureToken(ObjectDescriptor token)
    {
        if (token.GetKind() == ObjectKind.ControlWord)
        {
            string word = token.GetText();
            if (word == StringDecoder2.GetString(1580945512))
            {
                pictureType = PictureType.Jpeg;
            }
            else if (word == StringDecoder2.GetString(1580945529))
            {
                pictureType = PictureType.Png;
            }
            else if (word == StringDecoder2.GetString(1580945423))
            {
                pictureType = PictureType.Emf;
            }
        }
        else if (token.GetKind() == ObjectKind.Text)
        {
            if (pictureHex != null)
            {
                pictureHex.Append(token.GetText());
            }
        }
        else if (token.GetKind() == ObjectKind.GroupEnd && groupDepth == 1 && pictureHex != null)
        {
            // The handler runs before depth is lowered, so depth 1 here means the picture group's
            // own closing brace; after flushing, the buffer is cleared so the picture is added
            // once.
            FlushPicture();
            pictureHex = null;
        }
    }

    /// <summary>
    /// Converts the buffered hex to bytes and attaches a Payload to the section's last paragraph,
    /// creating one if none exists.
    /// </summary>
    private void FlushPicture()
    {
        // An empty buffer or an empty result adds nothing.
        if (pictureHex == null || pictureHex.Length == 0)
        {
            return;
        }
        try
        {
            byte[] data = HexToBytes(pictureHex.ToString());
            if (data.Length == 0)
            {
                return;
            }
            Payload picture = new Payload();
            picture.SetData(data);
            picture.SetHandler(pictureType);
            // When no type word was seen, the type is inferred from the leading bytes and
            // otherwise stays None.
            if (picture.GetHandler() == PictureType.None)
            {
                // The first check compares bytes 0 and 1, and the second compares bytes 1 to 3,
                // against fixed values.
                if (data.Length > 2 && data[0] == 255 && data[1] == 216)
                {
                    picture.SetHandler(PictureType.Jpeg);
                }
                else if (data.Length > 4 && data[1] == 80 && data[2] == 78 && data[3] == 71)
                {
                    picture.SetHandler(PictureType.Png);
                }
            }
            // Pictures go into the paragraph's notes, not its text runs.
            RenderState paragraph = (section.GetItems().Count == 0) ? null : section.GetItems()[section.GetItems().Count - 1];
            if (paragraph == null)
            {
                paragraph = new RenderState();
                section.GetItems().Add(paragraph);
            }
            paragraph.GetNotes().Add(picture);
        }
        catch (global::System.Exception)
        {
        }
    }

    /// <summary>
    /// Keeps only hex digits, so spaces, line breaks and other characters are dropped. It then pads
    /// an odd count with a leading zero and converts each pair. Trace: "a b\n3" gives "ab3", then
    /// "0ab3", then bytes 10 and 179. Empty input gives an empty array.
    /// </summary>
    private byte[] HexToBytes(string hex)
    {
        char c;
        string digits;
        int index, j;
        byte[] bytes;
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(hex.Length);
        string source = hex;
        for (j = 0; j < source.Length; j++)
        {
            c = source[j];
            {
                if ((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'))
                {
                    stringBuilder.Append(c);
                }
            }
        }
        digits = stringBuilder.ToString();
        // The padding goes at the front, which shifts every pair by one digit compared with
        // padding at the end.
        if (digits.Length % 2 != 0)
        {
            digits = digits.PadLeft(digits.Length + 1, '0');
        }
        bytes = new byte[digits.Length / 2];
        for (index = 0; index < bytes.Length; index++)
        {
            // Each pair is read as base-16, and Convert.ToByte accepts both upper and lower case
            // digits.
            bytes[index] = global::System.Convert.ToByte(digits.Substring(index * 2, 2), 16);
        }
        return bytes;
    }
}
