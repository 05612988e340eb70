/*
 * Walks a formula's token stream up to twice to mark the operand tokens that are passed to
 * array-mode parameters of a custom function. Write loads the bytes into the shared
 * FormulaTokenReader and starts a scanning pass in which the visit methods only advance the reader
 * and check name tokens against the CustomFunctionDefinition. The first name with array-mode
 * parameters rewinds the reader to the start and turns scanning off. In the second pass, operand
 * tokens push their byte positions on operandStack, literals push EmptyVariant.Instance, binary
 * operators merge the top two entries, and function tokens replace their arguments with their own
 * position. When a variable-argument call with function index 255 is reached, OnFuncVar reads the
 * callee's name from its first argument and ORs 96 into the recorded token bytes of each listed
 * argument, changing the buffer in place.
 */
using System;
using Aspose.Cells;

internal sealed class FormulaArrayVisitor : MessageHandlerBase, ExpressionSource2
{
    private readonly FormulaTokenReader reader;
    private readonly Workbook workbook;
    private readonly CustomFunctionDefinition functionDefinition;
    /// <summary>
    /// Token and data positions right after Write loaded the bytes; CheckFunctionName rewinds the
    /// reader to both so the second pass starts from the beginning.
    /// </summary>
    private int startTokenPos;
    private int startDataPos;
    /// <summary>
    /// Token position recorded when the matching name was found, and -1 until then; OnFuncVar
    /// treats calls located before it as ordinary calls.
    /// </summary>
    private int restartPos;
    /// <summary>
    /// True during the first pass, while no name with array-mode parameters has been seen; every
    /// visit method checks it to decide whether to touch operandStack.
    /// </summary>
    private bool scanning;
    /// <summary>
    /// Each entry stands for one operand: an int is one token position, a long packs two positions
    /// in its high and low 32 bits, an int[] holds three or more, and EmptyVariant.Instance marks
    /// an operand with no token to change.
    /// </summary>
    protected readonly System.Collections.Stack operandStack = new System.Collections.Stack();

    internal FormulaArrayVisitor(FormulaTokenReader tokenReader, Workbook book, CustomFunctionDefinition definition)
    {
        reader = tokenReader;
        workbook = book;
        functionDefinition = definition;
    }

    public override bool Write(byte[] data, int offset, int length)
    {
        reader.WriteBytes(data, offset, length);
        // The start positions must be taken after WriteBytes so a rewind returns to the first
        // token of these bytes.
        startTokenPos = reader.GetTokenPos();
        startDataPos = reader.GetDataPos();
        scanning = true;
        // Resetting restartPos and scanning here makes each Write begin with a fresh scan,
        // whatever an earlier Write left behind.
        restartPos = -1;
        reader.VisitTokens(this);
        // The result of VisitTokens is not used; Write returns false in every case.
        return false;
    }

    public bool OnName()
    {
        if (scanning)
        {
            // While scanning, this visit reads the name index itself so its text can be checked
            // against the custom function definition.
            reader.AdvanceToken();
            CheckFunctionName(workbook.Worksheets.Names[reader.ReadIndex()].Text);
            return false;
        }
        // Outside the scan a name is an operand like a reference, so its position is pushed before
        // the reader moves past it.
        operandStack.Push(reader.GetTokenPos());
        reader.OnName();
        return false;
    }

    public bool OnNameX()
    {
        if (scanning)
        {
            CheckFunctionName(reader.ReadCellRefTarget(workbook).Name);
            return false;
        }
        operandStack.Push(reader.GetTokenPos());
        reader.OnNameX();
        return false;
    }

    private void CheckFunctionName(string name)
    {
        int[] parameters = functionDefinition.GetArrayModeParameters(FormulaValue.Resolve(name));
        // Only a name whose function has at least one array-mode parameter ends the scan; if no
        // name matches, the pass finishes with the buffer and stack untouched.
        if (parameters != null && parameters.Length != 0)
        {
            scanning = false;
            restartPos = reader.GetTokenPos();
            reader.SetTokenPos(startTokenPos);
            reader.SetDataPos(startDataPos);
        }
    }

