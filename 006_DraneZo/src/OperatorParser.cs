/*
 * Turns a content stream into operator objects one at a time. A static set of known operator names
 * is built once, and CreateSink maps a name to a fresh handler. ReadOperator seeks to a stored
 * offset, collects operands until the operand parser stops, reads the following token, and pushes
 * the operands into the handler before wrapping it in an Operator. When the reader cannot seek and
 * the token is not reported as an operator, ReadOperator splits the token into known names. The
 * reader and the offset list must be set through their setters before ReadOperator is called.
 */
using DraneZo.Operators;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Class implements intercepting PDF operators, when loading document.
/// </summary>
internal sealed class OperatorParser
{
    /// <summary>
    /// Document that owns the content stream
    /// </summary>
    private INodeContainer m_document;

    /// <summary>
    /// The set is shared by all instances. AddOp is private and only CreateOpHash calls it, so
    /// after the static constructor the set is only read.
    /// </summary>
    static readonly HashSet<string> m_Op = new HashSet<string>();
    /// <summary>
    /// Runs once before the type is first used, so IsKnownOperator never sees a partly filled set.
    /// </summary>
    static OperatorParser()
    {
        CreateOpHash();
    }

    /// <summary>
    /// PDF Content stream
    /// </summary>
    ITextReader m_Stream;

    /// <summary>
    /// Offsets of the operators in the content stream
    /// </summary>
    private List<long> m_offsets = new List<long>();

    /// <summary>
    /// Matching is exact and case-sensitive, because HashSet&lt;string&gt; here uses the default
    /// ordinal string comparer.
    /// </summary>
    public static bool IsKnownOperator(string value)
    {
        if (value == null)
            return false;
        return m_Op.Contains(value);
    }

    /// <summary>
    /// op holds whatever TrimEnd returned even when the result is false.
    /// </summary>
    public static bool TryReadOperatorName(StringBuilder value, out string op)
    {
        op = OperatorNameReader.TrimEnd(value);
        return !string.IsNullOrEmpty(op);
    }

    static void AddOp(string value)
    {
        m_Op.Add(value);
    }

    /// <summary>
    /// Returns the handler for the given operator name.
    /// </summary>
    public IOperatorSink this[string name]
    {
        // Each access builds a new handler, so handlers carry no state from earlier operators; a
        // caller that needs the same handler twice must keep the reference.
        get
        {
            return CreateSink(name);
        }
    }

