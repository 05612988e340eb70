/// <summary>
/// Interprets a byte-coded glyph program and rebuilds it as a CodeList of integers and operator
/// entries taken from the operator table, while tracking the current point, the last move point and
/// the side bearing and width. Interpret sets up a fresh operand list and state stack, wraps the
/// resource bytes in a plt stream and calls RunCharString, which sends each byte to a handler that
/// reads arguments from the end of the shared operands list and appends an operator after them.
/// Subroutine calls and accent composition push operands, input and nesting depth onto savedStates,
/// switch input to the called program, recurse into RunCharString and restore input afterwards.
/// When the font has the second node looked up in the constructor, bytes produced by plt.eait are
/// stored back under the glyph name or subroutine index. The constructor must run before Interpret,
/// since it fills the subroutine lists and lenIv.
/// </summary>
internal sealed class FontLoader
{
    private int counterA;
    private int counterB;
    private System.IO.Stream input;
    /// <summary>
    /// Serves as both the operand stack and the output: numbers are appended, handlers read them by
    /// offset from the end, and operator entries are appended after their arguments.
    /// </summary>
    private System.Collections.Generic.List<FontSource2> operands;
    /// <summary>
    /// Counts how many called programs are active; EnsureNestingDepth refuses to go deeper once it
    /// reaches MaxNestingDepth.
    /// </summary>
    private int nestingDepth;
    /// <summary>
    /// Holds one krs per active call so that input, and in StandardAccent also operands, can be
    /// restored once the nested RunCharString returns.
    /// </summary>
    private System.Collections.Generic.Stack<krs> savedStates;
    private RenderContext2 context;
    /// <summary>
    /// Side bearing and width values are set by the two width handlers; only sideBearingX and
    /// widthX reach the PathHolder built in Interpret.
    /// </summary>
    private int sideBearingX;
    private int sideBearingY;
    private int widthX;
    private int widthY;
    /// <summary>
    /// True while StandardAccent runs, so width operators in the nested base and accent programs
    /// only position the pen and leave the outer glyph's metrics alone.
    /// </summary>
    private bool inAccent;
    private int reservedA;
    private int reservedB;
    private int reservedC;
    private int reservedD;
    /// <summary>
    /// Point of the most recent move; ResolveMoveOperator compares it with the current point to
    /// decide whether a move may be kept.
    /// </summary>
    private int moveX;
    private int moveY;
    /// <summary>
    /// Running point, advanced by Accumulate as each relative argument is read.
    /// </summary>
    private int currentX;
    private int currentY;
    private int reservedE;
    private int reservedF;
    private CodeList result;
    private ElementNode2 operators;
    private ElementNode2 fontNode;
    private ElementNode2 privateNode;
    private ElementNode2 rewrittenNode;
    private CodeList subroutines;
    private CodeList otherSubroutines;
    /// <summary>
    /// Defaults to 4 and is copied to skipBytes, which is passed to every plt created for glyphs
    /// and subroutines.
    /// </summary>
    private int lenIv;
    private int skipBytes;
    private bool listOption;
    private const int MaxNestingDepth = 10;
    /// <summary>
    /// Reads the two subroutine lists from the private node and uses an empty CodeList when either
    /// is absent, so CallSubroutine and CallOtherSubroutine never see a null list. A stored lenIv
    /// entry must be an IntValue, or the cast throws InvalidCastException.
    /// </summary>
    public FontLoader(ElementNode2 operatorTable, bool option, ElementNode2 font, RenderContext2 renderContext)
    {
        operators = operatorTable;
        fontNode = font;
        privateNode = font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936789060));
        rewrittenNode = font.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936625316));
        listOption = option;
        context = renderContext;
        FontSource2 entry = privateNode.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936789980));
        if (entry != null)
        {
            subroutines = (CodeList)entry;
        }
        else
        {
            subroutines = new CodeList(option);
        }

        entry = privateNode.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936888525));
        if (entry != null)
        {
            otherSubroutines = (CodeList)entry;
        }
        else
        {
            otherSubroutines = new CodeList(option);
        }

        lenIv = 4;
        FontSource2 lenIvEntry = privateNode.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936886919));
        new Identifier2(StringTable2.ezih(936886919));
        if (lenIvEntry != null)
        {
            lenIv = ((IntValue)lenIvEntry).__nb2ad29ba93a5c32eaf47706f();
        }

        skipBytes = lenIv;
    }

    /// <summary>
    /// Runs one glyph program and returns it as a PathHolder carrying the closed program, widthX
    /// and sideBearingX.
    /// </summary>
    public Glyph Interpret(FontResource resource, string name)
    {
        // Records the context's count before running, so that any surplus left behind by
        // CallOtherSubroutine can be removed afterwards.
        int startDepth = context.__n6d8eb855174ad229f9206304();
        savedStates = new System.Collections.Generic.Stack<krs>();
        nestingDepth = 0;
        operands = new System.Collections.Generic.List<FontSource2>();
        // Every glyph program starts with a vao entry ahead of its numbers and operators.
        operands.Add(new vao(StringTable2.ezih(936614925)));
        CodeList program;
        int index;
        int capacity = 0;
        if (rewrittenNode != null)
        {
            // When rewriting, plt gets a capacity of twice the source length; otherwise the
            // capacity is zero.
            capacity = (int)resource.__n6901eeb902925170fa4d9e54().Length * 2;
        }

        input = new plt(resource.__n6901eeb902925170fa4d9e54(), 4330, skipBytes, capacity);
        program = RunCharString();
        // Calls __n1f58c68a9b01a6608647b039 once for each unit the count grew, e.g. a start of 2
        // and an end of 5 gives three calls; a count lower than at the start is treated as an
        // error.
        if (startDepth < context.__n6d8eb855174ad229f9206304())
        {
            {
                int extra = context.__n6d8eb855174ad229f9206304() - startDepth;
                index = 0;
                for (; index < extra; index++)
                {
                    context.__n1f58c68a9b01a6608647b039();
                }
            }
        }
        else if (startDepth > context.__n6d8eb855174ad229f9206304())
        {
            throw new System.Exception(StringTable2.ezih(936614935));
        }

        program = AppendClosing(program);
        if (rewrittenNode != null)
        {
            // Stores the bytes plt gathered while reading under the glyph name, wrapped with the
            // rewritten node's __n448edc9fe855d725d92c45a2 value.
            byte[] encoded = ((plt)input).eait();
            rewrittenNode.__ne4d0487cedb352d52171fcd7(name, new ufn(encoded, rewrittenNode.__n448edc9fe855d725d92c45a2()));
        }

        return new PathHolder(program, (float)widthX, (float)sideBearingX, name);
    }

    /// <summary>
    /// Reads bytes until the stream ends or the escape-6 accent handler finishes. Bytes 0 to 31 are
    /// operators, 12 introduces a second escape byte, and every byte from 32 up starts a number. In
    /// CallSubroutine the operands list is not replaced, so a subroutine's output lands in the
    /// caller's list and the list returned here is not used.
    /// </summary>
    internal CodeList RunCharString()
    {
        counterB = 0;
        counterA = 0;

        int code, escape;
        bool done = false;
        while (!done)
        {
            // A called program finishes only when its own stream runs out, because byte 11 below
            // is simply skipped.
            code = input.ReadByte();
            if (code < 0)
            {
                done = true;
                continue;
            }

            if (code >= 0 && code <= 31)
            {
                if (code != 12)
                {
                    switch (code)
                    {
                        case 11:
                            continue;
                        // Byte 14 appends an operator but does not stop the loop; reading
                        // continues until the input ends.
                        case 14:
                            AddOperator(StringTable2.ezih(936615315));
                            break;
                        case 13:
                            HorizontalSideBearingWidth();
                            break;
                        case 9:
                            AddOperator(StringTable2.ezih(936615341));
                            break;
                        case 6:
                            HorizontalLineTo();
                            break;
                        case 22:
                            HorizontalMoveTo();
                            break;
                        case 31:
                            HorizontalVerticalCurveTo();
                            break;
                        case 5:
                            RelativeLineTo();
                            break;
                        case 21:
                            RelativeMoveTo();
                            break;
                        case 8:
                            RelativeCurveTo();
                            break;
                        case 30:
                            VerticalHorizontalCurveTo();
                            break;
                        case 7:
                            VerticalLineTo();
                            break;
                        case 4:
                            VerticalMoveTo();
                            break;
                        case 10:
                            CallSubroutine();
                            break;
                        // Bytes 1 and 3 discard their two arguments and emit nothing.
                        case 1:
                            Drop(2);
                            break;
                        case 3:
                            Drop(2);
                            break;
                        default:
                            // Unknown bytes are logged to standard error and skipped; any
                            // arguments pushed before them stay in the list.
                            System.Console.Error.WriteLine(StringTable2.ezih(936615356) + code.ToString() + StringTable2.ezih(936615245));
                            break;
                    }

                    continue;
                }

                escape = input.ReadByte();
                switch (escape)
                {
                    // Composes the accent glyph and stops reading this program.
                    case 6:
                        StandardAccent();
                        done = true;
                        break;
                    case 7:
                        SideBearingWidth();
                        break;
                    // Escape 0 consumes no arguments and emits nothing; escapes 1 and 2 discard
                    // six.
                    case 0:
                        Drop(0);
                        break;
                    case 2:
                        Drop(6);
                        break;
                    case 1:
                        Drop(6);
                        break;
                    case 33:
                        SetCurrentPoint();
                        break;
                    case 16:
                        CallOtherSubroutine();
                        break;
                    case 17:
                        PopFromContext();
                        break;
                    case 12:
                        Divide();
                        break;
                    default:
                        System.Console.Error.WriteLine(StringTable2.ezih(936615254) + escape.ToString() + StringTable2.ezih(936615245));
                        break;
                }

                continue;
            }

            int number = DecodeNumber(code);
            PushNumber(number);
        }

        // Copies the whole operand list, the leading vao entry included, into the CodeList stored
        // in result.
        FontSource2[] items = new FontSource2[operands.Count];
        System.Collections.Generic.IEnumerator<FontSource2> enumerator = operands.GetEnumerator();
        int position = 0;
        while (enumerator.MoveNext())
        {
            items[position++] = enumerator.Current;
        }

        result = new CodeList(items, listOption);
        result.__ne39413698502fdc2bbea958f();
        return result;
    }

    /// <summary>
    /// Closes a finished program by copying it into a new CodeList with a tail of up to three
    /// entries. When the last item is not dgb, the tail gets dgb, preceded by goy unless the item
    /// two from the end is already goy. When the last item is dgb, goy is added only if the item
    /// two from the end is not goy. zgl always ends the tail. For example, [..., A, B] with neither
    /// item goy becomes [..., A, B, goy, dgb, zgl].
    /// </summary>
    private CodeList AppendClosing(CodeList program)
    {
        System.Collections.Generic.List<FontSource2> tail = new System.Collections.Generic.List<FontSource2>();
        if (!(program.__ned96528c0256a2dc46b7d0d1(program.__nb1a05c444dfc26ed9065c79b() - 1) is dgb))
        {
            if (!(program.__ned96528c0256a2dc46b7d0d1(program.__nb1a05c444dfc26ed9065c79b() - 2) is goy))
            {
                tail.Add(new goy());
            }

            tail.Add(new dgb());
        }
        else if (!(program.__ned96528c0256a2dc46b7d0d1(program.__nb1a05c444dfc26ed9065c79b() - 2) is goy))
        {
            tail.Add(new goy());
        }

        tail.Add(new zgl());
        FontSource2[] items = new FontSource2[program.__nb1a05c444dfc26ed9065c79b() + tail.Count];
        for (int i = 0; i < program.__nb1a05c444dfc26ed9065c79b(); i++)
        {
            items[i] = program.__ned96528c0256a2dc46b7d0d1(i);
        }

        for (int j = 0; j < tail.Count; j++)
        {
            items[program.__nb1a05c444dfc26ed9065c79b() + j] = tail[j];
        }

        CodeList closed = new CodeList(items, listOption);
        closed.__ne39413698502fdc2bbea958f();
        return closed;
    }

    /// <summary>
    /// Decodes one number whose first byte has already been read; a plt stream does the decoding
    /// itself.
    /// </summary>
    private int DecodeNumber(int code)
    {
        if (input is plt)
        {
            return ((plt)input).eaip(code);
        }

        int number = 0;
        if (code >= 32 && code <= 246)
        {
            // Single byte: 139 gives 0, 32 gives -107 and 246 gives 107.
            number = code - 139;
        }
        else if (code >= 247 && code <= 250)
        {
            int next = input.ReadByte();
            // Two bytes, positive: 247 followed by 0 gives 108, and 250 followed by 255 gives
            // 3*256+255+108 = 1131.
            number = (code - 247) * 256 + next + 108;
        }
        else if (code >= 251 && code <= 254)
        {
            int next = input.ReadByte();
            // Two bytes, negative: 251 followed by 0 gives -108, and 254 followed by 255 gives
            // -1131.
            number = -((code - 251) * 256) - next - 108;
        }
        else
        {
            // Byte 255 is followed by a four-byte big-endian integer.
            number = (input.ReadByte() << 24) + (input.ReadByte() << 16) + (input.ReadByte() << 8) + input.ReadByte();
        }

        return number;
    }

    private void HorizontalLineTo()
    {
        Accumulate(1, ref currentX, StringTable2.ezih(936615268));
        FontSource2 op = operators.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936788722));
        operands.Add(op);
    }

    private void VerticalLineTo()
    {
        Accumulate(1, ref currentY, StringTable2.ezih(936615215));
        FontSource2 op = operators.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936788682));
        operands.Add(op);
    }

    /// <summary>
    /// The argument two from the end moves X and the last one moves Y, e.g. current (100, 50) with
    /// ..., 10, -20 gives (110, 30). The arguments stay in place ahead of the appended operator.
    /// </summary>
    private void RelativeLineTo()
    {
        Accumulate(2, ref currentX, StringTable2.ezih(936615634));
        Accumulate(1, ref currentY, StringTable2.ezih(936615634));
        FontSource2 op = operators.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936615577));
        operands.Add(op);
    }

    /// <summary>
    /// Of the four arguments, the first two are added to X and the last two to Y.
    /// </summary>
    private void HorizontalVerticalCurveTo()
    {
        Accumulate(4, ref currentX, StringTable2.ezih(936615594));
        Accumulate(3, ref currentX, StringTable2.ezih(936615594));
        Accumulate(2, ref currentY, StringTable2.ezih(936615594));
        Accumulate(1, ref currentY, StringTable2.ezih(936615594));
        FontSource2 op = operators.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936788602));
        operands.Add(op);
    }

    /// <summary>
    /// The four arguments are added to Y, X, Y, X in turn.
    /// </summary>
    private void VerticalHorizontalCurveTo()
    {
        Accumulate(4, ref currentY, StringTable2.ezih(936615594));
        Accumulate(3, ref currentX, StringTable2.ezih(936615594));
        Accumulate(2, ref currentY, StringTable2.ezih(936615594));
        Accumulate(1, ref currentX, StringTable2.ezih(936615594));
        FontSource2 op = operators.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936788570));
        operands.Add(op);
    }

    /// <summary>
    /// The six arguments are added alternately to X and Y, starting with X.
    /// </summary>
    private void RelativeCurveTo()
    {
        Accumulate(6, ref currentX, StringTable2.ezih(936615511));
        Accumulate(5, ref currentY, StringTable2.ezih(936615511));
        Accumulate(4, ref currentX, StringTable2.ezih(936615511));
        Accumulate(3, ref currentY, StringTable2.ezih(936615511));
        Accumulate(2, ref currentX, StringTable2.ezih(936615511));
        Accumulate(1, ref currentY, StringTable2.ezih(936615511));
        FontSource2 op = operators.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936788666));
        operands.Add(op);
    }

    /// <summary>
    /// Handles a one-argument move. If ResolveMoveOperator keeps the move name, the point and moveX
    /// are updated and, when a drawing operator sits just before the argument, a close operator is
    /// inserted ahead of it. Otherwise the move is emitted through HorizontalLineTo.
    /// </summary>
    private void HorizontalMoveTo()
    {
        string name = ResolveMoveOperator(StringTable2.ezih(936788638));
        if (name.Equals(StringTable2.ezih(936788638)))
        {
            Accumulate(1, ref currentX, StringTable2.ezih(936615452));
            moveX = currentX;
            if (FollowsDrawing(2))
            {
                InsertClosePath(1);
            }

            FontSource2 op = operators.__ned96528c0256a2dc46b7d0d1(name);
            operands.Add(op);
            return;
        }

        HorizontalLineTo();
    }

    private void VerticalMoveTo()
    {
        string name = ResolveMoveOperator(StringTable2.ezih(936788280));
        if (name.Equals(StringTable2.ezih(936788280)))
        {
            Accumulate(1, ref currentY, StringTable2.ezih(936615879));
            moveY = currentY;
            if (FollowsDrawing(2))
            {
                InsertClosePath(1);
            }

            FontSource2 op = operators.__ned96528c0256a2dc46b7d0d1(name);
            operands.Add(op);
            return;
        }

        VerticalLineTo();
    }

    /// <summary>
    /// Same as the one-argument moves, except that the drawing check looks three from the end and
    /// the close operator goes before both arguments.
    /// </summary>
    private void RelativeMoveTo()
    {
        string name = ResolveMoveOperator(StringTable2.ezih(936615818));
        if (name.Equals(StringTable2.ezih(936615818)))
        {
            Accumulate(2, ref currentX, StringTable2.ezih(936615835));
            moveX = currentX;
            Accumulate(1, ref currentY, StringTable2.ezih(936615835));
            moveY = currentY;
            if (FollowsDrawing(3))
            {
                InsertClosePath(2);
            }

            FontSource2 op = operators.__ned96528c0256a2dc46b7d0d1(name);
            operands.Add(op);
            return;
        }

        RelativeLineTo();
    }

    /// <summary>
    /// Adds the integer found depth places from the end of the list (1 is the last item) to
    /// coordinate, and throws with message if that item is not an IntValue.
    /// </summary>
    private void Accumulate(int depth, ref int coordinate, string message)
    {
        FontSource2 entry = operands[operands.Count - depth];
        if (entry is IntValue)
        {
            coordinate += ((IntValue)entry).__nb2ad29ba93a5c32eaf47706f();
            return;
        }

        throw new System.Exception(message);
    }

    /// <summary>
    /// Inserts the operator keyed like byte 9's into the list offset places from the end, e.g.
    /// [..., op, 40] with offset 1 becomes [..., op, close, 40]. When rewriting, plt is told about
    /// the insertion.
    /// </summary>
    private void InsertClosePath(int offset)
    {
        FontSource2 closePath = operators.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936615341));
        operands.Insert(operands.Count - offset, closePath);
        if (rewrittenNode != null)
        {
            NotifyInsertion(offset + 1);
        }
    }

    /// <summary>
    /// Passes 9, the byte that the dispatch maps to the same operator, together with the count of
    /// affected items to plt.eais.
    /// </summary>
    private void NotifyInsertion(int count)
    {
        if (input is plt)
        {
            ((plt)input).eais(9, count);
        }
    }

    /// <summary>
    /// Throws when the name is missing from the operator table. The drawing handlers, by contrast,
    /// append whatever the lookup returns.
    /// </summary>
    private void AddOperator(string name)
    {
        FontSource2 op = operators.__ned96528c0256a2dc46b7d0d1(name);
        if (op == null)
        {
            throw new System.Exception(StringTable2.ezih(936615356) + name + StringTable2.ezih(936615746));
        }

        operands.Add(op);
    }

    /// <summary>
    /// Decides whether a move keeps its own name or becomes a line. The name is kept when the list
    /// holds four items or fewer, when goy or dgb sits just before the move's arguments, or when
    /// the current point still equals the last move point. When the previous operator is a tnu
    /// whose name contains the start-point key, the newest argument or arguments are copied into
    /// earlier slots and two or three trailing items are removed, provided the list has more than
    /// six items. In all remaining cases the name returned comes from ToLineOperator.
    /// </summary>
    private string ResolveMoveOperator(string name)
    {
        if (operands.Count <= 4)
        {
            return name;
        }

        if (name.Equals(StringTable2.ezih(936615818)))
        {
            if (operands[operands.Count - 3] is goy || operands[operands.Count - 3] is dgb)
            {
                return name;
            }
        }

        if (name.Equals(StringTable2.ezih(936788638)) || name.Equals(StringTable2.ezih(936788280)))
        {
            if (operands[operands.Count - 2] is goy || operands[operands.Count - 2] is dgb)
            {
                return name;
            }
        }

        if (currentX == moveX && currentY == moveY)
        {
            return name;
        }

        if (operands[operands.Count - 2] is tnu)
        {
            tnu previous = (tnu)operands[operands.Count - 2];
            if (previous.__n362cb153623fbc1ff674cd3c().Contains(StringTable2.ezih(936697388)))
            {
                if (operands.Count > 6)
                {
                    if (previous.__n362cb153623fbc1ff674cd3c().Equals(StringTable2.ezih(936788638)) ||
                        previous.__n362cb153623fbc1ff674cd3c().Equals(StringTable2.ezih(936788280)))
                    {
                        operands[operands.Count - 4] = operands[operands.Count - 1];
                        operands.RemoveRange(operands.Count - 2, 2);
                    }
                    else
                    {
                        operands[operands.Count - 4] = operands[operands.Count - 1];
                        operands.RemoveRange(operands.Count - 3, 3);
                    }

                    return ToLineOperator(name);
                }

                return name;
            }

            return ToLineOperator(name);
        }

        if (operands[operands.Count - 3] is tnu)
        {
            tnu previous = (tnu)operands[operands.Count - 3];
            if (previous.__n362cb153623fbc1ff674cd3c().Contains(StringTable2.ezih(936697388)))
            {
                if (operands.Count > 6)
                {
                    if (previous.__n362cb153623fbc1ff674cd3c().Equals(StringTable2.ezih(936788638)) ||
                        previous.__n362cb153623fbc1ff674cd3c().Equals(StringTable2.ezih(936788280)))
                    {
                        operands[operands.Count - 3] = operands[operands.Count - 1];
                        operands[operands.Count - 4] = operands[operands.Count - 2];
                        operands.RemoveRange(operands.Count - 2, 2);
                    }
                    else
                    {
                        operands[operands.Count - 4] = operands[operands.Count - 1];
                        operands[operands.Count - 5] = operands[operands.Count - 2];
                        operands.RemoveRange(operands.Count - 3, 3);
                    }

                    return ToLineOperator(name);
                }

                return name;
            }

            return ToLineOperator(name);
        }

        return ToLineOperator(name);
    }

    /// <summary>
    /// Reports whether the item offset places from the end is a tnu whose name contains either of
    /// two keys. Offset 2 looks just past a single argument, and offset 3 looks past two.
    /// </summary>
    private bool FollowsDrawing(int offset)
    {
        if (operands[operands.Count - offset] is tnu)
        {
            tnu previous = (tnu)operands[operands.Count - offset];
            if (previous.__n362cb153623fbc1ff674cd3c().Contains(StringTable2.ezih(936697407)) ||
                previous.__n362cb153623fbc1ff674cd3c().Contains(StringTable2.ezih(936697802)))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Removes the last six characters of the name and maps the remaining stem to one of two line
    /// operator names; any other stem gives the two-argument line operator.
    /// </summary>
    private string ToLineOperator(string name)
    {
        string stem = name.Substring(0, name.Length - 6);
        if (stem.Equals(StringTable2.ezih(936643540)))
        {
            return StringTable2.ezih(936788722);
        }

        if (stem.Equals(StringTable2.ezih(936641076)))
        {
            return StringTable2.ezih(936788682);
        }

        return StringTable2.ezih(936615577);
    }

    private void PushNumber(int number)
    {
        operands.Add(new IntValue(number));
    }

    /// <summary>
    /// Removes from the end of the list; List.RemoveAt throws ArgumentOutOfRangeException if there
    /// are fewer items than count.
    /// </summary>
    private void Drop(int count)
    {
        for (int i = 0; i < count; i++)
        {
            operands.RemoveAt(operands.Count - 1);
            continue;
        }
    }

    /// <summary>
    /// Throws InvalidCastException if the last item is an operator rather than an IntValue.
    /// </summary>
    private int Pop()
    {
        IntValue top = (IntValue)operands[operands.Count - 1];
        operands.RemoveAt(operands.Count - 1);
        return top.__nb2ad29ba93a5c32eaf47706f();
    }

    /// <summary>
    /// The width is on top and the side bearing is below it, e.g. ..., 50, 500 gives widthX 500 and
    /// sideBearingX 50, after which StartAt emits 50, 0 and the start operator. Inside an accent,
    /// the width is dropped and only the side bearing positions the pen.
    /// </summary>
    private void HorizontalSideBearingWidth()
    {
        if (inAccent)
        {
            Pop();
            int sideBearing = Pop();
            StartAt(sideBearing);
            return;
        }

        widthY = 0;
        widthX = Pop();
        sideBearingY = 0;
        sideBearingX = Pop();
        StartAt(sideBearingX);
    }

    /// <summary>
    /// Pops widthY, widthX, sideBearingY and sideBearingX in that order; StartAt uses only the X
    /// side bearing and always starts at Y 0.
    /// </summary>
    private void SideBearingWidth()
    {
        if (inAccent)
        {
            Pop();
            Pop();
            Pop();
            int sideBearing = Pop();
            StartAt(sideBearing);
            return;
        }

        widthY = Pop();
        widthX = Pop();
        sideBearingY = Pop();
        sideBearingX = Pop();
        StartAt(sideBearingX);
    }

    /// <summary>
    /// Integer division truncates toward zero, so 7/2 gives 3 and -7/2 gives -3. 0/0 pushes 0,
    /// while any other dividend over 0 throws.
    /// </summary>
    private void Divide()
    {
        int divisor = Pop();
        int dividend = Pop();
        if (divisor == 0)
        {
            if (dividend == 0)
            {
                PushNumber(0);
                return;
            }
            else
            {
                throw new System.Exception(StringTable2.ezih(936615784));
            }
        }

        int quotient = dividend / divisor;
        PushNumber(quotient);
    }

    /// <summary>
    /// Appends x, 0 and the operator under the key that MoveToCommand returns as its type name, and
    /// resets both the move point and the current point to (x, 0).
    /// </summary>
    private void StartAt(int x)
    {
        operands.Add(new IntValue(x));
        operands.Add(new IntValue(0));
        operands.Add(operators.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936697388)));
        moveX = x;
        moveY = 0;
        currentX = moveX;
        currentY = moveY;
    }

    /// <summary>
    /// The top two numbers are y and then x; they set both points without emitting anything.
    /// </summary>
    private void SetCurrentPoint()
    {
        moveY = Pop();
        moveX = Pop();
        currentX = moveX;
        currentY = moveY;
    }

    /// <summary>
    /// Pops the index even when no subroutine exists for it, in which case nothing else happens.
    /// The called program writes into the same operands list, and only input and nestingDepth are
    /// restored afterwards.
    /// </summary>
    private void CallSubroutine()
    {
        FontResource resource;
        int index = Pop();
        FontSource2 entry = subroutines.__ned96528c0256a2dc46b7d0d1(index);
        if (entry == null)
        {
            return;
        }

        EnsureNestingDepth();
        if (entry is ufn)
        {
            ufn data = (ufn)entry;
            if (data.__nb1a05c444dfc26ed9065c79b() == 0)
            {
                return;
            }

            // A ufn subroutine already holds raw bytes, so it is read from a plain MemoryStream
            // without plt.
            savedStates.Push(new krs(operands, input, nestingDepth));
            input = new System.IO.MemoryStream(data.fatv());
            nestingDepth++;
            RunCharString();
            if (rewrittenNode != null)
            {
                if (subroutines.__ned96528c0256a2dc46b7d0d1(index) == null)
                {
                    byte[] bytes = data.fatv();
                    subroutines.__n0ebe23a14e513955bfd93c87(index, new ufn(bytes, data.__n448edc9fe855d725d92c45a2()));
                }
            }

            krs saved = savedStates.Pop();
            input = saved.cziz();
            nestingDepth--;
        }
        else
        {
            resource = (FontResource)entry;
            if (resource.__nb1a05c444dfc26ed9065c79b() == 0)
            {
                return;
            }

            savedStates.Push(new krs(operands, input, nestingDepth));
            int capacity = 0;
            if (rewrittenNode != null)
            {
                capacity = (int)resource.__n6901eeb902925170fa4d9e54().Length * 2;
            }

            // A FontResource subroutine is read through plt; when rewriting, the bytes plt
            // gathered replace the entry as a ufn, so later calls with the same index take the
            // branch above.
            input = new plt(resource.__n6901eeb902925170fa4d9e54(), 4330, skipBytes, capacity);
            nestingDepth++;
            RunCharString();
            if (rewrittenNode != null)
            {
                byte[] encoded = ((plt)input).eait();
                subroutines.__n0ebe23a14e513955bfd93c87(index, new ufn(encoded, resource.ddhb()));
            }

            krs restored = savedStates.Pop();
            input = restored.cziz();
            nestingDepth--;
            resource.__nac821960f624ed74ac8c08af();
        }
    }

    /// <summary>
    /// Pops the subroutine index and then the argument count, then hands that many numbers to the
    /// context, last argument first. Any exception while popping, such as the list running out or a
    /// non-integer on top, is swallowed and only logged when sli.erht() is true. A non-empty
    /// CodeList entry is copied with an OpenTypeFontFormat appended and passed to context.fbik.
    /// </summary>
    private void CallOtherSubroutine()
    {
        int index = Pop();
        int count = Pop();
        FontSource2 entry = otherSubroutines.__ned96528c0256a2dc46b7d0d1(index);
        try
        {
            for (int i = 0; i < count; i++)
            {
                IntValue number = new IntValue(Pop());
                context.__n3571f72049776f893f95dcc1(number);
            }
        }
        catch (System.Exception)
        {
            if (sli.erht())
            {
                System.Console.WriteLine(StringTable2.ezih(936615792) + count.ToString() + StringTable2.ezih(936615740));
            }
        }

        if (entry != null && entry is CodeList)
        {
            CodeList list = (CodeList)entry;
            if (list.__nb1a05c444dfc26ed9065c79b() == 0)
            {
                return;
            }

            CodeList extended = new CodeList(list.__nb1a05c444dfc26ed9065c79b() + 1, listOption);
            extended.__ne39413698502fdc2bbea958f();
            for (int j = 0; j < list.__nb1a05c444dfc26ed9065c79b(); j++)
            {
                extended.__n0ebe23a14e513955bfd93c87(j, list.__ned96528c0256a2dc46b7d0d1(j));
            }

            extended.__n0ebe23a14e513955bfd93c87(list.__nb1a05c444dfc26ed9065c79b(), new OpenTypeFontFormat());
            context.fbik(extended);
        }
    }

    private void EnsureNestingDepth()
    {
        if (nestingDepth >= MaxNestingDepth)
        {
            throw new System.Exception("Charstring subroutine nesting too deep");
        }
    }

    /// <summary>
    /// Takes back an IntValue from the context, pairing with the values handed over in
    /// CallOtherSubroutine.
    /// </summary>
    private void PopFromContext()
    {
        IntValue value = context.__ne9b7f61d372a9c9d0ce9139a();
        operands.Add(value);
    }

    /// <summary>
    /// Builds an accented glyph from two glyphs named by character codes. It pops the accent code,
    /// base code, accent Y and accent X, then discards one more value. The base program is appended
    /// whole, followed by the accent offset and the start operator, and then the accent program.
    /// inAccent stays true throughout so that nested width operators do not change widthX or
    /// sideBearingX.
    /// </summary>
    private void StandardAccent()
    {
        CodeList glyphProgram;
        FontSource2 entry;
        string baseName;
        int i;
        string accentName;
        int j;
        PathHolder baseHolder;
        FontResource baseResource;
        string accentCandidate;
        PathHolder accentHolder;
        FontResource accentResource;
        int accentCode = Pop();
        int baseCode = Pop();
        CodeList encoding;
        ElementNode2 charStrings;
        string baseStandard;
        int baseCapacity;
        krs baseSaved;
        string accentStandard;
        int accentCapacity;
        krs accentSaved;
        int accentY = Pop();
        int accentX = Pop();
        Pop();
        EnsureNestingDepth();
        inAccent = true;
        encoding = fontNode.__nacc4836c4a9b4738094122df(StringTable2.ezih(936789444));
        charStrings = fontNode.__ne507b82aa000a0568c1a6ee2(StringTable2.ezih(936789425));
        baseName = encoding.__n362cb153623fbc1ff674cd3c(baseCode).__nb2ad29ba93a5c32eaf47706f();
        baseStandard = dtp.bgyn().__n10938a922b81f88a5ced241d(StringTable2.ezih(936632118)).__n18cc19724d2d8b05d90ec4ba(baseCode);
        // Whichever branch is taken, baseName ends up equal to baseStandard: it is replaced when
        // it differs, and it already matches when it does not.
        if (baseName.Equals(StringTable2.ezih(936697714)) || !baseName.Equals(baseStandard))
        {
            baseName = baseStandard;
        }

        // If the standard name is the excluded key, the accent is abandoned with its five
        // arguments already consumed.
        if (baseName.Equals(StringTable2.ezih(936697714)))
        {
            inAccent = false;
            return;
        }

        entry = charStrings.__ned96528c0256a2dc46b7d0d1(baseName);
        glyphProgram = null;
        if (entry is PathHolder)
        {
            baseHolder = (PathHolder)entry;
            if (baseHolder.__n4f109e864a3516c118f442c9() != null && baseHolder.__n4f109e864a3516c118f442c9().__nb1a05c444dfc26ed9065c79b() > 0)
            {
                glyphProgram = baseHolder.__n4f109e864a3516c118f442c9();
            }
        }
        else
        {
            baseResource = (FontResource)entry;
            // Runs the base glyph in its own empty operand list, then restores the caller's list
            // and input from the saved krs before copying the result in.
            savedStates.Push(new krs(operands, input, nestingDepth));
            baseCapacity = 0;
            if (rewrittenNode != null)
            {
                baseCapacity = (int)baseResource.__n6901eeb902925170fa4d9e54().Length * 2;
            }

            operands = new System.Collections.Generic.List<FontSource2>();
            input = new plt(baseResource.__n6901eeb902925170fa4d9e54(), 4330, skipBytes, baseCapacity);
            nestingDepth++;
            glyphProgram = RunCharString();
            baseResource.__nac821960f624ed74ac8c08af();
            if (rewrittenNode != null)
            {
                byte[] baseBytes = ((plt)input).eait();
                rewrittenNode.__ne4d0487cedb352d52171fcd7(baseName, new ufn(baseBytes, rewrittenNode.__n448edc9fe855d725d92c45a2()));
            }

            baseSaved = savedStates.Pop();
            operands = baseSaved.czja();
            input = baseSaved.cziz();
            nestingDepth--;
        }

        for (i = 0; i < glyphProgram.ghsa; i++)
        {
            operands.Add(glyphProgram.__ned96528c0256a2dc46b7d0d1(i));
        }

        operands.Add(new IntValue(accentX));
        operands.Add(new IntValue(accentY));
        operands.Add(operators.__ned96528c0256a2dc46b7d0d1(StringTable2.ezih(936697388)));
        accentCandidate = encoding.__n362cb153623fbc1ff674cd3c(accentCode).__nb2ad29ba93a5c32eaf47706f();
        accentStandard = dtp.bgyn().__n10938a922b81f88a5ced241d(StringTable2.ezih(936632118)).__n18cc19724d2d8b05d90ec4ba(accentCode);
        accentName = accentCandidate;
        if (accentCandidate.Equals(StringTable2.ezih(936697714)) || !accentCandidate.Equals(accentStandard))
        {
            accentName = accentStandard;
        }

        if (accentName.Equals(StringTable2.ezih(936697714)))
        {
            inAccent = false;
            return;
        }

        entry = charStrings.__ned96528c0256a2dc46b7d0d1(accentName);
        if (entry is PathHolder)
        {
            accentHolder = (PathHolder)entry;
            if (accentHolder.__n4f109e864a3516c118f442c9() != null && accentHolder.__n4f109e864a3516c118f442c9().__nb1a05c444dfc26ed9065c79b() > 0)
            {
                glyphProgram = accentHolder.__n4f109e864a3516c118f442c9();
            }
        }
        else
        {
            accentResource = (FontResource)entry;
            savedStates.Push(new krs(operands, input, nestingDepth));
            accentCapacity = 0;
            if (rewrittenNode != null)
            {
                accentCapacity = (int)accentResource.__n6901eeb902925170fa4d9e54().Length * 2;
            }

            operands = new System.Collections.Generic.List<FontSource2>();
            input = new plt(accentResource.__n6901eeb902925170fa4d9e54(), 4330, skipBytes, accentCapacity);
            nestingDepth++;
            glyphProgram = RunCharString();
            accentResource.__nac821960f624ed74ac8c08af();
            if (rewrittenNode != null)
            {
                byte[] accentBytes = ((plt)input).eait();
                rewrittenNode.__ne4d0487cedb352d52171fcd7(accentName, new ufn(accentBytes, rewrittenNode.__n448edc9fe855d725d92c45a2()));
            }

            accentSaved = savedStates.Pop();
            operands = accentSaved.czja();
            input = accentSaved.cziz();
            nestingDepth--;
        }

        // Starts at index 3, which skips the point, zero and operator that StartAt emits when the
        // accent program opens with a width operator; the pen is placed at the accent offset
        // instead.
        for (j = 3; j < glyphProgram.ghsa; j++)
        {
            operands.Add(glyphProgram.__ned96528c0256a2dc46b7d0d1(j));
        }

        inAccent = false;
    }
}