    public bool OnFunc()
    {
        if (scanning)
        {
            reader.OnFunc();
            return false;
        }
        // The function number is the UInt16 read with BitConverter at the byte after the token
        // type.
        FormulaValue function = FormulaValue.Resolve(BitConverter.ToUInt16(reader.GetBuffer(), reader.GetTokenPos() + 1));
        if (function == null)
        {
            ExceptionFormatter.LogMessage(StringTable.GetString(-301441017));
            return true;
        }
        // A fixed-argument call discards its arguments' entries and pushes its own position, so a
        // later marking of this operand changes the function token, not the tokens inside its
        // arguments.
        int paramCount = function.GetInfo().GetParamCount();
        if (paramCount > 0)
        {
            if (operandStack.Count < paramCount)
            {
                ExceptionFormatter.LogMessage(StringTable.GetString(-301440952));
                return true;
            }
            PopOperands(paramCount);
        }
        operandStack.Push(reader.GetTokenPos());
        reader.OnFunc();
        return false;
    }

    public bool OnFuncVar()
    {
        if (scanning)
        {
            reader.OnFuncVar();
            return false;
        }
        FormulaTokenReader tokens = reader;
        int argCount;
        object operand;
        byte[] buffer;
        int tokenPos = tokens.GetTokenPos();
        // The argument count is the byte after the token type and the function index is the two
        // bytes after that; the token spans four bytes, which is why reading resumes at tokenPos +
        // 4.
        argCount = tokens.GetBuffer()[tokenPos + 1];
        byte tokenType;
        int index;
        string functionName;
        int[] arrayParams;
        object[] arguments;
        int functionIndex = BitConverter.ToUInt16(tokens.GetBuffer(), tokenPos + 2);
        if (operandStack.Count < argCount)
        {
            ExceptionFormatter.LogMessage(StringTable.GetString(-301440952));
            return true;
        }
        // A call that is not index 255, has fewer than two arguments (the name plus at least one),
        // or lies before restartPos collapses like OnFunc into its own position.
        if (functionIndex != 255 || argCount < 2 || tokenPos < restartPos)
        {
            if (argCount > 0)
            {
                PopOperands(argCount);
            }
            operandStack.Push(tokenPos);
            tokens.OnFuncVar();
            return false;
        }
        // The argCount - 1 real arguments are popped with the last one on top; with argCount 3 the
        // array gets two slots, the loop fills arguments[1] then arguments[0], and the next pop
        // yields the name operand.
        arguments = new object[argCount - 1];
        argCount -= 2;
        for (; argCount > -1; argCount--)
        {
            arguments[argCount] = operandStack.Pop();
        }
        operand = operandStack.Pop();
        operandStack.Push(tokenPos);
        // Only a name operand that is a single token position can be read back; a merged or empty
        // entry leaves the call unmarked, though its own position is already pushed.
        if (!(operand is int))
        {
            tokens.OnFuncVar();
            return false;
        }
        // Jumps back to the name token to read which function it names; every branch below puts
        // the reader back at tokenPos + 4, past this call token.
        tokens.SetTokenPos((int)operand);
        functionName = null;
        tokenType = tokens.PeekToken();
        // The first group of token types is read as an index into the workbook's Names, the second
        // through ReadCellRefTarget; any other type is not a name, and the call is left unmarked.
        switch (tokenType)
        {
            case 35:
            case 67:
            case 99:
                tokens.AdvanceToken();
                functionName = workbook.Worksheets.Names[tokens.ReadIndex()].Text;
                break;
            case 57:
            case 89:
            case 121:
                functionName = tokens.ReadCellRefTarget(workbook).Name;
                break;
            default:
                tokens.SetTokenPos(tokenPos + 4);
                return false;
        }
        tokens.SetTokenPos(tokenPos + 4);
        arrayParams = functionDefinition.GetArrayModeParameters(FormulaValue.Resolve(functionName));
        if (arrayParams == null || arrayParams.Length < 1)
        {
            return false;
        }
        buffer = tokens.GetBuffer();
        // Parameter indexes count the arguments after the name; indexes beyond the supplied
        // arguments are skipped, and EmptyVariant entries have no token to change.
        foreach (int paramIndex in arrayParams)
        {
            if (paramIndex >= arguments.Length)
            {
                continue;
            }
            operand = arguments[paramIndex];
            if (operand != EmptyVariant.Instance)
            {
                if (operand is int)
                {
                    // ORs 96 into the token byte, setting bits 5 and 6 while keeping the other
                    // bits.
                    buffer[(int)operand] = (byte)(buffer[(int)operand] | 96);
                }
                else if (operand is long)
                {
                    // A long packs two positions; the long built from 13 (high) and 10 (low) marks
                    // buffer[10] and then buffer[13].
                    index = (int)((long)operand & 4294967295L);
                    buffer[index] = (byte)(buffer[index] | 96);
                    index = (int)((long)operand >> 32);
                    buffer[index] = (byte)(buffer[index] | 96);
                }
                else
                {
                    // Any other entry is an int[] from MergeOperands, and each position in it is
                    // marked the same way.
                    foreach (int position in (int[])operand)
                    {
                        buffer[position] = (byte)(buffer[position] | 96);
                    }
                }
            }
        }
        return false;
    }

