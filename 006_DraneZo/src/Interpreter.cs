/*
 * Runs a stack-based bytecode program whose opcode names and byte values follow the TrueType
 * hinting instruction set, moving outline points and updating a ColorimetryState. Execute reads
 * one opcode byte at position and dispatches it to a handler. Each handler pops its operands from
 * State.Stack, pushes its results and moves position past any inline operand bytes. Stack values
 * are mostly fixed point with 64 units per whole, so handlers scale by 64 when moving between
 * stack values and coordinates or control values. Point moves go through State.curveA, which
 * projects an (x, y) pair to one distance, and State.MoveFunction, which shifts a point by a
 * distance; FDEF stores bodies in this instance's FunctionMap, while CALL finds bodies through
 * resources and runs them in a new Interpreter.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class Interpreter
{
    /// <summary>
    /// Byte values of the opcodes. Execute casts each raw program byte to this type, so a byte with
    /// no handler in the dispatch switch ends in NotSupportedException. IDEF is listed only so
    /// FunctionDefinition can recognise it while scanning; it has no handler. The PUSHB_k, PUSHW_k,
    /// MDRP_k and MIRP_k runs are contiguous, so the switch passes k straight to the handler.
    /// </summary>
    internal enum Opcode : byte
    {
        SVTCA0 = 0,
        SVTCA1 = 1,
        SPVTL_0 = 6,
        SPVTL_1 = 7,
        SPVFS = 10,
        GPV = 12,
        SFVTPV = 0xE,
        SRP0 = 16,
        SRP1 = 17,
        SRP2 = 18,
        RTG = 24,
        ELSE = 0x1B,
        SCVTCI = 29,
        IDEF = 0x89,
        DUP = 32,
        POP = 33,
        SWAP = 0x23,
        CINDEX = 37,
        CALL = 43,
        MDAP0 = 46,
        MDAP1 = 47,
        FDEF = 44,
        ENDF = 45,
        IUP_0 = 48,
        IUP_1 = 49,
        IP = 57,
        MSIRP_0 = 58,
        MSIRP_1 = 59,
        ALIGNRP = 60,
        MIAP0 = 62,
        MIAP1 = 63,
        NPUSHB = 64,
        NPUSHW = 65,
        WS = 66,
        RS = 67,
        WCVTP = 68,
        RCVT = 69,
        SCFS = 72,
        MD_0 = 73,
        MD_1 = 74,
        MPPEM = 75,
        LT = 80,
        LTEQ = 81,
        GT = 82,
        GTEQ = 83,
        EQ = 84,
        NEQ = 85,
        ODD = 86,
        EVEN = 87,
        IF = 88,
        EIF = 89,
        ADD = 96,
        SUB = 97,
        DIV = 98,
        MUL = 99,
        ABS = 100,
        NEG = 101,
        ROUND1 = 104,
        ROUND2 = 105,
        ROUND3 = 106,
        ROUND4 = 107,
        WCVTF = 112,
        SCANCTRL = 0x85,
        ROLL = 0x8A,
        SCANTYPE = 0x8D,
        PUSHB_0 = 0xB0,
        PUSHB_1 = 0xB1,
        PUSHB_2 = 0xB2,
        PUSHB_3 = 0xB3,
        PUSHB_4 = 0xB4,
        PUSHB_5 = 0xB5,
        PUSHB_6 = 0xB6,
        PUSHB_7 = 0xB7,
        PUSHW_0 = 0xB8,
        PUSHW_1 = 0xB9,
        PUSHW_2 = 0xBA,
        PUSHW_3 = 0xBB,
        PUSHW_4 = 0xBC,
        PUSHW_5 = 0xBD,
        PUSHW_6 = 0xBE,
        PUSHW_7 = 0xBF,
        MDRP_0 = 0xC0,
        MDRP_1 = 0xC1,
        MDRP_2 = 0xC2,
        MDRP_3 = 0xC3,
        MDRP_4 = 0xC4,
        MDRP_5 = 0xC5,
        MDRP_6 = 0xC6,
        MDRP_7 = 0xC7,
        MDRP_8 = 0xC8,
        MDRP_9 = 0xC9,
        MDRP_10 = 0xCA,
        MDRP_11 = 0xCB,
        MDRP_12 = 0xCC,
        MDRP_13 = 0xCD,
        MDRP_14 = 0xCE,
        MDRP_15 = 0xCF,
        MDRP_16 = 0xD0,
        MDRP_17 = 0xD1,
        MDRP_18 = 0xD2,
        MDRP_19 = 0xD3,
        MDRP_20 = 0xD4,
        MDRP_21 = 0xD5,
        MDRP_22 = 0xD6,
        MDRP_23 = 0xD7,
        MDRP_24 = 0xD8,
        MDRP_25 = 0xD9,
        MDRP_26 = 0xDA,
        MDRP_27 = 0xDB,
        MDRP_28 = 0xDC,
        MDRP_29 = 0xDD,
        MDRP_30 = 0xDE,
        MDRP_31 = 0xDF,
        MIRP_0 = 0xE0,
        MIRP_1 = 0xE1,
        MIRP_2 = 0xE2,
        MIRP_3 = 0xE3,
        MIRP_4 = 0xE4,
        MIRP_5 = 0xE5,
        MIRP_6 = 0xE6,
        MIRP_7 = 0xE7,
        MIRP_8 = 0xE8,
        MIRP_9 = 0xE9,
        MIRP_10 = 0xEA,
        MIRP_11 = 0xEB,
        MIRP_12 = 0xEC,
        MIRP_13 = 0xED,
        MIRP_14 = 0xEE,
        MIRP_15 = 0xEF,
        MIRP_16 = 0xF0,
        MIRP_17 = 0xF1,
        MIRP_18 = 0xF2,
        MIRP_19 = 0xF3,
        MIRP_20 = 0xF4,
        MIRP_21 = 0xF5,
        MIRP_22 = 0xF6,
        MIRP_23 = 0xF7,
        MIRP_24 = 0xF8,
        MIRP_25 = 0xF9,
        MIRP_26 = 0xFA,
        MIRP_27 = 0xFB,
        MIRP_28 = 0xFC,
        MIRP_29 = 0xFD,
        MIRP_30 = 0xFE,
        MIRP_31 = 0xFF
    }

    /// <summary>
    /// Interpreter state read and written by the handlers: operand stack, reference points,
    /// vectors, zones, loop count and rounding settings. It is handed to each interpreter created
    /// by CALL.
    /// </summary>
    internal ColorimetryState State;
    /// <summary>
    /// The bytes being executed; the loops treat GetStartIndex to GetEndIndex as an inclusive
    /// range.
    /// </summary>
    private ByteSlice program;
    /// <summary>
    /// Index of the next byte to read. Handlers with inline operands advance it past them, and IF,
    /// ELSE and FDEF move it forward while scanning.
    /// </summary>
    private int position;
    private ShapeContainer shape;
    /// <summary>
    /// Source of the control values, the pixel size and the function bodies that CALL runs.
    /// </summary>
    private FallbackChainNode resources;
    /// <summary>
    /// Function bodies defined by FDEF in this interpreter, keyed by the id popped before FDEF.
    /// </summary>
    private FunctionMap functions = new FunctionMap();

    /// <summary>
    /// Builds an interpreter over a ready byte slice, such as a function body found by
    /// CallFunction.
    /// </summary>
    public Interpreter(ByteSlice program, FallbackChainNode resources, ColorimetryState state)
    {
        this.program = program;
        this.resources = resources;
        State = state;
    }

    /// <summary>
    /// Takes the program from the ExtraData bytes of the shape's outline; the outline must be an
    /// OutlineData or the cast throws InvalidCastException.
    /// </summary>
    public Interpreter(ShapeContainer shape, FallbackChainNode resources, ColorimetryState state)
        : this(new ByteSlice(((OutlineData)shape.GetOutline()).ExtraData), resources, state)
    {
        this.shape = shape;
    }

    /// <summary>
    /// Returns the live map, so callers see every function FDEF has added so far.
    /// </summary>
    internal FunctionMap GetFunctions()
    {
        return functions;
    }

    /// <summary>
    /// Runs instructions until position passes the end index or an ENDF is executed. An
    /// InterpreterException, thrown for example by a nested FDEF, stops execution quietly and
    /// leaves every change made so far in State. NotSupportedException and any other exception
    /// reach the caller.
    /// </summary>
    public void Execute()
    {
        try
        {
            // The do-while reads a byte before testing the bound, so at least one byte is always
            // read, even when the start index is past the end index.
            position = program.GetStartIndex();
            do
            {
                // The post-increment leaves position on the first operand byte, which the push
                // handlers rely on.
                byte b = program[position++];
                Opcode opcode = (Opcode)b;
                switch (opcode)
                {
                    case Opcode.SVTCA0: SetVectorsToAxis(0); break;
                    case Opcode.SVTCA1: SetVectorsToAxis(1); break;
                    case Opcode.SPVTL_0: SetProjectionVectorToLine(0); break;
                    case Opcode.SPVTL_1: SetProjectionVectorToLine(1); break;
                    case Opcode.SWAP: Swap(); break;
                    case Opcode.WCVTP: WriteControlValuePixels(); break;
                    case Opcode.ROUND1: Round(1); break;
                    case Opcode.ROUND2: Round(2); break;
                    case Opcode.ROUND3: Round(3); break;
                    case Opcode.ROUND4: Round(4); break;
                    case Opcode.WCVTF: WriteControlValueFUnits(); break;
                    case Opcode.SPVFS: SetProjectionVectorFromStack(); break;
                    case Opcode.GPV: GetProjectionVector(); break;
                    case Opcode.MD_0: MeasureDistance(0); break;
                    case Opcode.MD_1: MeasureDistance(1); break;
                    case Opcode.SFVTPV: SetFreedomVectorToProjection(); break;
                    case Opcode.SRP0: SetReferencePoint0(); break;
                    case Opcode.SRP1: SetReferencePoint1(); break;
                    case Opcode.SRP2: SetReferencePoint2(); break;
                    case Opcode.ALIGNRP: AlignToReference(); break;
                    case Opcode.ROLL: Roll(); break;
                    case Opcode.NEG: Negate(); break;
                    case Opcode.IP: InterpolatePoint(); break;
                    case Opcode.IUP_0: InterpolateUntouched(0); break;
                    case Opcode.IUP_1: InterpolateUntouched(1); break;
                    case Opcode.RTG: RoundToGrid(); break;
                    case Opcode.MIAP0: MoveIndirectAbsolute(0); break;
                    case Opcode.MIAP1: MoveIndirectAbsolute(1); break;
                    case Opcode.CINDEX: CopyIndexed(); break;
                    case Opcode.FDEF: FunctionDefinition(); break;
                    // ENDF returns at once instead of breaking, which is how a called function
                    // body ends.
                    case Opcode.ENDF: EndFunction(); return;
                    case Opcode.NPUSHB: NPushBytes(); break;
                    case Opcode.NPUSHW: NPushWords(); break;
                    case Opcode.WS: WriteStore(); break;
                    case Opcode.RS: ReadStore(); break;
                    case Opcode.MPPEM: MeasurePixelsPerEm(); break;
                    case Opcode.LT: LessThan(); break;
                    case Opcode.LTEQ: LessThanOrEqual(); break;
                    case Opcode.GT: GreaterThan(); break;
                    case Opcode.GTEQ: GreaterThanOrEqual(); break;
                    case Opcode.EQ: Equal(); break;
                    case Opcode.NEQ: NotEqual(); break;
                    case Opcode.IF: If(); break;
                    case Opcode.ELSE: Else(); break;
                    case Opcode.EIF: EndIf(); break;
                    case Opcode.SCANTYPE: ScanType(); break;
                    case Opcode.SCANCTRL: ScanControl(); break;
                    case Opcode.DIV: Divide(); break;
                    case Opcode.MUL: Multiply(); break;
                    case Opcode.ADD: Add(); break;
                    case Opcode.SUB: Subtract(); break;
                    case Opcode.ABS: Absolute(); break;
                    case Opcode.SCVTCI: SetControlValueCutIn(); break;
                    case Opcode.RCVT: ReadControlValue(); break;
                    case Opcode.SCFS: SetCoordinateFromStack(); break;
                    case Opcode.DUP: Duplicate(); break;
                    case Opcode.ODD: Odd(); break;
                    case Opcode.EVEN: Even(); break;
                    case Opcode.POP: Pop(); break;
                    case Opcode.CALL: CallFunction(); break;
                    case Opcode.MDAP0: MoveDirectAbsolute(0); break;
                    case Opcode.MDAP1: MoveDirectAbsolute(1); break;
                    case Opcode.PUSHB_0: PushBytes(0); break;
                    case Opcode.PUSHB_1: PushBytes(1); break;
                    case Opcode.PUSHB_2: PushBytes(2); break;
                    case Opcode.PUSHB_3: PushBytes(3); break;
                    case Opcode.PUSHB_4: PushBytes(4); break;
                    case Opcode.PUSHB_5: PushBytes(5); break;
                    case Opcode.PUSHB_6: PushBytes(6); break;
                    case Opcode.PUSHB_7: PushBytes(7); break;
                    case Opcode.PUSHW_0: PushWords(0); break;
                    case Opcode.PUSHW_1: PushWords(1); break;
                    case Opcode.PUSHW_2: PushWords(2); break;
                    case Opcode.PUSHW_3: PushWords(3); break;
                    case Opcode.PUSHW_4: PushWords(4); break;
                    case Opcode.PUSHW_5: PushWords(5); break;
                    case Opcode.PUSHW_6: PushWords(6); break;
                    case Opcode.PUSHW_7: PushWords(7); break;
                    case Opcode.MSIRP_0: MoveStackIndirectRelative(0); break;
                    case Opcode.MSIRP_1: MoveStackIndirectRelative(1); break;
                    case Opcode.MDRP_0: MoveDirectRelative(0); break;
                    case Opcode.MDRP_1: MoveDirectRelative(1); break;
                    case Opcode.MDRP_2: MoveDirectRelative(2); break;
                    case Opcode.MDRP_3: MoveDirectRelative(3); break;
                    case Opcode.MDRP_4: MoveDirectRelative(4); break;
                    case Opcode.MDRP_5: MoveDirectRelative(5); break;
                    case Opcode.MDRP_6: MoveDirectRelative(6); break;
                    case Opcode.MDRP_7: MoveDirectRelative(7); break;
                    case Opcode.MDRP_8: MoveDirectRelative(8); break;
                    case Opcode.MDRP_9: MoveDirectRelative(9); break;
                    case Opcode.MDRP_10: MoveDirectRelative(10); break;
                    case Opcode.MDRP_11: MoveDirectRelative(11); break;
                    case Opcode.MDRP_12: MoveDirectRelative(12); break;
                    case Opcode.MDRP_13: MoveDirectRelative(13); break;
                    case Opcode.MDRP_14: MoveDirectRelative(14); break;
                    case Opcode.MDRP_15: MoveDirectRelative(15); break;
                    case Opcode.MDRP_16: MoveDirectRelative(16); break;
                    case Opcode.MDRP_17: MoveDirectRelative(17); break;
                    case Opcode.MDRP_18: MoveDirectRelative(18); break;
                    case Opcode.MDRP_19: MoveDirectRelative(19); break;
                    case Opcode.MDRP_20: MoveDirectRelative(20); break;
                    case Opcode.MDRP_21: MoveDirectRelative(21); break;
                    case Opcode.MDRP_22: MoveDirectRelative(22); break;
                    case Opcode.MDRP_23: MoveDirectRelative(23); break;
                    case Opcode.MDRP_24: MoveDirectRelative(24); break;
                    case Opcode.MDRP_25: MoveDirectRelative(25); break;
                    case Opcode.MDRP_26: MoveDirectRelative(26); break;
                    case Opcode.MDRP_27: MoveDirectRelative(27); break;
                    case Opcode.MDRP_28: MoveDirectRelative(28); break;
                    case Opcode.MDRP_29: MoveDirectRelative(29); break;
                    case Opcode.MDRP_30: MoveDirectRelative(30); break;
                    case Opcode.MDRP_31: MoveDirectRelative(31); break;
                    case Opcode.MIRP_0: MoveIndirectRelative(0); break;
                    case Opcode.MIRP_1: MoveIndirectRelative(1); break;
                    case Opcode.MIRP_2: MoveIndirectRelative(2); break;
                    case Opcode.MIRP_3: MoveIndirectRelative(3); break;
                    case Opcode.MIRP_4: MoveIndirectRelative(4); break;
                    case Opcode.MIRP_5: MoveIndirectRelative(5); break;
                    case Opcode.MIRP_6: MoveIndirectRelative(6); break;
                    case Opcode.MIRP_7: MoveIndirectRelative(7); break;
                    case Opcode.MIRP_8: MoveIndirectRelative(8); break;
                    case Opcode.MIRP_9: MoveIndirectRelative(9); break;
                    case Opcode.MIRP_10: MoveIndirectRelative(10); break;
                    case Opcode.MIRP_11: MoveIndirectRelative(11); break;
                    case Opcode.MIRP_12: MoveIndirectRelative(12); break;
                    case Opcode.MIRP_13: MoveIndirectRelative(13); break;
                    case Opcode.MIRP_14: MoveIndirectRelative(14); break;
                    case Opcode.MIRP_15: MoveIndirectRelative(15); break;
                    case Opcode.MIRP_16: MoveIndirectRelative(16); break;
                    case Opcode.MIRP_17: MoveIndirectRelative(17); break;
                    case Opcode.MIRP_18: MoveIndirectRelative(18); break;
                    case Opcode.MIRP_19: MoveIndirectRelative(19); break;
                    case Opcode.MIRP_20: MoveIndirectRelative(20); break;
                    case Opcode.MIRP_21: MoveIndirectRelative(21); break;
                    case Opcode.MIRP_22: MoveIndirectRelative(22); break;
                    case Opcode.MIRP_23: MoveIndirectRelative(23); break;
                    case Opcode.MIRP_24: MoveIndirectRelative(24); break;
                    case Opcode.MIRP_25: MoveIndirectRelative(25); break;
                    case Opcode.MIRP_26: MoveIndirectRelative(26); break;
                    case Opcode.MIRP_27: MoveIndirectRelative(27); break;
                    case Opcode.MIRP_28: MoveIndirectRelative(28); break;
                    case Opcode.MIRP_29: MoveIndirectRelative(29); break;
                    case Opcode.MIRP_30: MoveIndirectRelative(30); break;
                    case Opcode.MIRP_31: MoveIndirectRelative(31); break;
                    // Any byte without a handler, IDEF and gaps in the enum included, throws
                    // NotSupportedException, which the catch does not intercept.
                    default:
                        throw new NotSupportedException(
                            string.Format("Opcode {0} is not supported.", opcode));
                }
            }
            while (position <= program.GetEndIndex());
        }
        catch (InterpreterException)
        {
        }
    }

    public void NoOperation()
    {
    }

    /// <summary>
    /// Pops the function number, truncates it to int and looks the body up in the font program's
    /// function table through resources, not in this instance's functions map. A null entry is
    /// skipped without error. EnsureSufficientExecutionStack throws
    /// InsufficientExecutionStackException before nested calls use up the thread's stack; that
    /// exception is not an InterpreterException, so it passes out of Execute.
    /// </summary>
    private void CallFunction()
    {
        int index = (int)State.Stack.PopAsDouble();
        ByteSlice function = resources.GetResources().GetFontProgram().GetFunctions()[index];
        if (function != null)
        {
            RuntimeHelpers.EnsureSufficientExecutionStack();
            // The callee gets its own position but this interpreter's resources and State.
            Interpreter interpreter = new Interpreter(function, resources, State);
            interpreter.Execute();
        }
    }

    /// <summary>
    /// Pops the value first and the index second, so a program pushes the index, then the value.
    /// Both are truncated to int before the store.
    /// </summary>
    private void WriteStore()
    {
        int value = (int)State.Stack.PopAsDouble();
        int index = (int)State.Stack.PopAsDouble();
        State.indexMap[index] = value;
    }

    /// <summary>
    /// Pops an index and pushes the int that an earlier WS stored there.
    /// </summary>
    private void ReadStore()
    {
        int index = (int)State.Stack.PopAsDouble();
        State.Stack.Push(State.indexMap[index]);
    }

    /// <summary>
    /// The cast binds before the multiplication, so pixels-per-em is truncated first and then
    /// scaled: 12.5 gives 12 * 64 = 768.
    /// </summary>
    private void MeasurePixelsPerEm()
    {
        State.Stack.Push((int)resources.GetResources().GetSize().GetPixelsPerEm() * 64);
    }

    /// <summary>
    /// The top of the stack is the right operand: pushing 3 and then 5 gives left 3 and right 5, so
    /// 1 is pushed. Both operands are truncated to int first, so 2.9 and 2.1 compare equal. The
    /// other comparisons use the same order and push 1 or 0.
    /// </summary>
    private void LessThan()
    {
        int right = (int)State.Stack.PopAsDouble();
        int left = (int)State.Stack.PopAsDouble();
        if (left < right)
        {
            State.Stack.Push(1);
            return;
        }
        State.Stack.Push(0);
    }

    private void LessThanOrEqual()
    {
        int right = (int)State.Stack.PopAsDouble();
        int left = (int)State.Stack.PopAsDouble();
        if (left <= right)
        {
            State.Stack.Push(1);
            return;
        }
        State.Stack.Push(0);
    }

    private void GreaterThan()
    {
        int right = (int)State.Stack.PopAsDouble();
        int left = (int)State.Stack.PopAsDouble();
        if (left > right)
        {
            State.Stack.Push(1);
            return;
        }
        State.Stack.Push(0);
    }

    private void GreaterThanOrEqual()
    {
        int right = (int)State.Stack.PopAsDouble();
        int left = (int)State.Stack.PopAsDouble();
        if (left >= right)
        {
            State.Stack.Push(1);
            return;
        }
        State.Stack.Push(0);
    }

    private void Equal()
    {
        int right = (int)State.Stack.PopAsDouble();
        int left = (int)State.Stack.PopAsDouble();
        if (left == right)
        {
            State.Stack.Push(1);
            return;
        }
        State.Stack.Push(0);
    }

    private void NotEqual()
    {
        int right = (int)State.Stack.PopAsDouble();
        int left = (int)State.Stack.PopAsDouble();
        if (left != right)
        {
            State.Stack.Push(1);
            return;
        }
        State.Stack.Push(0);
    }

    /// <summary>
    /// Pops the condition and truncates it to int, so any value between -1 and 1 counts as false. A
    /// true condition falls through, so the instructions after IF run as the true branch. A false
    /// one skips forward and counts nesting in depth: the IF itself counts as 1, each inner IF adds
    /// 1 and each EIF takes 1 away. An ELSE at depth 1 stops the skip just after the ELSE, so its
    /// branch runs. Reaching depth 0 stops after the EIF, and the end of the program stops the skip
    /// if there is no match.
    /// </summary>
    private void If()
    {
        int depth = 0;
        int condition = (int)State.Stack.PopAsDouble();
        if (condition == 0)
        {
            depth++;
            bool done = false;
            while (position <= program.GetEndIndex() && !done)
            {
                // SkipInstruction steps over inline push data, so operand bytes equal to the IF,
                // ELSE or EIF codes are not taken for instructions.
                SkipInstruction(program, out Opcode opcode);
                switch (opcode)
                {
                    case Opcode.IF:
                        depth++;
                        continue;
                    case Opcode.ELSE:
                        if (depth == 1)
                            done = true;
                        continue;
                    case Opcode.EIF:
                        depth--;
                        if (depth == 0)
                            done = true;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Reached only when a true branch runs into its ELSE, so everything up to the matching EIF is
    /// skipped. Inner IFs raise depth and inner EIFs lower it. ELSE bytes met on the way are
    /// ignored at any depth. The scan ends after the EIF that brings depth to 0, or at the end of
    /// the program.
    /// </summary>
    private void Else()
    {
        int depth = 0;
        depth++;
        bool done = false;
        while (position <= program.GetEndIndex() && !done)
        {
            SkipInstruction(program, out Opcode opcode);
            switch (opcode)
            {
                case Opcode.IF:
                    depth++;
                    break;
                case Opcode.EIF:
                    depth--;
                    if (depth == 0)
                        done = true;
                    break;
            }
        }
    }

    /// <summary>
    /// Nothing to do: IF and ELSE have already set position, so an EIF reached in normal flow only
    /// marks the end of a branch.
    /// </summary>
    private void EndIf()
    {
    }

    /// <summary>
    /// Pops the function id, then scans forward to the matching ENDF without running anything, so
    /// the body is defined, not executed. start is the offset just after the FDEF byte, and end
    /// trails one instruction behind position, so when ENDF is seen end holds the offset of the
    /// ENDF byte. Example: FDEF at 10, body at 11 to 14 and ENDF at 15 give ByteSlice(bytes, 11,
    /// 15). An FDEF or IDEF inside the body throws InterpreterException, which Execute catches as
    /// the end of the program.
    /// </summary>
    private void FunctionDefinition()
    {
        int id = (int)State.Stack.PopAsDouble();
        int start = position;
        int end = start;
        bool done = false;
        while (position <= program.GetEndIndex() && !done)
        {
            SkipInstruction(program, out Opcode opcode);
            switch (opcode)
            {
                case Opcode.FDEF:
                case Opcode.IDEF:
                    throw new InterpreterException();
                case Opcode.ENDF:
                    GetFunctions().Add(id, new ByteSlice(program.GetBytes(), start, end));
                    done = true;
                    break;
            }
            // Set after the switch, so on the ENDF pass the slice is added with the value from the
            // pass before.
            end = position;
        }
    }

    /// <summary>
    /// Reads the opcode at position and moves position past it and its inline operands without
    /// running anything. NPUSHB and NPUSHW read a count byte and skip that many bytes or words.
    /// PUSHB_k skips k + 1 bytes and PUSHW_k skips 2(k + 1) bytes. Every other opcode is taken as a
    /// single byte.
    /// </summary>
    private void SkipInstruction(ByteSlice code, out Opcode opcode)
    {
        opcode = (Opcode)code[position++];
        switch (opcode)
        {
            case Opcode.NPUSHB:
                // The count is an unsigned byte, so at most 255 operand bytes, or 255 words below,
                // are skipped.
                byte byteCount = program[position++];
                position += byteCount;
                break;
            case Opcode.NPUSHW:
                byte wordCount = program[position++];
                position += wordCount * 2;
                break;
            case Opcode.PUSHB_0:
                position++;
                break;
            case Opcode.PUSHB_1:
                position += 2;
                break;
            case Opcode.PUSHB_2:
                position += 3;
                break;
            case Opcode.PUSHB_3:
                position += 4;
                break;
            case Opcode.PUSHB_4:
                position += 5;
                break;
            case Opcode.PUSHB_5:
                position += 6;
                break;
            case Opcode.PUSHB_6:
                position += 7;
                break;
            case Opcode.PUSHB_7:
                position += 8;
                break;
            case Opcode.PUSHW_0:
                position += 2;
                break;
            case Opcode.PUSHW_1:
                position += 4;
                break;
            case Opcode.PUSHW_2:
                position += 6;
                break;
            case Opcode.PUSHW_3:
                position += 8;
                break;
            case Opcode.PUSHW_4:
                position += 10;
                break;
            case Opcode.PUSHW_5:
                position += 12;
                break;
            case Opcode.PUSHW_6:
                position += 14;
                break;
            case Opcode.PUSHW_7:
                position += 16;
                break;
        }
    }

    /// <summary>
    /// Empty because Execute returns right after calling it, which ends the current run.
    /// </summary>
    private void EndFunction()
    {
    }

    /// <summary>
    /// Reads a count byte, then pushes that many following bytes as unsigned values from 0 to 255.
    /// The loop also stops at the end of the program, so a count larger than the bytes left pushes
    /// only what remains. A count of 0 pushes nothing.
    /// </summary>
    private void NPushBytes()
    {
        byte count = program[position++];
        for (byte remaining = count; remaining > 0 && position <= program.GetEndIndex(); remaining--)
        {
            State.Stack.Push((int)program[position++]);
        }
    }

    /// <summary>
    /// Reads a count byte, then pushes that many big-endian words built as the high byte shifted
    /// left 8 plus the low byte, so values are unsigned from 0 to 65535; bytes 0x01 0x2C give 300.
    /// The bound end - 1 keeps both bytes of a word inside the program.
    /// </summary>
    private void NPushWords()
    {
        byte count = program[position++];
        for (byte remaining = count; remaining > 0 && position <= program.GetEndIndex() - 1; remaining--)
        {
            int word = program[position++] << 8;
            word += program[position++];
            State.Stack.Push(word);
        }
    }

    /// <summary>
    /// count is the k of PUSHB_k, so k + 1 bytes are pushed: PUSHB_0 pushes one and PUSHB_7 pushes
    /// eight.
    /// </summary>
    private void PushBytes(int count)
    {
        for (int remaining = count + 1; remaining > 0 && position <= program.GetEndIndex(); remaining--)
        {
            State.Stack.Push((int)program[position++]);
        }
    }

    /// <summary>
    /// remaining counts bytes, starting at 2(k + 1) and dropping by 2 per word, so PUSHW_1 reads
    /// four bytes and pushes two words. Words are built big-endian and unsigned, as in NPushWords,
    /// and only the first byte of each word is checked against the end.
    /// </summary>
    private void PushWords(int count)
    {
        for (int remaining = (count + 1) * 2; remaining > 0 && position <= program.GetEndIndex(); remaining -= 2)
        {
            int word = program[position++] << 8;
            word += program[position++];
            State.Stack.Push(word);
        }
    }

    /// <summary>
    /// Stores the popped value, truncated to int, in State.inputCount.
    /// </summary>
    private void ScanType()
    {
        State.inputCount = (int)State.Stack.PopAsDouble();
    }

    /// <summary>
    /// Only the low 8 bits count: 255 turns DropoutControl on, 0 turns it off and any other value
    /// leaves it as it was. For example 0x1FF masks to 255 and turns it on.
    /// </summary>
    private void ScanControl()
    {
        int flags = (int)State.Stack.PopAsDouble() & 0xFF;
        if (flags == 255)
        {
            State.DropoutControl = true;
            return;
        }
        if (flags == 0)
        {
            State.DropoutControl = false;
        }
    }

    /// <summary>
    /// The top value x is the divisor and the value below it, y, the dividend. The quotient is
    /// multiplied by 64 to keep the fixed-point form: y = 384 and x = 128 give 384 / 128 * 64 =
    /// 192. The division is done in double, so x = 0 gives an infinity or NaN, not an exception.
    /// </summary>
    private void Divide()
    {
        double x = State.Stack.PopAsDouble();
        double y = State.Stack.PopAsDouble();
        State.Stack.Push(y / x * 64.0);
    }

    /// <summary>
    /// Both operands carry the factor 64, so the product is divided by 64 once: 128 * 192 / 64 =
    /// 384, that is 2.0 times 3.0 giving 6.0.
    /// </summary>
    private void Multiply()
    {
        double x = State.Stack.PopAsDouble();
        double y = State.Stack.PopAsDouble();
        State.Stack.Push(y * x / 64.0);
    }

    private void Negate()
    {
        double x = State.Stack.PopAsDouble();
        State.Stack.Push(-x);
    }

    /// <summary>
    /// The value is stored as popped, without scaling.
    /// </summary>
    private void SetControlValueCutIn()
    {
        State.ControlValueCutIn = State.Stack.PopAsDouble();
    }

    /// <summary>
    /// Control values are scaled by 64 on their way onto the stack, so an entry of 5 is pushed as
    /// 320.
    /// </summary>
    private void ReadControlValue()
    {
        int index = (int)State.Stack.PopAsDouble();
        State.Stack.Push(resources.GetResources().GetControlValues().GetValue(index) * 64.0);
    }

    private void Duplicate()
    {
        double x = State.Stack.PopAsDouble();
        State.Stack.Push(x);
        State.Stack.Push(x);
    }

    /// <summary>
    /// Divides by 64 and rounds with phase 0, so both rounding modes act the same here. Math.Round
    /// sends halves to the even neighbour by default, so 160 (2.5) rounds to 2 and counts as even,
    /// pushing 0, while 224 (3.5) rounds to 4. C# % keeps the dividend's sign, so an odd negative
    /// gives -1, which is still not 0 and counts as odd.
    /// </summary>
    private void Odd()
    {
        double value = State.Stack.PopAsDouble();
        int rounded = RoundValue(value / 64.0, 0.0);
        if (rounded % 2 == 0)
        {
            State.Stack.Push(0);
            return;
        }
        State.Stack.Push(1);
    }

    /// <summary>
    /// Same conversion as Odd with the results swapped: 128 becomes 2 and pushes 1.
    /// </summary>
    private void Even()
    {
        double value = State.Stack.PopAsDouble();
        int rounded = RoundValue(value / 64.0, 0.0);
        if (rounded % 2 == 0)
        {
            State.Stack.Push(1);
            return;
        }
        State.Stack.Push(0);
    }

    private void Pop()
    {
        State.Stack.PopAsDouble();
    }

    /// <summary>
    /// Pops the value and then the index, so the index is pushed first. The value is stored
    /// unscaled and cast to short, which drops the fraction toward zero: 7.9 is stored as 7.
    /// </summary>
    private void WriteControlValueFUnits()
    {
        double x = State.Stack.PopAsDouble();
        int index = (int)State.Stack.PopAsDouble();
        resources.GetResources().GetControlValues().SetValue(index, (short)x);
    }

    /// <summary>
    /// ROUND1 to ROUND4 pass 1 to 4, which pick RoundPhases[0] to [3]. The raw stack value is
    /// rounded without scaling by 64. In ToGrid mode the phase is added first, so 100.4 with phase
    /// 0.5 becomes Math.Round(100.9) = 101; other modes give 100.
    /// </summary>
    private void Round(int phase)
    {
        double value = State.Stack.PopAsDouble();
        int x = RoundValue(value, State.RoundPhases[phase - 1]);
        State.Stack.Push(x);
    }

    /// <summary>
    /// Divides by 64 before the short cast, so 200 becomes 3.125 and is stored as 3.
    /// </summary>
    private void WriteControlValuePixels()
    {
        double x = State.Stack.PopAsDouble();
        int index = (int)State.Stack.PopAsDouble();
        resources.GetResources().GetControlValues().SetValue(index, (short)(x / 64.0));
    }

    /// <summary>
    /// x was on top and is pushed first, so the value that was second ends on top.
    /// </summary>
    private void Swap()
    {
        double x = State.Stack.PopAsDouble();
        double y = State.Stack.PopAsDouble();
        State.Stack.Push(x);
        State.Stack.Push(y);
    }

    /// <summary>
    /// Axis 0 sets all three vectors to (0, 1) and axis 1 sets them to (1, 0). Each puts a new
    /// object of its own type in curveA and MoveFunction. Any other axis value changes nothing.
    /// </summary>
    private void SetVectorsToAxis(int axis)
    {
        switch (axis)
        {
            case 0:
                State.matrixA.Set(0.0, 1.0);
                State.matrixB.Set(0.0, 1.0);
                State.DualVector.Set(0.0, 1.0);
                State.curveA = new SampleAdder();
                State.MoveFunction = new SampleAdder();
                break;
            case 1:
                State.matrixA.Set(1.0, 0.0);
                State.matrixB.Set(1.0, 0.0);
                State.DualVector.Set(1.0, 0.0);
                State.curveA = new AccumulatingTransform();
                State.MoveFunction = new AccumulatingTransform();
                break;
        }
    }

    /// <summary>
    /// Pops first and then second, and takes the vector from point first in Zone1 to point second
    /// in Zone2, using current coordinates. Mode 1 turns it a quarter turn, (dx, dy) becoming (-dy,
    /// dx), so (3, 4) becomes (-4, 3). Any mode other than 0 or 1 returns without changing state.
    /// curveA is rebuilt from matrixB so later Compute calls use the new vector.
    /// </summary>
    private void SetProjectionVectorToLine(int mode)
    {
        int first = (int)State.Stack.PopAsDouble();
        int second = (int)State.Stack.PopAsDouble();
        double dx = State.Zone2.GetCurrent().X[second] - State.Zone1.GetCurrent().X[first];
        double dy = State.Zone2.GetCurrent().Y[second] - State.Zone1.GetCurrent().Y[first];
        if (mode != 0)
        {
            if (mode != 1)
                return;
            double previousDx = dx;
            dx = -dy;
            dy = previousDx;
        }
        State.matrixB.Set(dx, dy);
        State.DualVector.Set(dx, dy);
        State.curveA = new VectorForceModel(State.matrixB);
    }

    /// <summary>
    /// Copies matrixB into matrixA, then picks MoveFunction by which parts are zero. Both nonzero
    /// gives a VectorForceModel over matrixA, and only Y nonzero gives the axis 0 type of
    /// SetVectorsToAxis. Only X nonzero, or both zero, gives the axis 1 type.
    /// </summary>
    private void SetFreedomVectorToProjection()
    {
        State.matrixA.Set(State.matrixB.GetX(), State.matrixB.GetY());
        if (State.matrixA.GetX() != 0.0 && State.matrixA.GetY() != 0.0)
            State.MoveFunction = new VectorForceModel(State.matrixA);
        else if (State.matrixA.GetY() != 0.0)
            State.MoveFunction = new SampleAdder();
        else
            State.MoveFunction = new AccumulatingTransform();
    }

    /// <summary>
    /// Brings the third value from the top to the top. With [1, 2, 3] from bottom to top, first =
    /// 3, second = 2 and third = 1, and pushing 2, 3, 1 leaves [2, 3, 1].
    /// </summary>
    private void Roll()
    {
        double first = State.Stack.PopAsDouble();
        double second = State.Stack.PopAsDouble();
        double third = State.Stack.PopAsDouble();
        State.Stack.Push(second);
        State.Stack.Push(first);
        State.Stack.Push(third);
    }

    /// <summary>
    /// Runs LoopCount times, popping one point each time. It moves that point in Zone1 by minus its
    /// projected distance from ReferencePoint0 in Zone0, so that distance becomes zero. LoopCount
    /// is then set back to 1, even when it started at 0 or below and nothing was popped.
    /// </summary>
    private void AlignToReference()
    {
        while (State.LoopCount > 0)
        {
            int point = (int)State.Stack.PopAsDouble();
            double x = State.curveA.Compute(State.Zone1.GetCurrent().X[point] - State.Zone0.GetCurrent().X[State.ReferencePoint0], State.Zone1.GetCurrent().Y[point] - State.Zone0.GetCurrent().Y[State.ReferencePoint0]);
            State.MoveFunction.Apply(State.Zone1.GetCurrent(), point, -x);
            State.LoopCount--;
        }
        State.LoopCount = 1;
    }

    /// <summary>
    /// The reference point setters truncate the popped index to int; the move and measure handlers
    /// later read it against the zone coordinates.
    /// </summary>
    private void SetReferencePoint0()
    {
        State.ReferencePoint0 = (int)State.Stack.PopAsDouble();
    }

    private void SetReferencePoint1()
    {
        State.ReferencePoint1 = (int)State.Stack.PopAsDouble();
    }

    private void SetReferencePoint2()
    {
        State.ReferencePoint2 = (int)State.Stack.PopAsDouble();
    }

    /// <summary>
    /// Pops the target first and then the point, so the point is pushed first. The shift passed to
    /// Apply is the target, converted from 64ths, minus the projection of the point's original
    /// coordinates, and it is applied to the current outline.
    /// </summary>
    private void SetCoordinateFromStack()
    {
        double value = State.Stack.PopAsDouble();
        int point = (int)State.Stack.PopAsDouble();
        double x = State.curveA.Compute(State.Zone2.GetOriginal().X[point], State.Zone2.GetOriginal().Y[point]);
        State.MoveFunction.Apply(State.Zone2.GetCurrent(), point, value / 64.0 - x);
    }

    /// <summary>
    /// For each of LoopCount popped points, finds where the point's original projection lay between
    /// ReferencePoint1 (Zone0) and ReferencePoint2 (Zone1), as a ratio. It then places the point at
    /// the same ratio between their current projections. Example: originals 0 and 100 with the
    /// point at 25 give 0.25; currents 0 and 200 give 50, so the point moves by 50 minus its
    /// current projection. When the two originals are equal the point is not moved, which avoids
    /// dividing by zero. LoopCount ends at 1.
    /// </summary>
    private void InterpolatePoint()
    {
        while (State.LoopCount > 0)
        {
            int point = (int)State.Stack.PopAsDouble();
            double originalPoint = State.curveA.Compute(State.Zone2.GetOriginal().X[point], State.Zone2.GetOriginal().Y[point]);
            double originalFirst = State.curveA.Compute(State.Zone0.GetOriginal().X[State.ReferencePoint1], State.Zone0.GetOriginal().Y[State.ReferencePoint1]);
            double originalSecond = State.curveA.Compute(State.Zone1.GetOriginal().X[State.ReferencePoint2], State.Zone1.GetOriginal().Y[State.ReferencePoint2]);
            double currentPoint = State.curveA.Compute(State.Zone2.GetCurrent().X[point], State.Zone2.GetCurrent().Y[point]);
            double currentFirst = State.curveA.Compute(State.Zone0.GetCurrent().X[State.ReferencePoint1], State.Zone0.GetCurrent().Y[State.ReferencePoint1]);
            double currentSecond = State.curveA.Compute(State.Zone1.GetCurrent().X[State.ReferencePoint2], State.Zone1.GetCurrent().Y[State.ReferencePoint2]);
            if (originalFirst != originalSecond)
            {
                double ratio = (originalPoint - originalFirst) / (originalSecond - originalFirst);
                double x = currentFirst + (currentSecond - currentFirst) * ratio;
                State.MoveFunction.Apply(State.Zone2.GetCurrent(), point, x - currentPoint);
            }
            State.LoopCount--;
        }
        State.LoopCount = 1;
    }

    /// <summary>
    /// Works on Zone2 along one axis: 1 uses X and TouchedX, 0 uses Y and TouchedY. For each
    /// contour, whose last point is the inclusive index in ContourEnds, it walks the touched points
    /// in order. The untouched run between each pair of consecutive touched points is interpolated.
    /// The runs before the first and after the last touched point use the pair (first, last), which
    /// treats the contour as closed. With one touched point, every other point gets that point's
    /// shift; with none, the contour is left alone.
    /// </summary>
    private void InterpolateUntouched(int axis)
    {
        OutlineData current = State.Zone2.GetCurrent();
        OutlineData original = State.Zone2.GetOriginal();
        bool[] touched = ((axis == 1) ? current.TouchedX : current.TouchedY);
        int contourStart = 0;
        for (int contour = 0; contour < State.Zone2.GetCurrent().ContourCount; contour++)
        {
            int contourEnd = current.ContourEnds[contour];
            int previous = -1;
            int searchFrom = contourStart;
            int first = -1;
            int last = -1;
            bool found;
            do
            {
                found = FindTouched(searchFrom, contourEnd, touched, out int index);
                if (found)
                {
                    if (first == -1)
                        first = index;
                    last = index;
                    // index - previous - 1 counts the points strictly between; touched points 2
                    // and 6 give 3, so points 3 to 5 are interpolated between 2 and 6.
                    if (previous != -1 && index - previous - 1 > 0)
                        InterpolateRange(axis, original, current, previous, index, previous + 1, index - 1);
                    previous = index;
                    searchFrom = previous + 1;
                }
            }
            while (found);
            if (first != -1 && last != -1)
            {
                if (first != last)
                {
                    // With contour 0 to 9 touched at 2 and 6, this covers points 0 and 1 and the
                    // next call covers 7 to 9, both against references 2 and 6.
                    if (contourStart != first)
                        InterpolateRange(axis, original, current, first, last, contourStart, first - 1);
                    if (contourEnd != last)
                        InterpolateRange(axis, original, current, first, last, last + 1, contourEnd);
                }
                else
                {
                    // previous holds the single touched index here, since the search loop set it
                    // to the only match.
                    double originalValue = ((axis == 1) ? original.X[previous] : original.Y[previous]);
                    double currentValue = ((axis == 1) ? current.X[previous] : current.Y[previous]);
                    double shift = currentValue - originalValue;
                    for (int point = contourStart; point <= contourEnd; point++)
                    {
                        if (point == previous)
                            continue;
                        switch (axis)
                        {
                            case 0:
                                current.Y[point] += shift;
                                break;
                            case 1:
                                current.X[point] += shift;
                                break;
                        }
                    }
                }
            }
            // Contours are stored back to back, so the next one starts right after this one's last
            // point.
            contourStart = contourEnd + 1;
        }
    }

    /// <summary>
    /// Mode 0 moves the point by 0. Mode 1 rounds its current projection with RoundPhases[0] and
    /// moves it by the difference: 10.3 rounded to 10 gives a move of -0.3 in ToGrid mode with
    /// phase 0. In both modes Apply is called and the point becomes ReferencePoint0 and
    /// ReferencePoint1.
    /// </summary>
    private void MoveDirectAbsolute(int mode)
    {
        int point = (int)State.Stack.PopAsDouble();
        double distance = 0.0;
        if (mode != 0)
        {
            if (mode == 1)
            {
                distance = State.curveA.Compute(State.Zone0.GetCurrent().X[point], State.Zone0.GetCurrent().Y[point]);
                distance = RoundValue(distance, State.RoundPhases[0]) - distance;
            }
        }
        State.MoveFunction.Apply(State.Zone0.GetCurrent(), point, distance);
        State.ReferencePoint0 = point;
        State.ReferencePoint1 = point;
    }

    /// <summary>
    /// Pops the control value index, then the point, and uses the control value as the wanted
    /// distance from ReferencePoint0. A value near the single width is replaced by it. With
    /// AutoFlip the sign is made to match a nonzero original distance, so 2 with an original of -3
    /// becomes -2. Bits 0 and 1 of mode pick a RoundPhases entry, bit 2 (4) rounds instead of
    /// truncating, bit 3 (8) applies State.rank as a minimum and bit 4 (16) makes the point
    /// ReferencePoint0.
    /// </summary>
    private void MoveIndirectRelative(int mode)
    {
        int index = (int)State.Stack.PopAsDouble();
        int point = (int)State.Stack.PopAsDouble();
        double pixelsize = resources.GetResources().GetControlValues().GetValue(index);
        if (IsNearSingleWidth(pixelsize))
        {
            if (pixelsize >= 0.0)
                pixelsize = State.SingleWidthValue;
            else
                pixelsize = -State.SingleWidthValue;
        }
        double currentDistance = State.curveA.Compute(State.Zone1.GetCurrent().X[point] - State.Zone0.GetCurrent().X[State.ReferencePoint0], State.Zone1.GetCurrent().Y[point] - State.Zone0.GetCurrent().Y[State.ReferencePoint0]);
        double originalDistance = State.curveA.Compute(State.Zone1.GetOriginal().X[point] - State.Zone0.GetOriginal().X[State.ReferencePoint0], State.Zone1.GetOriginal().Y[point] - State.Zone0.GetOriginal().Y[State.ReferencePoint0]);
        if (State.AutoFlip)
        {
            if (originalDistance != 0.0)
            {
                if ((originalDistance < 0.0 && pixelsize > 0.0) || (originalDistance > 0.0 && pixelsize < 0.0))
                    pixelsize = -pixelsize;
            }
        }
        double distance;
        if ((mode & 4) != 0)
            distance = RoundValue(pixelsize, State.RoundPhases[mode & 3]);
        else
            distance = Truncate(pixelsize, State.RoundPhases[mode & 3]);
        // With rank 1.0, a distance of 0.4 and a non-negative original becomes 1.0, and -0.2 with
        // a negative original becomes -1.0; distances already larger in size are kept.
        if ((mode & 8) != 0)
        {
            if (originalDistance >= 0.0)
            {
                if (distance < State.rank)
                    distance = State.rank;
            }
            else if (distance > -State.rank)
                distance = -State.rank;
        }
        // Moving by the difference brings the point's current projected distance from
        // ReferencePoint0 to the chosen distance.
        State.MoveFunction.Apply(State.Zone1.GetCurrent(), point, distance - currentDistance);
        // ReferencePoint1 takes the old ReferencePoint0 before bit 4 can replace it, so these
        // assignments must stay in this order.
        State.ReferencePoint1 = State.ReferencePoint0;
        if ((mode & 16) != 0)
            State.ReferencePoint0 = point;
        State.ReferencePoint2 = point;
    }

    /// <summary>
    /// Works like MoveIndirectRelative, except that the wanted distance is the point's original
    /// projected distance from ReferencePoint0 and there is no sign flip. The bit 3 minimum uses
    /// the sign of that distance after single-width snapping. Example: an original distance of 2.6
    /// with mode 4, ToGrid and RoundPhases[0] = 0 gives 3, and the point moves by 3 minus its
    /// current distance.
    /// </summary>
    private void MoveDirectRelative(int mode)
    {
        int point = (int)State.Stack.PopAsDouble();
        double pixelsize = State.curveA.Compute(State.Zone1.GetOriginal().X[point] - State.Zone0.GetOriginal().X[State.ReferencePoint0], State.Zone1.GetOriginal().Y[point] - State.Zone0.GetOriginal().Y[State.ReferencePoint0]);
        ApplySingleWidth(ref pixelsize);
        double distance;
        if ((mode & 4) != 0)
            distance = RoundValue(pixelsize, State.RoundPhases[mode & 3]);
        else
            distance = Truncate(pixelsize, State.RoundPhases[mode & 3]);
        if ((mode & 8) != 0)
        {
            if (pixelsize >= 0.0)
            {
                if (distance < State.rank)
                    distance = State.rank;
            }
            else if (distance > -State.rank)
                distance = -State.rank;
        }
        double currentDistance = State.curveA.Compute(State.Zone1.GetCurrent().X[point] - State.Zone0.GetCurrent().X[State.ReferencePoint0], State.Zone1.GetCurrent().Y[point] - State.Zone0.GetCurrent().Y[State.ReferencePoint0]);
        State.MoveFunction.Apply(State.Zone1.GetCurrent(), point, distance - currentDistance);
        // ReferencePoint1 is taken from ReferencePoint0 before bit 4 (0x10) can replace it.
        State.ReferencePoint1 = State.ReferencePoint0;
        State.ReferencePoint2 = point;
        if ((mode & 0x10) != 0)
            State.ReferencePoint0 = point;
    }

    /// <summary>
    /// Pops the control value index, then the point, and moves the point in Zone0 so its current
    /// projection equals the control value, read as an int. Mode 1 rounds that target with
    /// RoundPhases[0] first. The point becomes ReferencePoint0 and ReferencePoint1.
    /// </summary>
    private void MoveIndirectAbsolute(int mode)
    {
        int index = (int)State.Stack.PopAsDouble();
        int point = (int)State.Stack.PopAsDouble();
        int target = resources.GetResources().GetControlValues().GetValue(index);
        double current = State.curveA.Compute(State.Zone0.GetCurrent().X[point], State.Zone0.GetCurrent().Y[point]);
        if (mode == 1)
            target = RoundValue(target, State.RoundPhases[0]);
        State.MoveFunction.Apply(State.Zone0.GetCurrent(), point, target - current);
        State.ReferencePoint0 = point;
        State.ReferencePoint1 = point;
    }

    /// <summary>
    /// Pops the distance, then the point. The distance is truncated to int before it is converted
    /// from 64ths, so 96.7 becomes 96 and then 1.5. The point moves so its projected distance from
    /// ReferencePoint0 is that value. Mode bit 0 makes it ReferencePoint0 after ReferencePoint1 has
    /// taken the old one.
    /// </summary>
    private void MoveStackIndirectRelative(int mode)
    {
        int distance = (int)State.Stack.PopAsDouble();
        int point = (int)State.Stack.PopAsDouble();
        double current = State.curveA.Compute(State.Zone1.GetCurrent().X[point] - State.Zone0.GetCurrent().X[State.ReferencePoint0], State.Zone1.GetCurrent().Y[point] - State.Zone0.GetCurrent().Y[State.ReferencePoint0]);
        State.MoveFunction.Apply(State.Zone1.GetCurrent(), point, distance / 64.0 - current);
        State.ReferencePoint1 = State.ReferencePoint0;
        State.ReferencePoint2 = point;
        if ((mode & 1) != 0)
            State.ReferencePoint0 = point;
    }

    /// <summary>
    /// The popped k is passed to GetDoubleAt as k - 1, and a copy is pushed, so the value it copies
    /// stays where it is.
    /// </summary>
    private void CopyIndexed()
    {
        int index = (int)State.Stack.PopAsDouble();
        State.Stack.Push(State.Stack.GetDoubleAt(index - 1));
    }

    /// <summary>
    /// RoundValue adds the round phase only in this mode.
    /// </summary>
    private void RoundToGrid()
    {
        State.Rounding = RoundMode.ToGrid;
    }

    private void Add()
    {
        double right = State.Stack.PopAsDouble();
        double left = State.Stack.PopAsDouble();
        State.Stack.Push(left + right);
    }

    /// <summary>
    /// left is the value under the top, so pushing 5 and then 3 gives 2.
    /// </summary>
    private void Subtract()
    {
        double right = State.Stack.PopAsDouble();
        double left = State.Stack.PopAsDouble();
        State.Stack.Push(left - right);
    }

    private void Absolute()
    {
        double value = State.Stack.PopAsDouble();
        State.Stack.Push(Math.Abs(value));
    }

    /// <summary>
    /// Pops first and then second, and pushes the projected distance from point first in Zone0 to
    /// point second in Zone1, times 64. Mode 0 uses current coordinates and mode 1 original ones; a
    /// distance of 1.5 is pushed as 96.
    /// </summary>
    private void MeasureDistance(int mode)
    {
        int first = (int)State.Stack.PopAsDouble();
        int second = (int)State.Stack.PopAsDouble();
        double x;
        if (mode == 0)
            x = State.curveA.Compute(State.Zone1.GetCurrent().X[second] - State.Zone0.GetCurrent().X[first], State.Zone1.GetCurrent().Y[second] - State.Zone0.GetCurrent().Y[first]);
        else
            x = State.curveA.Compute(State.Zone1.GetOriginal().X[second] - State.Zone0.GetOriginal().X[first], State.Zone1.GetOriginal().Y[second] - State.Zone0.GetOriginal().Y[first]);
        State.Stack.Push(x * 64.0);
    }

    /// <summary>
    /// Pushes X then Y, leaving Y on top; SetProjectionVectorFromStack pops in the reverse order,
    /// so GPV followed by SPVFS sets the same vector again.
    /// </summary>
    private void GetProjectionVector()
    {
        State.Stack.Push(State.matrixB.GetX());
        State.Stack.Push(State.matrixB.GetY());
    }

    /// <summary>
    /// The parts are stored as popped, without scaling by 64, and curveA is rebuilt from matrixB
    /// for later projections.
    /// </summary>
    private void SetProjectionVectorFromStack()
    {
        double y = State.Stack.PopAsDouble();
        double x = State.Stack.PopAsDouble();
        State.matrixB.Set(x, y);
        State.DualVector.Set(x, y);
        State.curveA = new VectorForceModel(State.matrixB);
    }

    /// <summary>
    /// Sets each point from start to end on one axis from two reference points, from and to. A
    /// point whose original lies strictly between the references' originals is placed at the same
    /// ratio between their current values. Any other point keeps its original plus the shift of the
    /// nearer reference, and ties go to to. Example: originals 10 and 20, currents 12 and 32: 15
    /// becomes 22, and 25 is nearer to, so it becomes 25 + 12 = 37. Equal originals leave no point
    /// strictly between, so no division by zero happens.
    /// </summary>
    private static void InterpolateRange(int axis, OutlineData original, OutlineData current, int from, int to, int start, int end)
    {
        double originalFrom = ((axis == 1) ? original.X[from] : original.Y[from]);
        double originalTo = ((axis == 1) ? original.X[to] : original.Y[to]);
        double currentFrom = ((axis == 1) ? current.X[from] : current.Y[from]);
        double currentTo = ((axis == 1) ? current.X[to] : current.Y[to]);
        for (int i = start; i <= end; i++)
        {
            double originalPoint = ((axis == 1) ? original.X[i] : original.Y[i]);
            double value;
            if ((originalTo > originalFrom && originalPoint > originalFrom && originalPoint < originalTo) || (originalTo < originalFrom && originalPoint > originalTo && originalPoint < originalFrom))
            {
                double ratio = (originalPoint - originalFrom) / (originalTo - originalFrom);
                value = currentFrom + (currentTo - currentFrom) * ratio;
            }
            else
            {
                double distanceFrom = Math.Abs(originalPoint - originalFrom);
                double distanceTo = Math.Abs(originalTo - originalPoint);
                double shift = ((distanceFrom < distanceTo) ? (currentFrom - originalFrom) : (currentTo - originalTo));
                value = originalPoint + shift;
            }
            switch (axis)
            {
                case 0:
                    current.Y[i] = value;
                    break;
                case 1:
                    current.X[i] = value;
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the first touched index in the inclusive range start to end, or false with index -1
    /// when none is touched or start is past end.
    /// </summary>
    private static bool FindTouched(int start, int end, bool[] touched, out int index)
    {
        for (int i = start; i <= end; i++)
        {
            if (touched[i])
            {
                index = i;
                return true;
            }
        }
        index = -1;
        return false;
    }

    /// <summary>
    /// Snaps a distance to the single width when it is close enough, keeping its sign: with
    /// SingleWidthValue 1.0 and offsetY 0.25, 0.9 becomes 1.0 and 1.3 stays as it is.
    /// </summary>
    private void ApplySingleWidth(ref double value)
    {
        if (!IsNearSingleWidth(value))
        {
            return;
        }
        if (value >= 0.0)
        {
            value = State.SingleWidthValue;
        }
        else
        {
            value = -State.SingleWidthValue;
        }
    }

    /// <summary>
    /// The test is strict, so an offsetY of 0 or less never matches.
    /// </summary>
    private bool IsNearSingleWidth(double value)
    {
        return Math.Abs(value - State.SingleWidthValue) < State.offsetY;
    }

    /// <summary>
    /// Rounds to a whole number with Math.Round, which by default sends halves to the even
    /// neighbour: 2.5 gives 2 and 3.5 gives 4. The phase is added first only in ToGrid mode, so 2.3
    /// with phase 0.5 gives Math.Round(2.8) = 3.
    /// </summary>
    private int RoundValue(double value, double phase)
    {
        if (State.Rounding == RoundMode.ToGrid)
        {
            return (int)Math.Round(value + phase);
        }
        return (int)Math.Round(value);
    }

    /// <summary>
    /// The cast to int drops the fraction toward zero, so 2.7 gives 2 and -2.7 gives -2.
    /// </summary>
    private static double Truncate(double value, double phase)
    {
        return (int)value;
    }
}