    /// <summary>
    /// Dispatch narrows by length first, then by one character. For two- and three-character names
    /// it confirms with a full string comparison, so a name that shares the tested character but
    /// differs elsewhere falls through to the exception.
    /// </summary>
    private IOperatorSink CreateSink(string name)
    {
        if (name != null)
        {
            switch (name.Length)
            {
                // Single-character names are decided by the character alone, with no further
                // comparison.
                case 1:
                    switch (name[0])
                    {
                        case '"':
                            return new SpacingMoveShowTextOperator();
                        case '\'':
                            return new MoveShowTextOperator();
                        case 'B':
                            return new FillStrokeOperator();
                        case 'F':
                            return new FillObsoleteOperator();
                        case 'G':
                            return new GrayStrokeOperator();
                        case 'J':
                            return new LineCapOperator();
                        case 'K':
                            return new CmykStrokeColor();
                        case 'M':
                            return new MiterLimitOperator();
                        case 'Q':
                            return new RestoreStateOperator();
                        case 'S':
                            return new StrokeStateHandler();
                        case 'W':
                            return new ClipOperator();
                        case 'b':
                            return new CloseFillStrokeOperator();
                        case 'c':
                            return new CurveToOperator();
                        case 'd':
                            return new DashOperatorSource();
                        case 'f':
                            return new FillOperatorFactory();
                        case 'g':
                            return new GrayColorOperator();
                        case 'h':
                            return new ClosePathOperator();
                        case 'i':
                            return new FlatnessOperator();
                        case 'j':
                            return new LineJoinOperator();
                        case 'k':
                            return new CmykFillColor();
                        case 'l':
                            return new LineToOperator();
                        case 'm':
                            return new MoveToOperator();
                        case 'n':
                            return new EndPathOperatorWriter();
                        case 'q':
                            return new SaveStateOperator();
                        case 's':
                            return new CloseStrokeOperator();
                        case 'v':
                            return new CurveVOperator();
                        case 'w':
                            return new LineWidthOperator();
                        case 'y':
                            return new CurveYOperator();
                    }
                    break;
                case 2:
                    // Two-character names branch on the second character. Several names can share
                    // it, as with '*', so each candidate is compared in turn.
                    switch (name[1])
                    {
                        case '*':
                            if (name == StringTable5.Lookup(-845042395))
                                return new ClipEvenOddOperator();
                            if (name == StringTable5.Lookup(-845036954))
                                return new ClosePathOperatorHandler();
                            if (name == StringTable5.Lookup(-845036961))
                                return new FillStrokeEvenOddOperator();
                            if (name == StringTable5.Lookup(-845045723))
                                return new EoFillOperatorFactory();
                            if (name == StringTable5.Lookup(-845036866))
                                return new NextLineOperator();
                            break;
                        case '0':
                            if (name == StringTable5.Lookup(-844162087))
                                return new Type3WidthOperator();
                            break;
                        case '1':
                            if (name == StringTable5.Lookup(-844162094))
                                return new Type3BoundsOperator();
                            break;
                        case 'C':
                            if (name == StringTable5.Lookup(-844203761))
                                return new StrokeColorOperator();
                            break;
                        case 'D':
                            if (name == StringTable5.Lookup(-845035548))
                                return new MoveTextSetLeadingOperator();
                            if (name == StringTable5.Lookup(-845016679))
                                return new InlineImageDataOperator();
                            break;
                        case 'G':
                            if (name == StringTable5.Lookup(-845085041))
                                return new RgbStrokeOperator();
                            break;
                        case 'I':
                            if (name == StringTable5.Lookup(-845034340))
                                return new InlineImageOperatorFactory();
                            if (name == StringTable5.Lookup(-844162294))
                                return new InlineImageEndOperator();
                            break;
                        case 'J':
                            if (name == StringTable5.Lookup(-845084547))
                                return new GlyphPositionOperator();
                            break;
                        case 'L':
                            if (name == StringTable5.Lookup(-844162108))
                                return new TextLeadingOperation();
                            break;
                        case 'P':
                            if (name == StringTable5.Lookup(-844186101))
                                return new OperatorInstruction();
                            if (name == StringTable5.Lookup(-844162287))
                                return new MarkedPointPropertiesOperator();
                            break;
                        case 'S':
                            if (name == StringTable5.Lookup(-845108191))
                                return new StrokeColorSpaceOperator();
                            break;
                        case 'T':
                            if (name == StringTable5.Lookup(-845084554))
                                return new BeginTextOperator();
                            if (name == StringTable5.Lookup(-845108205))
                                return new EndTextOperator();
                            break;
                        case 'X':
                            if (name == StringTable5.Lookup(-845034238))
                                return new BeginCompatibilityOperator();
                            if (name == StringTable5.Lookup(-844938760))
                                return new EndCompatibilityOperator();
                            break;
                        case 'c':
                            if (name == StringTable5.Lookup(-844658781))
                                return new FillColorOperator();
                            if (name == StringTable5.Lookup(-844162180))
                                return new CharSpacingOperator();
                            break;
                        case 'd':
                            if (name == StringTable5.Lookup(-844735285))
                                return new MoveTextOperator();
                            break;
                        case 'e':
                            if (name == StringTable5.Lookup(-844162280))
                                return new RectangleOperator();
                            break;
                        case 'f':
                            // The handler starts with a null name and size zero until its operands
                            // are set.
                            if (name == StringTable5.Lookup(-844162243))
                                return new FontSelector(null, 0);
                            break;
                        case 'g':
                            if (name == StringTable5.Lookup(-845084936))
                                return new RgbColorState();
                            break;
                        case 'h':
                            if (name == StringTable5.Lookup(-844684206))
                                return new PatternFillOperator();
                            break;
                        case 'i':
                            if (name == StringTable5.Lookup(-844162301))
                                return new RenderingIntentOperator();
                            break;
                        case 'j':
                            if (name == StringTable5.Lookup(-844162257))
                                return new TextOperand();
                            break;
                        case 'm':
                            if (name == StringTable5.Lookup(-844740031))
                                return new ConcatMatrixOperator();
                            if (name == StringTable5.Lookup(-845084638))
                                return new TextMatrixOperator();
                            break;
                        case 'o':
                            if (name == StringTable5.Lookup(-844181729))
                                return new XObjectOperation();
                            break;
                        case 'r':
                            if (name == StringTable5.Lookup(-844735278))
                                return new TextRenderModeOperator();
                            break;
                        case 's':
                            if (name == StringTable5.Lookup(-844726787))
                                return new ColorSpaceOperatorWriter();
                            if (name == StringTable5.Lookup(-844165351))
                                return new ExtGStateOperator();
                            if (name == StringTable5.Lookup(-844162187))
                                return new TextRiseOperator();
                            break;
                        case 'w':
                            if (name == StringTable5.Lookup(-844162101))
                                return new WordSpacingOperator();
                            break;
                        case 'z':
                            if (name == StringTable5.Lookup(-844162250))
                                return new HorizontalScalingOperator();
                            break;
                    }
                    break;
                case 3:
                    // Three-character names branch on the first character instead.
                    switch (name[0])
                    {
                        case 'B':
                            if (name == StringTable5.Lookup(-844162080))
                                return new MarkedContentBegin();
                            if (name == StringTable5.Lookup(-844162058))
                                return new MarkedContentBeginWithProperties();
                            break;
                        case 'E':
                            if (name == StringTable5.Lookup(-844162052))
                                return new MarkedContentHandler();
                            break;
                        case 'S':
                            if (name == StringTable5.Lookup(-845086737))
                                return new StrokeColorNOperator();
                            break;
                        case 's':
                            if (name == StringTable5.Lookup(-844661757))
                                return new FillColorNOperator();
                            break;
                    }
                    break;
            }
        }
        // Null names, lengths other than one to three, and names with no matching case all end
        // here. ReadOperator lets this exception propagate.
        throw new ArgumentException(StringTable5.Lookup(-844162174));
    }