    public bool OnExp()
    {
        // An expression token counts as one operand, so its position is pushed like a reference.
        if (!scanning)
        {
            operandStack.Push(reader.GetTokenPos());
        }
        reader.OnExp();
        return false;
    }

    public bool OnTbl()
    {
        if (!scanning)
        {
            operandStack.Push(reader.GetTokenPos());
        }
        reader.OnTbl();
        return false;
    }

    public bool OnAdd()
    {
        reader.OnAdd();
        // The reader consumes the operator first; outside the scan the two operands it joins
        // become one entry that keeps all their positions, so an argument such as A1+B1 can have
        // both references marked.
        if (!scanning)
        {
            MergeOperands();
        }
        return false;
    }

    public bool OnSub()
    {
        reader.OnSub();
        // Each binary operator below follows the same pattern, turning two stack entries into one.
        if (!scanning)
        {
            MergeOperands();
        }
        return false;
    }

    public bool OnMul()
    {
        reader.OnMul();
        if (!scanning)
        {
            MergeOperands();
        }
        return false;
    }

    public bool OnDiv()
    {
        reader.OnDiv();
        if (!scanning)
        {
            MergeOperands();
        }
        return false;
    }

    public bool OnPower()
    {
        reader.OnPower();
        if (!scanning)
        {
            MergeOperands();
        }
        return false;
    }

    public bool OnConcat()
    {
        reader.OnConcat();
        if (!scanning)
        {
            MergeOperands();
        }
        return false;
    }

    public bool OnLessThan()
    {
        reader.OnLessThan();
        if (!scanning)
        {
            MergeOperands();
        }
        return false;
    }

    public bool OnLessEqual()
    {
        reader.OnLessEqual();
        if (!scanning)
        {
            MergeOperands();
        }
        return false;
    }

    public bool OnEqual()
    {
        reader.OnEqual();
        if (!scanning)
        {
            MergeOperands();
        }
        return false;
    }

    public bool OnGreaterEqual()
    {
        reader.OnGreaterEqual();
        if (!scanning)
        {
            MergeOperands();
        }
        return false;
    }

    public bool OnGreaterThan()
    {
        reader.OnGreaterThan();
        if (!scanning)
        {
            MergeOperands();
        }
        return false;
    }

    public bool OnNotEqual()
    {
        reader.OnNotEqual();
        if (!scanning)
        {
            MergeOperands();
        }
        return false;
    }

    public bool OnIntersect()
    {
        reader.OnIntersect();
        if (!scanning)
        {
            MergeOperands();
        }
        return false;
    }

    public bool OnUnion()
    {
        reader.OnUnion();
        if (!scanning)
        {
            MergeOperands();
        }
        return false;
    }

    public bool OnRange()
    {
        reader.OnRange();
        if (!scanning)
        {
            MergeOperands();
        }
        return false;
    }

    public bool OnUnaryPlus()
    {
        // Unary, parenthesis and percent tokens leave operandStack as it is, since the operand
        // they wrap stays the single entry for that argument.
        reader.OnUnaryPlus();
        return false;
    }

