/*
 * Holds two small internal classes. BlockTransform64 is a BlockAlgorithm with a fixed 64-byte
 * block, and its copy constructor and Clone duplicate state through CopyFrom. CommandDispatcher
 * passes ActionKind commands to a FormulaParser3 as mode switches and converts formula bytes into
 * parsed output, falling back to error bytes when parsing fails.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;

namespace Aspose.Cells;

internal sealed class BlockTransform64 : BlockAlgorithm
{
    /// <summary>
    /// A single shared array passed to the base by both constructors.
    /// </summary>
    private static readonly byte[] InitialBlock = new byte[64];

    public BlockTransform64()
        : base(InitialBlock)
    {
    }

    public BlockTransform64(BlockTransform64 c)
        : base(InitialBlock)
    {
        // The base is built first, then the state is copied from c.
        CopyFrom(c);
    }

    public override string Name
    {
        get
        {
            return StringTable.GetString(-301765389);
        }
    }

    public override int BlockSize()
    {
        return 64;
    }

    public override CounterModeCipher Clone()
    {
        return new BlockTransform64(this);
    }
}
internal sealed class CommandDispatcher : MessageHandlerBase
{
    private FormulaParser3 parser;

    private byte[] errorBytes;

    private byte[] output;

    internal CommandDispatcher(FormulaParser3 c)
    {
        parser = c;
    }

    /// <summary>
    /// Each handled kind switches the parser's mode; Start and Stop also record the action and
    /// reset parse flags, and any other kind returns false.
    /// </summary>
    public override bool Dispatch(ActionKind c)
    {
        switch (c)
        {
            case ActionKind.Row:
                parser.SetRowParseMode();
                break;
            case ActionKind.Headers:
                parser.SetHeaderParseMode();
                break;
            case ActionKind.Data:
                parser.SetDataParseMode();
                break;
            case ActionKind.ThisRow:
                parser.SetThisRowParseMode();
                break;
            case ActionKind.All:
                parser.SetAllParseMode();
                break;
            case ActionKind.NoFlag:
                parser.SetNoFlagParseMode();
                break;
            case ActionKind.DataOff:
                parser.SetDataOffMode();
                break;
            case ActionKind.HeadersOff:
                parser.SetHeadersOffMode();
                break;
            case ActionKind.TotalsOff:
                parser.SetTotalsOffMode();
                break;
            case ActionKind.CurrentOff:
                parser.SetCurrentOffMode();
                break;
            case ActionKind.Start:
                parser.CurrentAction = ActionKind.Start;
                parser.ResetParseFlags();
                break;
            case ActionKind.Stop:
                parser.CurrentAction = ActionKind.Stop;
                parser.ResetParseFlags();
                break;
            default:
                return false;
        }
        return true;
    }

    public override bool Process(byte[] c, int e, int g)
    {
        string text = FormulaTextHelper.DecodeFormulaBytes(c);
        bool flag = true;
        if (text != null)
        {
            // The parser returned here replaces the current one for later calls.
            parser = FormulaTextHelper.ApplyFormulaFlags(c, parser);
            output = parser.ParseFormulaToBytes(text);
            if (output != null)
            {
                flag = false;
            }
        }
        if (flag)
        {
            // The error output is built on the first failure and reused after that.
            if (errorBytes == null)
            {
                errorBytes = parser.ParseTokensToBytes(ErrorValue.DefaultError, null, false);
            }
            output = errorBytes;
        }
        // Returns true even on failure; Output then holds the shared error bytes.
        return true;
    }

    public override byte[] Output
    {
        get
        {
            return output;
        }
    }

    public override bool IsComplete
    {
        get
        {
            return true;
        }
    }

    public override EvalContext2 Context
    {
        get
        {
            return parser;
        }
    }
}
