/*
 * Collects commands in order and tracks a running stack depth and the highest depth reached. Every
 * add goes through AddCommand, which appends the command and then adjusts the depth. A jump
 * command is appended first, and then its index is recorded on a DeltaTracker target. Through
 * SetCommandArgument, the tracker can later rewrite that command's argument once AttachOperand
 * flushes it against this buffer.
 */
using System.Collections.Generic;

internal sealed class CommandBuffer
{
    private int currentDepth;

    private int maxDepth;

    private List<DeltaTracker> operands;

    private readonly List<Descriptor3> commands = new List<Descriptor3>();

    public CommandBuffer()
    {
    }

    internal int GetCommandCount()
    {
        return commands.Count;
    }

    internal int GetCurrentDepth()
    {
        return currentDepth;
    }

    internal int GetMaxDepth()
    {
        return maxDepth;
    }

    public Descriptor3[] GetCommands()
    {
        return commands.ToArray();
    }

    /// <summary>
    /// The operand list is created on first use, so a buffer with no jumps never allocates it.
    /// </summary>
    public DeltaTracker CreateOperand()
    {
        if (operands == null)
        {
            operands = new List<DeltaTracker>();
        }
        DeltaTracker operand = new DeltaTracker();
        operands.Add(operand);
        return operand;
    }

    public void AttachOperand(DeltaTracker operand)
    {
        operand.Flush(this);
    }

    internal void SetCommandArgument(int index, int value)
    {
        // The entry at index must be a NumericOption or the cast throws. The entry is replaced by
        // what WithValue returns.
        commands[index] = ((NumericOption)commands[index]).WithValue(value);
    }

    public void AddCommand(Descriptor3 command)
    {
        commands.Add(command);
        UpdateDepth(command);
    }

    public void AddEmptyCommand()
    {
        AddCommand(new DefaultFilter());
    }

    public void AddAction(System.Action action)
    {
        AddCommand(new ActionCommand(action));
    }

    public void AddDelegate(System.Delegate method, System.Type type)
    {
        AddCommand(new DelegateOperation(method, type));
    }

    public void AddObject(object value)
    {
        AddCommand(new ValueWrapper(value));
    }

    private void AddJumpCommand(NumericOption command, DeltaTracker target)
    {
        AddCommand(command);
        // Count - 1 is the index of the jump that was just appended, which is where the target
        // later writes its value.
        target.Record(GetCommandCount() - 1, this);
    }

    public void AddNoArg()
    {
        AddCommand(new ResourceCloser());
    }

    public void AddInt(int value)
    {
        AddCommand(new IntegerLiteral(value));
    }

    public void AppendCommand(DeltaTracker target)
    {
        AddJumpCommand(new RankedLabel(), target);
    }

    public void AddJumpIfFalse(DeltaTracker target)
    {
        AddJumpCommand(new ReferenceFieldReader(), target);
    }

    public void AddJumpIfTrue(DeltaTracker target)
    {
        AddJumpCommand(new IndexedOrderRule(), target);
    }

    private void UpdateDepth(Descriptor3 command)
    {
        // With depth 3 and a command that consumes 2 and weighs 1, the depth becomes 2, and
        // maxDepth is unchanged unless it is exceeded.
        currentDepth -= command.ConsumedCount();
        currentDepth += command.Weight();
        if (currentDepth > maxDepth)
        {
            maxDepth = currentDepth;
        }
    }
}