    public bool OnUnaryMinus()
    {
        reader.OnUnaryMinus();
        return false;
    }

    public bool OnParen()
    {
        reader.OnParen();
        return false;
    }

    public bool OnPercent()
    {
        reader.OnPercent();
        return false;
    }

    public bool OnMissingArg()
    {
        // Missing arguments and literal tokens push EmptyVariant.Instance, so argument counts stay
        // aligned with parameter indexes while giving nothing to mark.
        if (!scanning)
        {
            operandStack.Push(EmptyVariant.Instance);
        }
        reader.OnMissingArg();
        return false;
    }

    public bool OnStr()
    {
        if (!scanning)
        {
            operandStack.Push(EmptyVariant.Instance);
        }
        reader.OnStr();
        return false;
    }

    public bool OnExtended()
    {
        if (!scanning)
        {
            operandStack.Push(EmptyVariant.Instance);
        }
        reader.OnExtended();
        return false;
    }

    public bool OnAttr()
    {
        // Attribute tokens are not operands, so only the reader advances.
        reader.OnAttr();
        return false;
    }

    public bool OnErr()
    {
        if (!scanning)
        {
            operandStack.Push(EmptyVariant.Instance);
        }
        reader.OnErr();
        return false;
    }

    public bool OnBool()
    {
        if (!scanning)
        {
            operandStack.Push(EmptyVariant.Instance);
        }
        reader.OnBool();
        return false;
    }

    public bool OnInt()
    {
        if (!scanning)
        {
            operandStack.Push(EmptyVariant.Instance);
        }
        reader.OnInt();
        return false;
    }

    public bool OnNum()
    {
        if (!scanning)
        {
            operandStack.Push(EmptyVariant.Instance);
        }
        reader.OnNum();
        return false;
    }

    public bool OnArray()
    {
        // Array constants and every reference or area token, including the error forms, push their
        // own position so they can be marked later.
        if (!scanning)
        {
            operandStack.Push(reader.GetTokenPos());
        }
        reader.OnArray();
        return false;
    }

    public bool OnRef()
    {
        if (!scanning)
        {
            operandStack.Push(reader.GetTokenPos());
        }
        reader.OnRef();
        return false;
    }

    public bool OnArea()
    {
        if (!scanning)
        {
            operandStack.Push(reader.GetTokenPos());
        }
        reader.OnArea();
        return false;
    }

    public bool OnRefN()
    {
        if (!scanning)
        {
            operandStack.Push(reader.GetTokenPos());
        }
        reader.OnRefN();
        return false;
    }

    public bool OnAreaN()
    {
        if (!scanning)
        {
            operandStack.Push(reader.GetTokenPos());
        }
        reader.OnAreaN();
        return false;
    }

    public bool On3dRef()
    {
        if (!scanning)
        {
            operandStack.Push(reader.GetTokenPos());
        }
        reader.On3dRef();
        return false;
    }

    public bool OnArea3d()
    {
        if (!scanning)
        {
            operandStack.Push(reader.GetTokenPos());
        }
        reader.OnArea3d();
        return false;
    }

    public bool OnRefErr()
    {
        if (!scanning)
        {
            operandStack.Push(reader.GetTokenPos());
        }
        reader.OnRefErr();
        return false;
    }

    public bool OnAreaErr()
    {
        if (!scanning)
        {
            operandStack.Push(reader.GetTokenPos());
        }
        reader.OnAreaErr();
        return false;
    }

    public bool OnRefErr3d()
    {
        if (!scanning)
        {
            operandStack.Push(reader.GetTokenPos());
        }
        reader.OnRefErr3d();
        return false;
    }

    public bool OnAreaErr3d()
    {
        if (!scanning)
        {
            operandStack.Push(reader.GetTokenPos());
        }
        reader.OnAreaErr3d();
        return false;
    }

    public bool OnMemArea()
    {
        // The OnMem visits only advance the reader and leave operandStack unchanged.
        reader.OnMemArea();
        return false;
    }

    public bool OnMemErr()
    {
        reader.OnMemErr();
        return false;
    }

    public bool OnMemNoMem()
    {
        reader.OnMemNoMem();
        return false;
    }

