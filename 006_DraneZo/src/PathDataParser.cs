/*
 * Turns escape-introduced control words in a byte stream into handler objects. ReadBlock takes the
 * 0x1B code as its token type and reads from the byte after it, collecting a word. ProcessWord
 * derives a registry key from that word and picks a handler, either by prefix rules or through
 * CreateHandler with the key. It then passes the handler, the word and the stream to the inherited
 * __nffe9dc188f2578eaab895e81 and returns that call's result. For operand words, the inner
 * ScriptStreamReader then reads the bytes that follow. Words that no rule covers are added to the
 * shared missingNames and reported as a LookupException on the host request. RegisterTypes fills
 * the inherited typeRegistry, and several of its keys are the same decoded strings the word rules
 * test.
 */
using System.Text;
using System.Text.RegularExpressions;

internal sealed class PathDataParser : ResourceLoader9
{
    /// <summary>
    /// Decides in ReadBlock whether a punctuation-led word is an operand; it is built once for the
    /// type, and RunSelfCheck tests it against sample strings.
    /// </summary>
    private static readonly Regex wordPattern = new Regex(StringDecoder2.GetString(1581202300));

    /// <summary>
    /// When this matches a non-operand word, ProcessWord cuts the key down to the word's first
    /// character.
    /// </summary>
    private static readonly Regex shortNamePattern = new Regex(StringDecoder2.GetString(1581202290));

    /// <summary>
    /// When this matches a non-operand word, the key becomes the first plus last character; it is
    /// tested after shortNamePattern, so it wins when both match.
    /// </summary>
    private static readonly Regex suffixNamePattern = new Regex(StringDecoder2.GetString(1581202237));

    /// <summary>
    /// Both constructors build the inner reader only after the base constructor has run, because
    /// the reader is created from the inherited host.
    /// </summary>
    public PathDataParser()
    {
        CreateInnerHandler();
    }

    public PathDataParser(DocumentLoader2 reader)
        : base(reader)
    {
        CreateInnerHandler();
    }

    private void CreateInnerHandler()
    {
        innerHandler = new ScriptStreamReader(host);
    }

    /// <summary>
    /// Reads the bytes that follow an operand word in ReadBlock; it can be replaced through
    /// SetInnerHandler, and ReadBlock uses whatever instance is current.
    /// </summary>
    private ScriptStreamReader innerHandler;

    public ScriptStreamReader GetInnerHandler()
    {
        return innerHandler;
    }

    public void SetInnerHandler(ScriptStreamReader value)
    {
        innerHandler = value;
    }