    /// <summary>
    /// Call order does not matter for a set, and HashSet.Add ignores a repeated value. This set
    /// only drives IsKnownOperator, so a name added here that CreateSink does not handle makes the
    /// split path in ReadOperator throw ArgumentException.
    /// </summary>
    static void CreateOpHash()
    {
        AddOp(FontNames.Operator01);
        AddOp(FontNames.Operator02);
        AddOp(FontNames.Operator13);
        AddOp(FontNames.Operator14);
        AddOp(FontNames.Operator07);
        AddOp(FontNames.Operator08);
        AddOp(FontNames.Operator03);
        AddOp(FontNames.Operator04);
        AddOp(FontNames.Operator05);
        AddOp(FontNames.Operator06);
        AddOp(FontNames.Operator11);
        AddOp(FontNames.Operator12);
        AddOp(FontNames.Operator09);
        AddOp(FontNames.Operator10);
        AddOp(FontNames.Operator15);
        AddOp(FontNames.Operator16);
        AddOp(FontNames.Operator17);
        AddOp(FontNames.Operator25);
        AddOp(FontNames.Operator24);
        AddOp(FontNames.Operator26);
        AddOp(FontNames.Operator20);
        AddOp(FontNames.Operator22);
        AddOp(FontNames.Operator18);
        AddOp(FontNames.Operator21);
        AddOp(FontNames.Operator27);
        AddOp(FontNames.Operator23);
        AddOp(FontNames.Operator19);
        AddOp(FontNames.Operator30);
        AddOp(FontNames.Operator28);
        AddOp(FontNames.Operator29);
        AddOp(FontNames.Operator32);
        AddOp(FontNames.Operator31);
        AddOp(FontNames.Operator33);
        AddOp(FontNames.Operator35);
        AddOp(FontNames.Operator34);
        AddOp(FontNames.Operator36);
        AddOp(FontNames.Operator41);
        AddOp(FontNames.Operator42);
        AddOp(FontNames.Operator40);
        AddOp(FontNames.Operator38);
        AddOp(FontNames.Operator39);
        AddOp(FontNames.Operator37);
        AddOp(FontNames.Operator51);
        AddOp(FontNames.Operator43);
        AddOp(FontNames.Operator45);
        AddOp(FontNames.Operator50);
        AddOp(FontNames.Operator44);
        AddOp(FontNames.Operator46);
        AddOp(FontNames.Operator47);
        AddOp(FontNames.Operator49);
        AddOp(FontNames.Operator48);
        AddOp(FontNames.Operator52);
        AddOp(FontNames.Operator53);
        AddOp(FontNames.Operator54);
        AddOp(FontNames.Operator55);
        AddOp(FontNames.Operator57);
        AddOp(FontNames.Operator58);
        AddOp(FontNames.Operator56);
        AddOp(FontNames.Operator59);
        AddOp(FontNames.Operator61);
        AddOp(FontNames.Operator60);
        AddOp(FontNames.Operator62);
        AddOp(FontNames.Operator63);
        AddOp(FontNames.Operator64);
        AddOp(FontNames.Operator70);
        AddOp(FontNames.SelectFont);
        AddOp(FontNames.Operator66);
        AddOp(FontNames.Operator67);
        AddOp(FontNames.Operator68);
        AddOp(FontNames.Operator69);
        AddOp(FontNames.Operator71);
        AddOp(FontNames.Operator72);
        AddOp(FontNames.Operator73);
    }

