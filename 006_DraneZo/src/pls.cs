/*
 * Defines several unrelated types. The main one is a byte-level tokenizer that reads a buffered
 * stream and turns it into tokens such as words, names, numbers, parenthesized strings,
 * angle-bracket data, comments and brace-built containers. It uses one shared character buffer and
 * a line counter. Tokens read between '{' and '}' are collected on a stack until the closing brace
 * turns them into one node. The other types are two fixed-layout binary records, a URI string
 * builder, validated stack operators, a style reader and a thread-keyed value cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

/// <summary>
/// Resolves a key name against a target element. The result is a fixed default, an attribute read
/// from the target's context for one special key, or the key text itself when it parses as an
/// integer.
/// </summary>
internal sealed class ResolvedValueSetting : ModelBase
{
    public ResolvedValueSetting(string keyName, ReportElement element)
    {
        KeyName = keyName;
        target = element;
        // The default is decoded once, at construction. Evaluate copies it into ResolvedValue on
        // every call.
        key = StringDecoder2.GetString(1580692817);
    }
    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
    public override void Evaluate()
    {
        // Starting from the default means any key name that matches neither branch below leaves
        // ResolvedValue at that default.
        ResolvedValue = key;
        if (KeyName.Equals(StringDecoder2.GetString(1580722336)))
        {
            ResolvedValue = MarkupLoader.GetAttributeValue(target.context, StringDecoder2.GetString(1580692811));
            return;
        }
        // Int32.MinValue is treated as the "not an integer" result. When the key parses, the
        // original key text is stored, not the parsed or rounded number.
        if (ValueConverter5.ParseIntegerRounded(KeyName) != -2147483648)
        {
            ResolvedValue = KeyName;
        }
    }

}
/// <summary>
/// Tokenizer over a BufferedSource2. ReadToken classifies the first non-whitespace byte and hands
/// off to a specialized reader. ReadNext wraps it to fold brace groups into single nodes.
/// </summary>
internal sealed class TemplateParser2
{
    private BufferedSource2 source;

    private CharBuffer4 buffer;

    /// <summary>
    /// One-based line number, used in error messages. CR, LF and CRLF each advance it once.
    /// </summary>
    private int line;

    /// <summary>
    /// Count of '{' not yet closed. While it is above zero, ReadNext pushes tokens onto the stack
    /// instead of returning them.
    /// </summary>
    private int braceDepth;

    /// <summary>
    /// Count of '[' not yet closed. It is kept from going below zero.
    /// </summary>
    private int bracketDepth;

    /// <summary>
    /// Holds the brace-group tokens, including the token produced by '{' itself, until the matching
    /// '}' pops them.
    /// </summary>
    private ValueStack stack;

    /// <summary>
    /// Passed into every TextSegment2 and container node created after SetCaseInsensitive sets it.
    /// </summary>
    private bool caseInsensitive;
    /// <summary>
    /// Stays null when the two-argument constructor is used, and then the lone '&gt;' error
    /// reporting is skipped.
    /// </summary>
    private ConversionSettings settings;
    /// <summary>
    /// Switched by comment lines with either of two decoded prefixes. When true, an '@' is always
    /// read as an ordinary word.
    /// </summary>
    private bool markerSkipDisabled = false;

    public TemplateParser2(StreamBase stream, int length, ConversionSettings conversionSettings)
    {
        this.Initialize(stream, length);
        settings = conversionSettings;
    }
    public TemplateParser2(StreamBase stream, int length)
    {
        this.Initialize(stream, length);
    }
    private void Initialize(StreamBase stream, int length)
    {
        // A length of zero means "use the whole stream length".
        bool flag = length == 0;
        if (flag)
        {
            source = new BufferedSource2(stream, (int)stream.Length, true);
        }
        else
        {
            source = new BufferedSource2(stream, length, true);
        }
        // One buffer is shared by every reader below and reset at the start of each ReadToken.
        // Token text is therefore copied out with ToCharArray or ToText before the next read.
        buffer = new CharBuffer4(80);
        line = 1;
        braceDepth = 0;
        bracketDepth = 0;
        stack = new ValueStack();
    }
    public void Close()
    {
        source.Close();
    }
    /// <summary>
    /// Returns the first token read while braceDepth is 0, a ScriptCommand even inside braces, or
    /// null at end of input. For "{ 1 2 }": '{' raises the depth to 1, so its token is pushed, then
    /// 1 and 2 are pushed. '}' drops the depth to 0 and returns a node of the two values.
    /// </summary>
    public ProtocolMessage ReadNext(bool asArray, ITransformer2 transformer)
    {
        ProtocolMessage c = this.ReadToken(asArray, transformer);
        bool flag = c != null && braceDepth > 0 && !(c is ScriptCommand);
        while (flag)
        {
            stack.Append(c);
            c = this.ReadToken(asArray, transformer);
            flag = (c != null && braceDepth > 0 && !(c is ScriptCommand));
        }
        ProtocolMessage result = c;
        return result;
    }
    /// <summary>
    /// Reads exactly one token. Branches that skip input, such as ESC sequences, markers and a lone
    /// '&gt;', call themselves again to return the next real token.
    /// </summary>
    private ProtocolMessage ReadToken(bool asArray, ITransformer2 transformer)
    {
        buffer.Reset();
        ProtocolMessage result;
        // Gets the first byte after whitespace, already consumed. It is -1 at end of input or
        // after byte 4.
        int num = this.SkipWhitespace();
        switch (num)
        {
            case -1:
                {
                    result = null;
                    return result;
                }
            // ESC. If '%' follows, input is skipped up to the next '%', which is then read as a
            // comment. Otherwise the following byte is pushed back. The ESC byte itself is dropped
            // either way.
            case 27:
                {
                    num = source.ReadNextByte();
                    bool flag = num == 37;
                    if (flag)
                    {
                        this.SkipToPercent();
                    }
                    else
                    {
                        source.Unread(num);
                    }
                    result = this.ReadToken(asArray, transformer);
                    return result;
                }
            case 37:
                {
                    result = this.ReadComment();
                    return result;
                }
            case 40:
                {
                    result = this.ReadLiteralString();
                    return result;
                }
            // A ')' with no open '(' ends parsing with a line-numbered CodedException.
            case 41:
                {
                    throw new CodedException(line, StringDecoder2.GetString(1581228753));
                }
            // A sign, '.' or a digit starts a number attempt. ReadNumber falls back to a plain
            // literal.
            case 43:
            case 45:
            case 46:
            case 48:
            case 49:
            case 50:
            case 51:
            case 52:
            case 53:
            case 54:
            case 55:
            case 56:
            case 57:
                {
                    result = this.ReadNumber(num);
                    return result;
                }
            case 47:
                {
                    result = this.ReadName(transformer);
                    return result;
                }
            case 60:
                {
                    result = this.ReadAngleBracket();
                    return result;
                }
            // '>>' becomes a literal token. A lone '>' is dropped. It is added to settings' error
            // list only when settings exist and GetContinueOnError returns false. Parsing
            // continues in both cases.
            case 62:
                {
                    int num2 = source.ReadNextByte();
                    bool flag5 = num2 == 62;
                    if (flag5)
                    {
                        result = new StringLiteral(StringDecoder2.GetString(1580290562));
                        return result;
                    }
                    bool flag6 = num2 > 0;
                    if (flag6)
                    {
                        source.Unread(num2);
                    }
                    bool flag7 = settings != null;
                    if (flag7)
                    {
                        string text = StringDecoder2.GetString(1581228700) + line.ToString();
                        bool flag8 = settings.GetContinueOnError();
                        if (!flag8)
                        {
                            settings.GetErrors().Add(new CanvasException(text));
                        }
                    }
                    result = this.ReadToken(asArray, transformer);
                    return result;
                }
            // '@' followed by the full decoded marker skips ahead to the next '%'. Otherwise the
            // '@' starts an ordinary word.
            case 64:
                {
                    bool flag9 = !markerSkipDisabled && this.MatchesMarker();
                    if (flag9)
                    {
                        this.SkipToPercent();
                        result = this.ReadToken(asArray, transformer);
                        return result;
                    }
                    result = this.ReadWord(num, false);
                    return result;
                }
            case 91:
                bracketDepth++;
                result = new StringLiteral(StringDecoder2.GetString(1580709942));
                return result;
            // Both outcomes return the same literal. The check only keeps bracketDepth from going
            // negative on an extra ']'.
            case 93:
                {
                    bool flag10 = bracketDepth > 0;
                    if (flag10)
                    {
                        bracketDepth--;
                        result = new StringLiteral(StringDecoder2.GetString(1580709332));
                        return result;
                    }
                    result = new StringLiteral(StringDecoder2.GetString(1580709332));
                    return result;
                }
            case 123:
                braceDepth++;
                result = new TextToken2();
                return result;
            // Pops the i tokens above the '{' token into an array, filling from the end so source
            // order is kept. For a stack of '{', a, b: i is 2, array[1] gets b and array[0] gets
            // a. Then one more pop removes the '{' token. A negative count means no matching '{'
            // and throws.
            case 125:
                {
                    bool flag18 = braceDepth > 0;
                    if (flag18)
                    {
                        braceDepth--;
                    }
                    int i = stack.CountUntilKeyword();
                    bool flag19 = i < 0;
                    if (flag19)
                    {
                        throw new CodedException(line, StringDecoder2.GetString(1581228705));
                    }
                    ProtocolMessage[] array = new ProtocolMessage[i];
                    int j = i - 1;
                    while (j >= 0)
                    {
                        array[j] = stack.PopTyped();
                        j--;
                    }
                    stack.PopKeyword();
                    bool flag20 = asArray;
                    ArrayNode node;
                    // asArray selects a plain ArrayNode; otherwise a PayloadNode2 is built from
                    // the same tokens. Either node has Disable called before it is returned.
                    if (flag20)
                    {
                        node = new ArrayNode(array, caseInsensitive);
                    }
                    else
                    {
                        node = new PayloadNode2(array, caseInsensitive);
                    }
                    node.Disable();
                    result = node;
                    return result;
                }
            // '~>' outside its angle-bracket context throws. Otherwise the peeked byte is pushed
            // back and a word starting with '~' is read.
            case 126:
                {
                    int num3 = source.ReadNextByte();
                    bool flag21 = num3 == 62;
                    if (flag21)
                    {
                        throw new CodedException(line, StringDecoder2.GetString(1581228788));
                    }
                    bool flag22 = num3 > 0;
                    if (flag22)
                    {
                        source.Unread(num3);
                    }
                    result = this.ReadWord(126, false);
                    return result;
                }
            case 124:
            default:
                {
                    result = this.ReadWord(num, false);
                    return result;
                }
        }
    }
    public int CurrentLine()
    {
        return line;
    }
    /// <summary>
    /// Called after '(' has been consumed, so nesting depth starts at 1. Inner balanced parentheses
    /// are kept and the final ')' is dropped. "(a(b)c)" yields a(b)c. Reaching end of input simply
    /// returns what was collected.
    /// </summary>
    private TextSegment2 ReadLiteralString()
    {
        int num = 1;
        int num2 = source.ReadNextByte();
        while (num > 0 && num2 != -1)
        {
            int num3 = num2;
            switch (num3)
            {
                case 10:
                    {
                        buffer.Append(num2);
                        line++;
                        break;
                    }
                case 40:
                    buffer.Append(num2);
                    num++;
                    break;
                case 41:
                    {
                        num--;
                        bool flag = num > 0;
                        if (flag)
                        {
                            buffer.Append(num2);
                        }
                        break;
                    }
                case 92:
                    this.ReadEscape();
                    break;
                // A bare CR or a CRLF pair is stored as a single '\n' and counts as one line.
                case 13:
                    {
                        num2 = source.ReadNextByte();
                        bool flag2 = num2 != 10 && num2 > 0;
                        if (flag2)
                        {
                            source.Unread(num2);
                        }
                        buffer.Append('\n');
                        line++;
                        break;
                    }
                default:
                    buffer.Append(num2);
                    break;
            }
            num2 = source.ReadNextByte();
        }
        // The loop reads one byte past the closing ')'. That byte is pushed back so the next token
        // starts with it.
        bool flag3 = num == 0 && num2 > 0;
        if (flag3)
        {
            source.Unread(num2);
        }
        TextSegment2 result = new TextSegment2(buffer.ToCharArray(), caseInsensitive);
        return result;
    }
    /// <summary>
    /// Handles the byte after a backslash inside a parenthesized string. End of input right after
    /// the backslash throws IOException.
    /// </summary>
    private void ReadEscape()
    {
        int num = source.ReadNextByte();
        bool flag = num == -1;
        if (flag)
        {
            throw new IOException(StringDecoder2.GetString(1581231437));
        }
        int num2 = num;
        switch (num2)
        {
            // One to three octal digits. "\101" collects "101", and Convert base 8 gives 65, which
            // is appended. In "\7x" the 'x' is pushed back and 7 is appended.
            case 48:
            case 49:
            case 50:
            case 51:
            case 52:
            case 53:
            case 54:
            case 55:
                {
                    StringBuilder stringBuilder = new StringBuilder(3);
                    stringBuilder.Append(num - 48);
                    num = source.ReadNextByte();
                    bool flag2 = num == -1;
                    if (flag2)
                    {
                        throw new IOException(StringDecoder2.GetString(1581231437));
                    }
                    bool flag3 = 48 <= num && num <= 55;
                    if (flag3)
                    {
                        stringBuilder.Append(num - 48);
                        num = source.ReadNextByte();
                        bool flag4 = num == -1;
                        if (flag4)
                        {
                            throw new IOException(StringDecoder2.GetString(1581231437));
                        }
                        bool flag5 = 48 <= num && num <= 55;
                        if (flag5)
                        {
                            stringBuilder.Append(num - 48);
                        }
                        else
                        {
                            bool flag6 = num > 0;
                            if (flag6)
                            {
                                source.Unread(num);
                            }
                        }
                    }
                    else
                    {
                        bool flag7 = num > 0;
                        if (flag7)
                        {
                            source.Unread(num);
                        }
                    }
                    buffer.Append(Convert.ToInt32(stringBuilder.ToString(), 8));
                    break;
                }
            case 92:
                {
                    buffer.Append('\\');
                    break;
                }
            case 98:
                {
                    buffer.Append('\b');
                    break;
                }
            case 102:
                {
                    buffer.Append('\f');
                    break;
                }
            case 110:
                {
                    buffer.Append('\n');
                    break;
                }
            case 114:
                {
                    buffer.Append('\r');
                    break;
                }
            case 116:
                {
                    buffer.Append('\t');
                    break;
                }
            // Any other escaped byte, including parentheses and line breaks, is appended as itself
            // without the backslash.
            case 10:
            case 13:
            case 40:
            case 41:
            default:
                buffer.Append(num);
                break;
        }
    }
    /// <summary>
    /// The leading '%' was consumed by SkipWhitespace, so the text holds only the rest of the line.
    /// The CR or LF that ends the loop is consumed and is not part of the text.
    /// </summary>
    private ScriptCommand ReadComment()
    {
        int num = source.ReadNextByte();
        while (num != -1 && num != 13 && num != 10)
        {
            buffer.Append(num);
            num = source.ReadNextByte();
        }
        string text = buffer.ToText();
        bool flag = text.StartsWith(StringDecoder2.GetString(1581231440));
        if (flag)
        {
            markerSkipDisabled = true;
        }
        bool flag2 = text.StartsWith(StringDecoder2.GetString(1581231456));
        if (flag2)
        {
            markerSkipDisabled = false;
        }
        ScriptCommand result = new ScriptCommand(text);
        return result;
    }
    /// <summary>
    /// Called after one '/'. A second '/' means the name is passed to the transformer, when one is
    /// given, and replaced by its result. A null result throws GroupException with the name. End of
    /// input right after '/' throws IOException.
    /// </summary>
    private ProtocolMessage ReadName(ITransformer2 transformer)
    {
        int num = source.ReadNextByte();
        bool flag = num == -1;
        if (flag)
        {
            throw new IOException(StringDecoder2.GetString(1581231477));
        }
        bool flag2 = num == 47;
        ProtocolMessage result;
        if (flag2)
        {
            num = source.ReadNextByte();
            StringLiteral name = this.ReadWord(num, true);
            ProtocolMessage resolved = transformer == null ? name : transformer.Resolve(name);
            bool flag3 = resolved == null;
            if (flag3)
            {
                string text = StringDecoder2.GetString(1581231384);
                string arg;
                if (name == null)
                {
                    arg = null;
                }
                else
                {
                    arg = name.ToString();
                }
                throw new GroupException(text + arg + StringDecoder2.GetString(1581231392));
            }
            result = resolved;
        }
        else
        {
            result = this.ReadWord(num, true);
        }
        return result;
    }
    /// <summary>
    /// The first byte is passed in already read. Whitespace, NUL and end of input end the word and
    /// are consumed. Delimiters end it and are pushed back for the next ReadToken. ')' throws.
    /// "abc/def" yields "abc" and leaves '/' unread.
    /// </summary>
    private StringLiteral ReadWord(int a, bool isName)
    {
        bool flag = false;
        while (!flag)
        {
            switch (a)
            {
                case -1:
                case 0:
                case 8:
                case 9:
                case 10:
                case 12:
                case 13:
                case 32:
                    flag = true;
                    break;
                case 37:
                case 40:
                case 47:
                case 60:
                case 62:
                case 91:
                case 93:
                case 123:
                case 125:
                    flag = true;
                    source.Unread(a);
                    break;
                case 41:
                    throw new CodedException(line, StringDecoder2.GetString(1581228753));
                default:
                    buffer.Append(a);
                    a = source.ReadNextByte();
                    break;
            }
        }
        StringLiteral result = new StringLiteral(buffer.ToText(), isName);
        return result;
    }
    /// <summary>
    /// The whole word is read first. If ValueParser2 throws FormatException, the same text becomes
    /// a plain StringLiteral instead of a number.
    /// </summary>
    private ProtocolMessage ReadNumber(int a)
    {
        string text = ReadWord(a, false).GetText();
        try
        {
            return ValueParser2.Parse(text);
        }
        catch (FormatException)
        {
        }
        return new StringLiteral(text);
    }
    /// <summary>
    /// '&lt;&lt;' gives a literal token. '&lt;~' and any other '&lt;' hand the following bytes to a
    /// separate reader until it returns -1. That reader's errors are rethrown as CodedException at
    /// the current line.
    /// </summary>
    private ProtocolMessage ReadAngleBracket()
    {
        int num = source.ReadNextByte();
        if (num == 60)
        {
            return new StringLiteral(StringDecoder2.GetString(1580250660));
        }
        if (num == 126)
        {
            ByteStream byteStream = new ByteStream(source);
            try
            {
                num = byteStream.ReadByte();
                while (num != -1)
                {
                    buffer.Append(num);
                    num = byteStream.ReadByte();
                }
            }
            catch (ReadException2 ex)
            {
                throw new CodedException(line, ex.Message);
            }
            // The helper counts lines starting from 1, so subtracting one adds only the line
            // breaks it actually crossed.
            line += byteStream.GetLineNumber() - 1;
            return new TextSegment2(buffer.ToCharArray(), caseInsensitive);
        }
        bool flag = num > 0;
        if (flag)
        {
            source.Unread(num);
        }
        ByteReader5 reader = new ByteReader5(source);
        try
        {
            num = reader.ReadByte();
            while (num != -1)
            {
                buffer.Append(num);
                num = reader.ReadByte();
            }
        }
        catch (ReadException2 ex2)
        {
            throw new CodedException(line, ex2.Message);
        }
        line += reader.GetLineNumber() - 1;
        return new TextSegment2(buffer.ToCharArray(), caseInsensitive);
    }
    /// <summary>
    /// Stops just before the first '%' whose preceding byte exists and is not ESC, then pushes that
    /// '%' back so it is read as a comment. A '%' as the very first byte read does not stop the
    /// scan. End of input ends it silently.
    /// </summary>
    private void SkipToPercent()
    {
        int num = -1;
        int num2 = -1;
        while ((num = source.ReadNextByte()) != -1)
        {
            bool flag = num == 37 && num2 != -1 && num2 != 27;
            if (flag)
            {
                source.Unread(num);
                return;
            }
            num2 = num;
        }
    }
    /// <summary>
    /// Compares the next bytes with the decoded marker one character at a time. On a full match all
    /// marker bytes are consumed. On the first mismatch that byte is pushed back and false is
    /// returned.
    /// </summary>
    private bool MatchesMarker()
    {
        int num;
        int num2 = -1;
        for (num = 0; num < StringDecoder2.GetString(1581231410).Length; num++)
        {
            num2 = source.ReadNextByte();
            bool flag = num2 != StringDecoder2.GetString(1581231410)[num];
            if (flag)
            {
                source.Unread(num2);
                return false;
            }
        }
        bool result = true;
        return result;
    }
    /// <summary>
    /// NUL, BS, TAB, FF and space are skipped. CR, CRLF and LF are skipped and counted as one line
    /// each. Byte 4 stops the loop with flag still true, so it is reported as -1 like end of input.
    /// </summary>
    private int SkipWhitespace()
    {
        int num;
        bool flag;
        do
        {
            num = source.ReadNextByte();
            switch (num)
            {
                case 0:
                case 4:
                case 8:
                case 9:
                case 12:
                case 32:
                    flag = true;
                    break;
                case 13:
                    {
                        num = source.ReadNextByte();
                        bool flag2 = num != 10 && num > 0;
                        if (flag2)
                        {
                            source.Unread(num);
                        }
                        line++;
                        flag = true;
                        break;
                    }
                case 10:
                    line++;
                    flag = true;
                    break;
                default:
                    flag = false;
                    break;
            }
        }
        while (flag && num != 4 && num != -1);
        int result = flag ? -1 : num;
        return result;
    }
    public void SetCaseInsensitive(bool value)
    {
        caseInsensitive = value;
    }
    /// <summary>
    /// Test entry point. It takes exactly one file path, exits with code 1 otherwise, reads and
    /// discards every token until ReadNext returns null, then closes the source.
    /// </summary>
    public static void Main(string[] args)
    {
        bool flag = args.Length != 1;
        if (flag)
        {
            Console.Error.WriteLine(StringDecoder2.GetString(1581231556));
            Environment.Exit(1);
        }
        StreamBase stream = new StreamBase(new FileStream(args[0], FileMode.Open, FileAccess.Read));
        TemplateParser2 parser = new TemplateParser2(new BufferedSource2(stream), (int)stream.Length);
        while (parser.ReadNext(true, null) != null)
        {
        }
        parser.Close();
    }
}
/// <summary>
/// Five 16-bit fields, of which only the second varies. The others must read back exactly as
/// WriteContent writes them, so a written record can be read back.
/// </summary>
internal sealed class VersionRecord : BinaryRecord10
{
    private int version;

    internal int GetVersion()
    {
        return version;
    }

    internal void SetVersion(int value)
    {
        version = value;
    }
    /// <summary>
    /// Each fixed field is checked as it is read. The first mismatch throws before any later field
    /// is read, though version may already be set.
    /// </summary>
    protected override void ReadContent(BinaryReader binaryReader)
    {
        bool flag = BinaryHelper.ReadUInt16(binaryReader) != 0;
        if (flag)
        {
            throw new Exception(StringDecoder2.GetString(1579471265));
        }
        version = BinaryHelper.ReadUInt16(binaryReader);
        bool flag2 = BinaryHelper.ReadUInt16(binaryReader) != 64;
        if (flag2)
        {
            throw new Exception(StringDecoder2.GetString(1579471265));
        }
        bool flag3 = BinaryHelper.ReadUInt16(binaryReader) != 0;
        if (flag3)
        {
            throw new Exception(StringDecoder2.GetString(1579471265));
        }
        bool flag4 = BinaryHelper.ReadUInt16(binaryReader) != 10;
        if (flag4)
        {
            throw new Exception(StringDecoder2.GetString(1579471265));
        }
    }
    protected override void WriteContent(BinaryWriter binaryWriter)
    {
        BinaryHelper.WriteInt16(binaryWriter, 0);
        BinaryHelper.WriteInt16(binaryWriter, version);
        BinaryHelper.WriteInt16(binaryWriter, 64);
        BinaryHelper.WriteInt16(binaryWriter, 0);
        BinaryHelper.WriteInt16(binaryWriter, 10);
    }
}
/// <summary>
/// Style type that reads its frame, bounds, brushes, cell format and four property-based values
/// from a ParseContext and exposes them through getters.
/// </summary>
internal abstract class LinkBase : StyleBase, IFrameSource
{
    private StringPair3 frame;

    private StyleSpec bounds;

    private ResourceBrushes margin;

    private CellFormatKey border;

    private System.Drawing.Color tint;

    private Node6 fill;

    private Node6 stroke;

    private DualSurfaceState effects;
    /// <summary>
    /// The base identity is read first, then the three context reads in this order. The remaining
    /// four values are looked up by fixed property ids, and GetDefaultColor is passed to ToColor
    /// for the tint.
    /// </summary>
    public override void ReadIdentity(ParseContext context)
    {
        base.ReadIdentity(context);
        frame = StringPair3.Create(context);
        bounds = context.ReadStyleSpec();
        margin = context.ReadBrushes();
        border = context.ReadCellFormat();
        tint = context.GetProperty(72).ToColor(GetDefaultColor());
        fill = context.GetProperty(132).Clone();
        stroke = context.GetProperty(133).Clone();
        effects = context.GetProperty(144).ToSurfaceState();
    }
    public StringPair3 GetFrame()
    {
        return frame;
    }
    public ResourceBrushes GetMargin()
    {
        return margin;
    }
    public StyleSpec GetBounds()
    {
        return bounds;
    }
    public CellFormatKey GetBorder()
    {
        return border;
    }
    public System.Drawing.Color GetTint()
    {
        return tint;
    }
    public DualSurfaceState GetEffects()
    {
        return effects;
    }
    public Node6 GetFill()
    {
        return fill;
    }
    public Node6 GetStroke()
    {
        return stroke;
    }
    /// <summary>
    /// Returns false for every index.
    /// </summary>
    public override bool IsReserved(int index)
    {
        return false;
    }
}
internal sealed class UriFormatter
{
    public string FormatUri(FieldInstruction instruction) { return FormatUri(instruction, false); }
    /// <summary>
    /// The builder is rented from the pool and returned only after ToString, so the returned string
    /// does not depend on the pooled builder.
    /// </summary>
    public string FormatUri(FieldInstruction instruction, bool omitFragment)
    {
        StringBuilder stringBuilder = StringBuilderPool.Rent();
        stringBuilder.Append((string)instruction.Instruction);
        stringBuilder.Append(':');
        if (instruction.Parent != null)
        {
            stringBuilder.Append('/', 2);
            // The '@' part appears only when HasAnyText is true. The ':' and alternate text are
            // added only when that text is non-empty.
            if (instruction.HasAnyText())
            {
                stringBuilder.Append(instruction.GetResultText());
                if (!string.IsNullOrEmpty(instruction.GetAltText()))
                {
                    stringBuilder.Append(':');
                    stringBuilder.Append(instruction.GetAltText());
                }
                stringBuilder.Append('@');
            }
            stringBuilder.Append(new ErrorTextFormatter().FormatMessage(instruction.Parent));
            if (instruction.CodePage.HasValue)
            {
                stringBuilder.Append(':');
                stringBuilder.Append(instruction.CodePage);
            }
        }
        else if (instruction.Instruction.Equals(Config2.Protocols.Sftp))
        {
            stringBuilder.Append('/', 2);
        }
        // A locked instruction writes only its first segment, with no leading '/'. Otherwise every
        // segment is preceded by '/'.
        if (instruction.IsLocked)
        {
            stringBuilder.Append(instruction.Segments[0]);
        }
        else
        {
            StringBuilder[] array = instruction.Segments;
            for (int i = 0; i < array.Length; i++)
            {
                StringBuilder value = array[i];
                stringBuilder.Append('/');
                stringBuilder.Append(value);
            }
        }
        if (instruction.Code != null)
        {
            stringBuilder.Append('?');
            stringBuilder.Append(instruction.Code);
        }
        // omitFragment drops the '#' part. The single-argument overload always keeps it.
        if (!omitFragment && instruction.Argument != null)
        {
            stringBuilder.Append('#');
            stringBuilder.Append(instruction.Argument);
        }
        string result = stringBuilder.ToString();
        StringBuilderPool.Return(stringBuilder);
        return result;
    }
}
/// <summary>
/// Container record whose header must match one fixed filter. Its children are created as
/// RecordParser instances.
/// </summary>
internal sealed class BinaryFormat : ContainerRecord
{
    /// <summary>
    /// Builds a fresh filter on every call. ReadFields and CreateHeader both use it, so headers
    /// read and written agree.
    /// </summary>
    public static RecordFilter CreateHeader2()
    {
        RecordFilter filter = new RecordFilter();
        filter.SetSecondShort(15);
        filter.SetFirstShort(0);
        filter.SetInt(61443);
        return filter;
    }
    protected override void ReadFields(BinaryReader binaryReader)
    {
        // A header that does not match the filter ends reading with FormatException.
        bool flag = !RecordFilter.Matches(CreateHeader2(), binaryReader);
        if (flag)
        {
            throw new FormatException(StringDecoder2.GetString(1579472622));
        }
    }
    protected override PackedHeader3 CreateHeader()
    {
        return CreateHeader2().Build();
    }
    protected override BinaryRecord10 CreateChild()
    {
        return new RecordParser();
    }
}
/// <summary>
/// Base for stack operators. Subclasses implement Execute and use these helpers to check argument
/// count and kinds and to convert numbers.
/// </summary>
internal abstract class ValidatedArgumentBase : IEventSink5
{
    public static readonly object SyncRoot;

    public abstract void Execute(OperandStack operandStack);
    /// <summary>
    /// A null array or a length other than count throws. Kinds are compared position by position
    /// only when typeInfos is non-null and non-empty; otherwise only the count is checked.
    /// </summary>
    protected void ValidateArguments(StackValue[] typeHandles, int count, ArgumentKind2[] typeInfos)
    {
        bool flag = typeHandles == null || typeHandles.Length != count;
        if (flag)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581140405));
        }
        bool flag2 = typeInfos != null && typeInfos.Length != 0;
        if (flag2)
        {
            for (int i = 0; i < count; i++)
            {
                bool flag3 = typeHandles[i].GetKind() != typeInfos[i];
                if (flag3)
                {
                    throw new ArgumentException(StringDecoder2.GetString(1581140075));
                }
            }
        }
    }
    /// <summary>
    /// Integer values are widened to double and Real values are cast. Any other kind throws
    /// ArgumentException.
    /// </summary>
    protected double ToDouble(StackValue value)
    {
        bool flag = value.GetKind() == ArgumentKind2.Integer;
        double result;
        if (flag)
        {
            result = (int)value;
        }
        else
        {
            bool flag2 = value.GetKind() == ArgumentKind2.Real;
            if (!flag2)
            {
                throw new ArgumentException(StringDecoder2.GetString(1581140086));
            }
            result = (double)value;
        }
        return result;
    }
}
/// <summary>
/// Operator declaring four NumericValue3 operands. Processing removes those four values from the
/// stack and produces nothing.
/// </summary>
[Serializable]
internal sealed class DnhQuadSerializer : ElementSet
{
    private bool initialized = false;
    /// <summary>
    /// initialized is a fresh instance field that starts false, so every parameterless construction
    /// fills allowedTypes. The serialization constructor does not call InitializeTypes.
    /// </summary>
    public DnhQuadSerializer()
    {
        bool flag = !initialized;
        if (flag)
        {
            InitializeTypes();
            initialized = true;
        }
    }
    public DnhQuadSerializer(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext streamingContext)
    {
    }
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581231491);
    }
    private void InitializeTypes()
    {
        allowedTypes = new System.Type[]
        {
            typeof(NumericValue3),
            typeof(NumericValue3),
            typeof(NumericValue3),
            typeof(NumericValue3)
        };
    }
    public override bool Process(ExecutionContext executionContext)
    {
        executionContext.Pop();
        executionContext.Pop();
        executionContext.Pop();
        executionContext.Pop();
        return true;
    }
}
/// <summary>
/// Operator declaring one IntegerValue6 operand. It either reports an error or pushes a text
/// segment built from that integer.
/// </summary>
[Serializable]
internal sealed class SspValueSerializer : CommandSequence
{
    private bool initialized = false;
    public SspValueSerializer()
    {
        bool flag = !initialized;
        if (flag)
        {
            InitializeTypes();
            initialized = true;
        }
    }
    public SspValueSerializer(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext streamingContext)
    {
    }
    private void InitializeTypes()
    {
        allowedTypes = new System.Type[]
        {
            typeof(IntegerValue6)
        };
    }
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581229740);
    }
    /// <summary>
    /// A negative value sends an error through LabelProvider12. Otherwise a TextSegment2 is built
    /// from the integer and the context's current text mode, then pushed. The method returns true
    /// in both cases.
    /// </summary>
    public override bool Process(ExecutionContext executionContext)
    {
        IntegerValue6 value = executionContext.PeekSsp();
        bool flag = value.GetIntValue() < 0;
        if (flag)
        {
            ProtocolMessage.SendError(executionContext, new LabelProvider12());
        }
        else
        {
            executionContext.Push(new TextSegment2(value.GetIntValue(), executionContext.GetTextMode()));
        }
        return true;
    }
}
/// <summary>
/// Keeps one value per managed thread id in a dictionary guarded by a lock on that dictionary.
/// Values are created on first GetValue through the supplied factory.
/// </summary>
internal sealed class PerThreadCache<T0> : IDisposable {
    private ValueFactory factory;
    private Dictionary<int, T0>
                        values = new Dictionary<int, T0>();
    public PerThreadCache(ValueFactory valueFactory) {
        factory = valueFactory;
    }
    public bool HasValue() {
        // This check takes the same lock as GetValue and SetValue.
        lock (values) {
            return values.ContainsKey(
                       Thread.CurrentThread.ManagedThreadId);
        }
    }
    /// <summary>
    /// The factory runs while the lock is held, at most once per thread id unless SetValue supplies
    /// the value first. Entries are never removed.
    /// </summary>
    public T0 GetValue() {
        Dictionary<int, T0> lockObject = values;
        bool lockTaken = false;
        try {
            Monitor.Enter(lockObject, ref lockTaken);
            if (!values.ContainsKey(
                        Thread.CurrentThread.ManagedThreadId)) {
                values.Add(Thread.CurrentThread.ManagedThreadId,
                           factory());
            }

            return values[Thread.CurrentThread.ManagedThreadId];
        }
        finally {
            if (lockTaken) {
                Monitor.Exit(lockObject);
            }
        }
    }
    /// <summary>
    /// Stores or replaces this thread's value. A later GetValue then returns it without calling the
    /// factory.
    /// </summary>
    public void SetValue(T0 value) {
        Dictionary<int, T0> lockObject = values;
        bool lockTaken = false;
        try {
            Monitor.Enter(lockObject, ref lockTaken);
            values[Thread.CurrentThread.ManagedThreadId] = value;
        }
        finally {
            if (lockTaken) {
                Monitor.Exit(lockObject);
            }
        }
    }
    /// <summary>
    /// Reading the cache as a T0 calls GetValue, so it may create the value for the current thread.
    /// </summary>
    public static implicit operator T0(PerThreadCache<T0> cache) { return cache.GetValue(); }
    /// <summary>
    /// After this, the lock targets are null, so further GetValue, SetValue or HasValue calls fail.
    /// </summary>
    public void Dispose() { values = null; }
    public delegate T0 ValueFactory();
}