    /// <see cref="ResourceLoader9.ReadBlock"/>
    public override bool ReadBlock(int token_type, System.IO.Stream ReadStream)
    {
        // Only the 0x1B escape code is accepted as token type; anything else is rejected with an
        // ArgumentException before the stream is touched.
        if (token_type != 0x1B)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581202377));
        }

        // Position of the byte after the escape, kept so that an escape followed directly by a
        // second escape can rewind to it.
        long startPosition = ReadStream.Position;
        StringBuilder b = new StringBuilder();

        try
        {
            // The first byte after the escape decides the path, and it is also the first character
            // of the word.
            token_type = ReadStream.ReadByte();
            b.Append((char)token_type);
            // Bytes from '0' to '~': only the five single-character codes below become words; any
            // other byte is pushed back by seeking one byte back, so the next read of the stream
            // sees it again.
            if (token_type > '/' && token_type < 127)
            {
                // Each code is the first character of a decoded string; the same five strings are
                // keys in RegisterTypes, so a change here must be matched there.
                if (token_type == StringDecoder2.GetString(1580565802)[0]
                    || token_type == StringDecoder2.GetString(1581198198)[0]
                    || token_type == StringDecoder2.GetString(1580636868)[0]
                    || token_type == StringDecoder2.GetString(1580704169)[0]
                    || token_type == StringDecoder2.GetString(1580704161)[0])
                {
                    ProcessWord(b.ToString(), ReadStream, false);
                    return true;
                }

                ReadStream.Seek(ReadStream.Position - 1, System.IO.SeekOrigin.Begin);
                return true;
            }

            // Bytes from '!' to '/' start a longer word that keeps growing until a terminator is
            // read.
            if (token_type > ' ' && token_type < '0')
            {
                bool found = false;

                // The loop also ends at end of stream, where ReadByte returns -1.
                do
                {
                    token_type = ReadStream.ReadByte();
                    b.Append((char)token_type);
                    // Stops after a byte from '@' to '^', which stays in the word, or after a '-'
                    // directly following a digit; for example the bytes '!', '1', '2', '-' give
                    // the word "!12-".
                    if (token_type > '?' && token_type < '_' || (token_type == '-' && b.Length > 1 && char.IsDigit(b[b.Length - 2])))
                    {
                        found = true;
                        break;
                    }
                    else if (token_type == 27)
                    {
                        // A further escape also ends the word, but it is removed from the word and
                        // un-read so the next read of the stream starts at it.
                        found = true;
                        b.Remove(b.Length - 1, 1);
                        ReadStream.Seek(ReadStream.Position - 1, System.IO.SeekOrigin.Begin);
                        break;
                    }
                } while (!found && token_type != -1);

                // Words that wordPattern rejects are plain control words: they go to ProcessWord
                // with no operand handling and no inner read.
                if (!wordPattern.Match(b.ToString()).Success)
                {
                    ProcessWord(b.ToString(), ReadStream, false);
                    return true;
                }

                // A matching word is an operand: its key keeps only first and last character, and
                // the inner reader then consumes what follows from the current position.
                ProcessWord(b.ToString(), ReadStream, true);
                innerHandler.ReadBlock(0, ReadStream);
                return true;
            }
            else if (token_type != 27)
            {
                // Reached for a first byte that is in neither range above and is not another
                // escape (space, control bytes, bytes from 127 up, or end of stream); that byte
                // stays consumed and nothing is processed.
                return true;
            }

            // Escape directly followed by escape: rewind to the second escape so it is read again,
            // and process the one-character word it forms.
            ReadStream.Seek(startPosition, System.IO.SeekOrigin.Begin);

            ProcessWord(b.ToString(), ReadStream, false);
        }
        catch (System.IO.IOException e)
        {
            // I/O and access failures go to the inherited HandleError instead of propagating;
            // every path that does not throw returns true.
            HandleError(e);
        }
        catch (System.UnauthorizedAccessException e)
        {
            HandleError(e);
        }

        return true;
    }

    private int ProcessWord(string word, System.IO.Stream ReadStream, bool is_operand)
    {
        // Derives the key used for CreateHandler and for missing-name reports; a one-character
        // word keeps just that character.
        string font_name = word.Substring(0, 1);

        if (word.Length > 1)
        {
            if (is_operand)
            {
                // Operand keys are first plus last character, so "!12-" gives "!-".
                font_name = word.Substring(0, 1) + word.Substring(word.Length - 1);
            }
            else
            {
                // Non-operand keys start as the first two plus the last character, e.g. "(s12H"
                // gives "(sH". If the last character is a digit, the whole word is kept, and the
                // two patterns below can still override that, in order.
                font_name = word.Substring(0, 2) + word.Substring(word.Length - 1);

                if (char.IsDigit(font_name[font_name.Length - 1]))
                {
                    font_name = word;
                }

                if (shortNamePattern.Match(word).Success)
                {
                    font_name = word.Substring(0, 1);
                }

                if (suffixNamePattern.Match(word).Success)
                {
                    font_name = word.Substring(0, 1) + word.Substring(word.Length - 1);
                }
            }
        }

        IBinaryData op_with_text_position = null;

        // Words longer than four characters with three or more letters go through the prefix
        // rules; with fewer letters, the derived key goes straight to CreateHandler.
        if (word.Length > 4)
        {
            if (HasManyLetters(word))
            {
                // The prefixes are decoded strings tested in this order, so if one prefix begins
                // another, the earlier test wins; several are also RegisterTypes keys mapped to
                // the very types built here.
                if (word.StartsWith(StringDecoder2.GetString(1581198298)))
                {
                    op_with_text_position = new WordBlock();
                }
                else if (word.StartsWith(StringDecoder2.GetString(1581199026)) || word.StartsWith(StringDecoder2.GetString(1581197637)))
                {
                    op_with_text_position = new PlacementSettings();
                }
                else if (word.StartsWith(StringDecoder2.GetString(1581197996)))
                {
                    op_with_text_position = new DurationSpec();
                }
                else if (word.StartsWith(StringDecoder2.GetString(1581199333)))
                {
                    op_with_text_position = new GridPosition2();
                }
                else if (word.StartsWith(StringDecoder2.GetString(1581198920)))
                {
                    // A word with this prefix ending in uppercase 'X' is split into several
                    // operands by ProcessCompoundWord, and no handler is returned for the word
                    // itself.
                    char ch = word[word.Length - 1];
                    if (ch == 'X')
                    {
                        ProcessCompoundWord(word);
                        return 0;
                    }
                    else
                    {
                        op_with_text_position = new TextCommand();
                    }
                }
                else if (word.StartsWith(StringDecoder2.GetString(1581199182)))
                {
                    op_with_text_position = new CompactSpec();
                }
                else if (word.StartsWith(StringDecoder2.GetString(1581198002)))
                {
                    op_with_text_position = new LayoutCode();
                }
                else if (word.StartsWith(StringDecoder2.GetString(1581200720)))
                {
                    op_with_text_position = new DimensionSpec2();
                }
                else if (word.StartsWith(StringDecoder2.GetString(1581199314)))
                {
                    // RangeHeader.ValuePattern separates the two readings of this prefix.
                    if (RangeHeader.ValuePattern.Match(word).Success)
                    {
                        op_with_text_position = new RangeHeader(true);
                    }
                    else
                    {
                        op_with_text_position = new ColorAdjustment();
                    }
                }
                else if (word.StartsWith(StringDecoder2.GetString(1581198430)))
                {
                    var ch = word[word.Length - 1];
                    // A last character above 'I' in code order, except 'S', selects
                    // FeatureTagParser; for example 'T' or 'a' does, while 'S', 'A' or '9' does
                    // not.
                    if (ch > 'I' && ch != 'S')
                    {
                        op_with_text_position = new FeatureTagParser();
                    }
                    else
                    {
                        op_with_text_position = new ChannelDescriptor2();
                    }
                }
                else if (word.StartsWith(StringDecoder2.GetString(1581198726)))
                {
                    // The final character picks one of three handlers; lowercase letters and
                    // digits fall to the default.
                    switch (word[word.Length - 1])
                    {
                        case 'Q':
                        case 'G':
                        case 'W':
                            op_with_text_position = new ParameterSet();
                            break;
                        case 'H':
                        case 'V':
                        case 'A':
                        case 'B':
                        case 'P':
                            op_with_text_position = new icj();
                            break;
                        default:
                            op_with_text_position = new pgr();
                            break;
                    }
                }
                else
                {
                    // No prefix fits: a word with at most four letters, whose second and third
                    // letters match ignoring case, is rewritten and tried again from the start.
                    string w = NormalizeRepeatedLetters(word);
                    if (w != null)
                        return ProcessWord(w, ReadStream, is_operand);

                    // Otherwise the key is added to the static missingNames of the base class, and
                    // a LookupException for it goes into the host request's collection; no handler
                    // is set, so 0 is returned.
                    ResourceLoader9.missingNames.Add(font_name);

                    host.GetRequest().__n29b39e35568116b94815b12c().Add(new LookupException(font_name));
                }
            }
            else
            {
                op_with_text_position = CreateHandler(font_name);
            }
        }
        else if (word.Equals(StringDecoder2.GetString(1581202431)))
        {
            // A short word equal to this decoded string gets a RangeHeader directly, without using
            // its key.
            op_with_text_position = new RangeHeader(true);
        }
        else
        {
            // One short key is remapped before lookup; the target is the RegisterTypes key for
            // IndexValue2.
            if (font_name.Equals(StringDecoder2.GetString(1581202416)))
                font_name = StringDecoder2.GetString(1581198473);

            op_with_text_position = CreateHandler(font_name);
        }

        // With no handler, 0 is returned and the helper below is not called.
        if (op_with_text_position == null)
        {
            return 0;
        }

        // The handler, the full word and the stream are passed on, and that call's int result
        // becomes ProcessWord's result.
        return __nffe9dc188f2578eaab895e81(op_with_text_position, word, ReadStream);
    }

    /// <summary>
    /// True when the word has at least three letters; for example "(s12H" has two and gives false.
    /// </summary>
    private static bool HasManyLetters(string word)
    {
        int cnt = 0;
        foreach (var ch in word.ToCharArray())
        {
            if (char.IsLetter(ch))
            {
                cnt++;
            }
        }

        return cnt > 2;
    }

    /// <summary>
    /// Returns null unless the word has at most four letters and its second and third letters are
    /// equal ignoring case. Otherwise it returns the first two characters, plus the characters
    /// after the last exact occurrence of the second letter up to the next-to-last character, plus
    /// the third letter.
    /// </summary>
    private static string NormalizeRepeatedLetters(string word)
    {
        char[] letters = new char[2];
        int i = 0;
        foreach (var ch in word.ToCharArray())
        {
            if (char.IsLetter(ch))
            {
                // Slots 0 and 1 receive the second and third letters; the first and fourth are
                // only counted, and a fifth letter ends the method with null.
                if (i > 0 && i < 3)
                {
                    letters[i - 1] = ch;
                }
                else if (i > 3)
                {
                    return null;
                }

                i++;
            }
        }

        if (char.ToLower(letters[0]) == char.ToLower(letters[1]))
        {
            StringBuilder sb = new StringBuilder(word.Substring(0, 2));
            // Example: "(kaA12X" has letters k, a, A, X. The letter 'a' is found at index 2, the
            // slice from index 3 to 5 is "A12", and the result is "(kA12A".
            int firstDodIndex = word.LastIndexOf(letters[0], word.Length - 2);
            int count = word.Length - 2;
            string operatorName = word.Substring(firstDodIndex + 1, count - firstDodIndex);

            sb.Append(operatorName);
            sb.Append(letters[1]);

            return sb.ToString();
        }

        return null;
    }

    private void ProcessCompoundWord(string word)
    {
        // Drops the first two characters, then walks the rest: digits collect into a number, and
        // each letter closes a group made of the decoded prefix, that number and the letter.
        word = word.Substring(2);

        IBinaryData op_with_text_position = null;

        StringBuilder font_size = new StringBuilder();

        foreach (var ch in word.ToCharArray())
        {
            if (char.IsLetter(ch))
            {
                var result = StringDecoder2.GetString(1581198920) +
                             font_size.ToString() +
                             ch;

                op_with_text_position = null;

                // Only x, y and s, in either case, make handlers; any other letter still ends its
                // group and discards its digits. Example: the remainder "10x5y3X" yields x with
                // 10, y with 5 and X with 3.
                if (ch == 'x' || ch == 'X')
                {
                    op_with_text_position = new SwitchOperand();
                }
                else if (ch == 'y' || ch == 'Y')
                {
                    op_with_text_position = new Sequence();
                }
                else if (ch == 's' || ch == 'S')
                {
                    op_with_text_position = new IntegerOperand2();
                }

                if (op_with_text_position != null)
                {
                    // No stream is passed for these split operands, and the helper's results are
                    // not kept.
                    __nffe9dc188f2578eaab895e81(op_with_text_position, result, null);
                }

                // Each group starts with an empty number; digits after the final letter never form
                // a group.
                font_size = new StringBuilder();
            }
            else if (char.IsDigit(ch))
            {
                font_size.Append(ch);
            }
        }
    }

    /// <see cref="ResourceLoader9.RegisterTypes"/>
    internal override void RegisterTypes()
    {
        // Keys are decoded strings, among them the five single-character codes ReadBlock tests,
        // several ProcessWord prefixes and the remap target for short words, so changing a key
        // here means changing it in those places too.
        typeRegistry.Add(StringDecoder2.GetString(1581197426), typeof(NumberedToken4));
        typeRegistry.Add(StringDecoder2.GetString(1581197400), typeof(LevelAction));
        typeRegistry.Add(StringDecoder2.GetString(1581197415), typeof(FloatOperator));
        typeRegistry.Add(StringDecoder2.GetString(1581197337), typeof(FloatValue3));
        typeRegistry.Add(StringDecoder2.GetString(1581197348), typeof(IndexedItem9));
        typeRegistry.Add(StringDecoder2.GetString(1581198198), typeof(ViewBoxAdjuster));
        typeRegistry.Add(StringDecoder2.GetString(1581198094), typeof(NumericOperator));
        typeRegistry.Add(StringDecoder2.GetString(1581198101), typeof(ConstantOffsetOperand));
        typeRegistry.Add(StringDecoder2.GetString(1581198112), typeof(HexIntOperand));
        typeRegistry.Add(StringDecoder2.GetString(1581198287), typeof(jxl));
        typeRegistry.Add(StringDecoder2.GetString(1581198298), typeof(WordBlock));
        typeRegistry.Add(StringDecoder2.GetString(1581198334), typeof(IntegerToken));
        typeRegistry.Add(StringDecoder2.GetString(1581198213), typeof(ReferenceValue2));
        typeRegistry.Add(StringDecoder2.GetString(1581198224), typeof(IndexedTag));
        typeRegistry.Add(StringDecoder2.GetString(1581197928), typeof(RangeHeader));
        typeRegistry.Add(StringDecoder2.GetString(1581197943), typeof(ErrorCode3));
        typeRegistry.Add(StringDecoder2.GetString(1581197826), typeof(IntValue));
        typeRegistry.Add(StringDecoder2.GetString(1581197865), typeof(IntegerValue));
        typeRegistry.Add(StringDecoder2.GetString(1581197876), typeof(ScalarValue));
        typeRegistry.Add(StringDecoder2.GetString(1581198895), typeof(IndexedToken2));
        typeRegistry.Add(StringDecoder2.GetString(1581198906), typeof(VersionTag));
        typeRegistry.Add(StringDecoder2.GetString(1581199041), typeof(NumberedName));
        typeRegistry.Add(StringDecoder2.GetString(1581199084), typeof(NumericReference));
        typeRegistry.Add(StringDecoder2.GetString(1581199099), typeof(DefaultRenderer));
        typeRegistry.Add(StringDecoder2.GetString(1581198989), typeof(ValueAction));
        typeRegistry.Add(StringDecoder2.GetString(1581199000), typeof(RowReference));
        typeRegistry.Add(StringDecoder2.GetString(1581199015), typeof(PageNumberTag));
        typeRegistry.Add(StringDecoder2.GetString(1580244065), typeof(PlacementSettings));
        typeRegistry.Add(StringDecoder2.GetString(1581197660), typeof(yuf));
        typeRegistry.Add(StringDecoder2.GetString(1581197675), typeof(FloatOption));
        typeRegistry.Add(StringDecoder2.GetString(1581197686), typeof(wgm));
        typeRegistry.Add(StringDecoder2.GetString(1580704169), typeof(TextValue));
        typeRegistry.Add(StringDecoder2.GetString(1580704161), typeof(ylk));
        typeRegistry.Add(StringDecoder2.GetString(1581197597), typeof(IndexReference));
        typeRegistry.Add(StringDecoder2.GetString(1581197614), typeof(LiteralParser2));
        typeRegistry.Add(StringDecoder2.GetString(1581197600), typeof(NumberedReference2));
        typeRegistry.Add(StringDecoder2.GetString(1581197775), typeof(SignedLevelControlWord));
        typeRegistry.Add(StringDecoder2.GetString(1581197786), typeof(FlaggedToken));
        typeRegistry.Add(StringDecoder2.GetString(1581197793), typeof(ModeCommand));
        typeRegistry.Add(StringDecoder2.GetString(1581197708), typeof(OffsetControlWord));
        typeRegistry.Add(StringDecoder2.GetString(1581197723), typeof(ReferenceToken));
        typeRegistry.Add(StringDecoder2.GetString(1581197734), typeof(GlyphReference));
        typeRegistry.Add(StringDecoder2.GetString(1581197389), typeof(IndexedRegister));
        typeRegistry.Add(StringDecoder2.GetString(1581198019), typeof(IndexedOperator2));
        typeRegistry.Add(StringDecoder2.GetString(1581198062), typeof(SizeDirective));
        typeRegistry.Add(StringDecoder2.GetString(1581198069), typeof(PrefixedFloatValue));
        typeRegistry.Add(StringDecoder2.GetString(1581197952), typeof(StubEntry));
        typeRegistry.Add(StringDecoder2.GetString(1581197978), typeof(DefaultEntry2));
        typeRegistry.Add(StringDecoder2.GetString(1581197996), typeof(DurationSpec));
        typeRegistry.Add(StringDecoder2.GetString(1581197991), typeof(ElementIndex));
        typeRegistry.Add(StringDecoder2.GetString(1581198002), typeof(LayoutCode));
        typeRegistry.Add(StringDecoder2.GetString(1581200720), typeof(DimensionSpec2));
        typeRegistry.Add(StringDecoder2.GetString(1581200709), typeof(NumericControlWord));
        typeRegistry.Add(StringDecoder2.GetString(1581200747), typeof(SizeOption));
        typeRegistry.Add(StringDecoder2.GetString(1581200758), typeof(IndexedEntry3));
        typeRegistry.Add(StringDecoder2.GetString(1581200669), typeof(ValueItem));
        typeRegistry.Add(StringDecoder2.GetString(1581200680), typeof(BitmapTypeRecord));
        typeRegistry.Add(StringDecoder2.GetString(1581200695), typeof(IntegerSetting));
        typeRegistry.Add(StringDecoder2.GetString(1581200834), typeof(IntegerValue3));
        typeRegistry.Add(StringDecoder2.GetString(1581198430), typeof(FeatureTagParser));
        typeRegistry.Add(StringDecoder2.GetString(1581197541), typeof(hlv));
        typeRegistry.Add(StringDecoder2.GetString(1581197552), typeof(NumberToken));
        typeRegistry.Add(StringDecoder2.GetString(1581197471), typeof(NumberedItem));
        typeRegistry.Add(StringDecoder2.GetString(1581197482), typeof(IntegerValue4));
        typeRegistry.Add(StringDecoder2.GetString(1581197489), typeof(IndexedValue));
        typeRegistry.Add(StringDecoder2.GetString(1581198172), typeof(IntegerOperand));
        typeRegistry.Add(StringDecoder2.GetString(1581198187), typeof(IndexOperand2));
        typeRegistry.Add(StringDecoder2.GetString(1581198726), typeof(ParameterSet));
        typeRegistry.Add(StringDecoder2.GetString(1581198785), typeof(jxq));
        typeRegistry.Add(StringDecoder2.GetString(1581198828), typeof(LengthValue4));
        typeRegistry.Add(StringDecoder2.GetString(1581198843), typeof(IntRangeOperand));
        typeRegistry.Add(StringDecoder2.GetString(1581198745), typeof(FloatValue4));
        typeRegistry.Add(StringDecoder2.GetString(1581198756), typeof(SequenceTag));
        typeRegistry.Add(StringDecoder2.GetString(1581199314), typeof(ColorAdjustment));
        typeRegistry.Add(StringDecoder2.GetString(1581199333), typeof(GridPosition2));
        typeRegistry.Add(StringDecoder2.GetString(1580636868), typeof(NamespaceRule2));
        typeRegistry.Add(StringDecoder2.GetString(1581199356), typeof(LengthSpec));
        typeRegistry.Add(StringDecoder2.GetString(1581199243), typeof(PenWidth));
        typeRegistry.Add(StringDecoder2.GetString(1581199254), typeof(SignedOffset));
        typeRegistry.Add(StringDecoder2.GetString(1581199293), typeof(IndexedItem));
        typeRegistry.Add(StringDecoder2.GetString(1581198915), typeof(IntegerOperand2));
        typeRegistry.Add(StringDecoder2.GetString(1581198958), typeof(FloatTag));
        typeRegistry.Add(StringDecoder2.GetString(1581198965), typeof(ScalarOperator));
        typeRegistry.Add(StringDecoder2.GetString(1581198848), typeof(OffsetOption));
        typeRegistry.Add(StringDecoder2.GetString(1581200884), typeof(ParityToken));
        typeRegistry.Add(StringDecoder2.GetString(1581200817), typeof(BoundedNumber));
        typeRegistry.Add(StringDecoder2.GetString(1581200769), typeof(ScalarAdjustment));
        typeRegistry.Add(StringDecoder2.GetString(1581200809), typeof(NumericSetting));
        typeRegistry.Add(StringDecoder2.GetString(1581200473), typeof(NullDataProvider));
        typeRegistry.Add(StringDecoder2.GetString(1581200484), typeof(BoundedIntegerValue));
        typeRegistry.Add(StringDecoder2.GetString(1581200497), typeof(DecibelValue));
        typeRegistry.Add(StringDecoder2.GetString(1581200873), typeof(NumberedReference));
        typeRegistry.Add(StringDecoder2.GetString(1580565802), typeof(ResetAction));
        typeRegistry.Add(StringDecoder2.GetString(1581198771), typeof(ifj));
        typeRegistry.Add(StringDecoder2.GetString(1581198417), typeof(FixedValue));
        typeRegistry.Add(StringDecoder2.GetString(1581198347), typeof(wgl));
        typeRegistry.Add(StringDecoder2.GetString(1581198460), typeof(RangedFloatValue));
        typeRegistry.Add(StringDecoder2.GetString(1581198358), typeof(ColumnMarker));
        typeRegistry.Add(StringDecoder2.GetString(1581198397), typeof(yug));
        typeRegistry.Add(StringDecoder2.GetString(1581198536), typeof(NumberedEntry));
        typeRegistry.Add(StringDecoder2.GetString(1581198551), typeof(NumberedToken2));
        typeRegistry.Add(StringDecoder2.GetString(1581198562), typeof(IndexedToken));
        typeRegistry.Add(StringDecoder2.GetString(1581198473), typeof(IndexValue2));
        typeRegistry.Add(StringDecoder2.GetString(1581198484), typeof(FloatOperand));
        typeRegistry.Add(StringDecoder2.GetString(1581198499), typeof(IntegerValue8));
        typeRegistry.Add(StringDecoder2.GetString(1581199182), typeof(CompactSpec));
        typeRegistry.Add(StringDecoder2.GetString(1581199169), typeof(pgq));
        typeRegistry.Add(StringDecoder2.GetString(1581199212), typeof(OrdinalCommand));
        typeRegistry.Add(StringDecoder2.GetString(1581199227), typeof(SlotAction));
        typeRegistry.Add(StringDecoder2.GetString(1581199110), typeof(IndexedOperator));
        typeRegistry.Add(StringDecoder2.GetString(1581199149), typeof(RowMarker));
        typeRegistry.Add(StringDecoder2.GetString(1581199160), typeof(LabelledAction));
        typeRegistry.Add(StringDecoder2.GetString(1581199303), typeof(NumberedToken));
        typeRegistry.Add(StringDecoder2.GetString(1581197363), typeof(SwitchOperand));
        typeRegistry.Add(StringDecoder2.GetString(1581197534), typeof(Sequence));
    }

    [System.STAThread]
    public static void RunSelfCheck(string[] args)
    {
        // Throws SystemException unless wordPattern accepts the first two sample strings and
        // rejects the other three.
        if (!wordPattern.Match(StringDecoder2.GetString(1581202314)).Success)
            throw new System.SystemException(StringDecoder2.GetString(1581202332));
        if (!wordPattern.Match(StringDecoder2.GetString(1581202013)).Success)
            throw new System.SystemException(StringDecoder2.GetString(1581202007));
        if (wordPattern.Match(StringDecoder2.GetString(1581201940)).Success)
            throw new System.SystemException(StringDecoder2.GetString(1581201966));
        if (wordPattern.Match(StringDecoder2.GetString(1581202131)).Success)
            throw new System.SystemException(StringDecoder2.GetString(1581202149));
        if (wordPattern.Match(StringDecoder2.GetString(1581202094)).Success)
            throw new System.SystemException(StringDecoder2.GetString(1581202080));
    }
}