    /// <summary>
    /// Reads the operator that starts at the given offset index of the content stream.
    /// </summary>
    /// <param name="Pos">Index of the operator offset</param>
    /// <returns>DraneZo.Operator</returns>
    public DraneZo.Operator ReadOperator(int Pos)
    {
        List<OperandValue> operands = new List<OperandValue>();
        // Pos indexes the offset list, not the stream; an index outside the list throws from the
        // List indexer before anything is read.
        m_Stream.Seek(m_offsets[Pos], SeekOrigin.Begin);
        // Whitespace is skipped before the first operand and after each one, so Parse always
        // starts on a token.
        m_Stream.SkipWhitespace();
        OperandValue? operand;
        // Parse returns null at the first token that is not an operand, leaving the reader on the
        // operator name.
        while ((operand = OperandParser.Instance.Parse(m_Stream)).HasValue)
        {
            operands.Add(operand.Value);
            m_Stream.SkipWhitespace();
        }

        bool isOperator;
        // The token is returned whether or not the reader recognized it as an operator; isOperator
        // tells which.
        string opCode = m_Stream.ReadToken(out isOperator);
        DraneZo.Operator result = null;
        IOperatorSink sink = null;
        if (isOperator)
        {
            // A name the reader accepts but CreateSink does not know throws ArgumentException
            // here.
            sink = this[opCode];
            sink.PushAll(operands.ToArray());
        }
        else if (opCode != string.Empty && !m_Stream.CanSeek())
        {
            // Reached only for a non-empty token that was not reported as an operator, on a reader
            // that cannot seek. A seekable reader or an empty token makes no handler, and the
            // method returns null.
            string candidate = string.Empty;
            // Grows a prefix one character at a time and takes the longest known name. Given "ab"
            // where "a" and "ab" are both known, "ab" is taken as one operator. A known prefix
            // splits off only when no longer known name continues it.
            for (int i = 0; i < opCode.Length; i++)
            {
                // candidate collects the characters since the last piece taken and is reset after
                // each piece.
                candidate += opCode[i].ToString();
                // Example: for the token "xyz" where only "x" and "yz" are known, "x" is taken
                // because neither "xy" nor "xyz" is known. Then "y" alone is unknown, and "yz" is
                // taken, leaving candidate empty.
                if (IsKnownOperator(candidate) && !HasLongerOperator(opCode, i + 1, candidate))
                {
                    sink = this[candidate];
                    sink.PushAll(operands.ToArray());
                    // Only the first piece receives the collected operands; clearing the list
                    // gives later pieces an empty array.
                    operands.Clear();
                    candidate = string.Empty;
                }
            }
            // Trailing characters that never formed a known name make the whole token fail, even
            // though earlier pieces already received operands.
            if (candidate != string.Empty)
                throw new ContentParseException(StringTable5.Lookup(-844162395));
        }

        // sink holds the handler of the last piece taken, so with several pieces the returned
        // Operator wraps only that one.
        if (sink != null)
        {
            result = DraneZo.Operator.Create(Pos, sink);
            result.Data = null;
        }
        return result;
    }

    /// <summary>
    /// Looks ahead at most two characters past next, and stops at the end of the token. Example:
    /// prefix "a" in "abcd" with next 1 tries "ab" and "abc" but never "abcd".
    /// </summary>
    private static bool HasLongerOperator(string token, int next, string prefix)
    {
        for (int i = next; i < token.Length && i < next + 2; i++)
        {
            prefix += token[i].ToString();
            // Any known longer name counts, even one that would leave the rest of the token
            // unsplittable.
            if (IsKnownOperator(prefix))
                return true;
        }
        return false;
    }

    public ITextReader GetReader()
    {
        return m_Stream;
    }

    /// <summary>
    /// ReadOperator seeks this reader to an absolute offset on every call, so its position before a
    /// call does not matter.
    /// </summary>
    public void SetReader(ITextReader value)
    {
        m_Stream = value;
    }

    public List<long> GetOffsets()
    {
        return m_offsets;
    }

    /// <summary>
    /// The list is kept by reference, and entry Pos is the seek target when ReadOperator is called
    /// with Pos.
    /// </summary>
    public void SetOffsets(List<long> value)
    {
        m_offsets = value;
    }

    public INodeContainer GetDocument()
    {
        return m_document;
    }

    public void SetDocument(INodeContainer value)
    {
        m_document = value;
    }
}