    public bool OnMemFunc()
    {
        reader.OnMemFunc();
        return false;
    }

    public bool OnMemAreaN()
    {
        reader.OnMemAreaN();
        return false;
    }

    public bool OnMemNoMemN()
    {
        reader.OnMemNoMemN();
        return false;
    }

    public bool ReportUnsupported()
    {
        // Returns true after logging a message, as the error paths in OnFunc and OnFuncVar do.
        ExceptionFormatter.LogMessage(StringTable.GetString(-301440633));
        return true;
    }

    /// <summary>
    /// Replaces the top two entries with one holding the positions of both. If the top entry is
    /// empty, the entry below stays in place as the result; if the lower one is empty, the top one
    /// takes its place. Two empty entries therefore leave one empty entry.
    /// </summary>
    private void MergeOperands()
    {
        object first;
        object second = operandStack.Pop();
        if (second == EmptyVariant.Instance)
        {
            return;
        }
        first = operandStack.Pop();
        if (first == EmptyVariant.Instance)
        {
            operandStack.Push(second);
            return;
        }
        int[] positions;
        int[] merged;
        int[] combined;
        int[] firstPositions;
        int[] result;
        if (second is int)
        {
            if (first is int)
            {
                // Two single positions pack into a long with the top entry in the high 32 bits:
                // pushing 10 then 13 gives (13L << 32) | 10.
                operandStack.Push((long)(int)second << 32 | (int)first);
                return;
            }
            if (first is long)
            {
                // An int and a long spread into a three-element array, with the int first.
                operandStack.Push(new int[] {
                    (int)second,
                    (int)((long)first >> 32),
                    (int)((long)first & 4294967295L)
                });
                return;
            }
            firstPositions = (int[])first;
            result = new int[firstPositions.Length + 1];
            System.Array.Copy(firstPositions, 0, result, 1, firstPositions.Length);
            result[0] = (int)second;
            operandStack.Push(result);
            return;
        }
        if (second is long)
        {
            if (first is int)
            {
                operandStack.Push(new int[] {
                    (int)first,
                    (int)((long)second >> 32),
                    (int)((long)second & 4294967295L)
                });
                return;
            }
            if (first is long)
            {
                // Two longs unpack into four positions, the lower entry's two first.
                operandStack.Push(new int[] {
                    (int)((long)first >> 32),
                    (int)((long)first & 4294967295L),
                    (int)((long)second >> 32),
                    (int)((long)second & 4294967295L)
                });
                return;
            }
            positions = (int[])first;
            merged = new int[positions.Length + 2];
            Array.Copy(positions, 0, merged, 2, positions.Length);
            merged[0] = (int)((long)second >> 32);
            merged[1] = (int)((long)second & 4294967295L);
            operandStack.Push(merged);
            return;
        }
        // From here the top entry is an int[], and the lower entry's positions are placed before
        // it.
        positions = (int[])second;
        if (first is int)
        {
            combined = new int[positions.Length + 1];
            System.Array.Copy(positions, 0, combined, 1, positions.Length);
            combined[0] = (int)first;
            operandStack.Push(combined);
            return;
        }
        if (first is long)
        {
            merged = new int[positions.Length + 2];
            Array.Copy(positions, 0, merged, 2, positions.Length);
            merged[0] = (int)((long)first >> 32);
            merged[1] = (int)((long)first & 4294967295L);
            operandStack.Push(merged);
            return;
        }
        firstPositions = (int[])first;
        // Two arrays are concatenated with the lower entry's positions before the top entry's.
        result = new int[firstPositions.Length + positions.Length];
        System.Array.Copy(firstPositions, 0, result, 0, firstPositions.Length);
        System.Array.Copy(positions, 0, result, firstPositions.Length, positions.Length);
        operandStack.Push(result);
    }

    private void PopOperands(int count)
    {
        // Discards count entries; a count of zero or less pops nothing, and the callers first
        // check that the stack holds at least count entries.
        if (count == 1)
        {
            operandStack.Pop();
            return;
        }
        System.Collections.Stack stack = operandStack;
        for (; count > 0; count--)
        {
            stack.Pop();
        }
    }
}
