/*
 * Interprets named operators over a stack of doubles returned by GetNode. Process matches each
 * name and runs one handler. Some handlers do arithmetic, logic or reordering on the stack itself.
 * Others pop operands and pass them, or fixed settings, to abstract hooks that a subclass
 * implements, such as BeginOperation, the Apply methods, EmitResult, EndOperation and the setters.
 * Shared state is a history scratch buffer, 32 registers, a pair counter that grows across calls
 * and a Random created on first use; many handlers clear the stack when they finish.
 */
using System;

internal abstract class OpcodeInterpreter : ReaderBase
{
    /// <summary>
    /// Scratch copy of the whole stack made by LoadHistory, with the bottom item at index 0. It
    /// starts at 48 slots and is replaced by a larger array when the stack holds more; it is never
    /// shrunk.
    /// </summary>
    protected double[] history;
    /// <summary>
    /// Wraps the GetNode stack. Handlers consult it before popping and report an error through
    /// GetSession when the check fails.
    /// </summary>
    protected ItemCountGate countGate;
    /// <summary>
    /// Created by the first PushRandomValue and reused after that.
    /// </summary>
    protected Random random;
    /// <summary>
    /// Counts operand pairs dropped by the pair-consuming handlers. InitializeBuffers sets it to
    /// zero and those handlers only increase it, so it accumulates across Process calls.
    /// </summary>
    protected int pairCount;
    /// <summary>
    /// Written by StoreRegister and read by LoadRegister; an index outside the array never touches
    /// it.
    /// </summary>
    protected double[] registers;

    /// <summary>
    /// Subclass hooks. The concrete handlers below pop their operands first, then pass the values
    /// or fixed settings to these methods.
    /// </summary>
    public abstract void SetWaveform(int pos);

    protected abstract void SetEnabled(bool compare);

    public abstract void SetOrder(int val);

    public abstract void ResetState();

    public abstract void SetLooping(bool compare);

    public abstract void Invert();

    public abstract void Mirror();

    public abstract void Duplicate();

    public abstract void Swap();

    public abstract void Discard();

    public abstract void Rotate();

    public abstract void Negate();

    public abstract void BeginOperation();

    /// <summary>
    /// Receives the lone item left at the bottom after a handler has consumed every other item on
    /// the stack.
    /// </summary>
    protected abstract void EmitResult(double pos);

    protected abstract void EndOperation();

    /// <summary>
    /// Gets the four values that ReadFilterArgs pops, top of stack first; the first two are
    /// truncated to int.
    /// </summary>
    protected abstract void ApplyFilter(int first, int second, double third, double fourth);

    protected abstract void ApplyBinary(double left, double right);

    protected abstract void ApplyUnary(double radians);

    protected abstract void ApplyScalar(double value);

    protected abstract void SetOrderLimit(int pos);

    public OpcodeInterpreter(IDocumentPartFactory factory) : base(factory)
    {
        // Runs before any operator is processed, so the handlers find history, registers and
        // countGate allocated.
        InitializeBuffers();
    }

    /// <summary>
    /// Calling this again discards register and history contents and restarts pairCount at zero.
    /// </summary>
    protected void InitializeBuffers()
    {
        this.history = new double[48];
        this.registers = new double[32];
        this.pairCount = 0;
        countGate = new ItemCountGate(GetNode());
    }

    /// <summary>
    /// A null name does nothing. Otherwise the name is compared in turn with each decoded operator
    /// string and the first match runs. A name that matches nothing leaves the stack untouched. The
    /// arguments cursor is not read here.
    /// </summary>
    public override void Process(string type, SequenceCursor arguments)
    {
        if (type == null)
        {
            return;
        }

        if (type == StringDecoder2.GetString(1580569396))
        {
            ProcessIfBranch();
        }
        else if (type == StringDecoder2.GetString(1580569544))
        {
            // The abstract Duplicate, Discard, Invert, Negate, Rotate, Swap and Mirror go to the
            // subclass. In contrast, DuplicateTop, DiscardValue and SwapTopTwo change the stack
            // here.
            Duplicate();
        }
        else if (type == StringDecoder2.GetString(1580569564))
        {
            ProcessElseBranch();
        }
        else if (type == StringDecoder2.GetString(1580710985))
        {
            PushDelayedValue();
        }
        else if (type == StringDecoder2.GetString(1580569552))
        {
            Discard();
        }
        else if (type == StringDecoder2.GetString(1580569572))
        {
            ApplyScalarOperation();
        }
        else if (type == StringDecoder2.GetString(1580569594))
        {
            RouteToChannelFalse();
        }
        else if (type == StringDecoder2.GetString(1580569480))
        {
            ConsumeRepeatedPairsCopy();
        }
        else if (type == StringDecoder2.GetString(1580569502))
        {
            RouteToChannelZero();
        }
        else if (type == StringDecoder2.GetString(1580569516))
        {
            ApplyBinaryOperation();
        }
        else if (type == StringDecoder2.GetString(1580569506))
        {
            RouteToChannelTrue();
        }
        else if (type == StringDecoder2.GetString(1580569520))
        {
            ConsumeRepeatedPairs();
        }
        else if (type == StringDecoder2.GetString(1580569158))
        {
            ApplyUnaryOperation();
        }
        else if (type == StringDecoder2.GetString(1580569172))
        {
            ProcessInstruction();
        }
        else if (type == StringDecoder2.GetString(1580569194))
        {
            RouteToOrderZero();
        }
        else if (type == StringDecoder2.GetString(1580569210))
        {
            Invert();
        }
        else if (type == StringDecoder2.GetString(1580569098))
        {
            LoopOff();
        }
        else if (type == StringDecoder2.GetString(1580569114))
        {
            ResetState();
        }
        else if (type == StringDecoder2.GetString(1580569130))
        {
            LoopOn();
        }
        else if (type == StringDecoder2.GetString(1580569146))
        {
            Negate();
        }
        else if (type == StringDecoder2.GetString(1580569290))
        {
            Rotate();
        }
        else if (type == StringDecoder2.GetString(1580569307))
        {
            ConsumeRemainingPairs();
        }
        else if (type == StringDecoder2.GetString(1580569320))
        {
            ConsumeRemainingPairsCopy();
        }
        else if (type == StringDecoder2.GetString(1580569337))
        {
            NoOp();
        }
        else if (type == StringDecoder2.GetString(1580569228))
        {
            PushSelectByOrder();
        }
        else if (type == StringDecoder2.GetString(1580569219))
        {
            PushRandomValue();
        }
        else if (type == StringDecoder2.GetString(1580569238))
        {
            Swap();
        }
        else if (type == StringDecoder2.GetString(1580569253))
        {
            ChainOrderAndChannel();
        }
        else if (type == StringDecoder2.GetString(1580569268))
        {
            ChainChannelAndOrder();
        }
        else if (type == StringDecoder2.GetString(1580571975))
        {
            PushLogicalAnd();
        }
        else if (type == StringDecoder2.GetString(1580571993))
        {
            PushBinaryFunctionS();
        }
        else if (type == StringDecoder2.GetString(1580571987))
        {
            PushLogicalNot();
        }
        else if (type == StringDecoder2.GetString(1580572005))
        {
            StoreRegister();
        }
        else if (type == StringDecoder2.GetString(1580572031))
        {
            LoadRegister();
        }
        else if (type == StringDecoder2.GetString(1580572017))
        {
            PushUnaryFunction();
        }
        else if (type == StringDecoder2.GetString(1580666349))
        {
            PushBinaryFunctionT();
        }
        else if (type == StringDecoder2.GetString(1580719891))
        {
            PushBinaryFunctionU();
        }
        else if (type == StringDecoder2.GetString(1580571915))
        {
            PushUnaryFunctionV();
        }
        else if (type == StringDecoder2.GetString(1580662557))
        {
            PushBinaryFunctionX();
        }
        else if (type == StringDecoder2.GetString(1580571933))
        {
            DuplicateTop();
        }
        else if (type == StringDecoder2.GetString(1580631674))
        {
            PushLogicalOr();
        }
        else if (type == StringDecoder2.GetString(1580571927))
        {
            PushEquals();
        }
        else if (type == StringDecoder2.GetString(1580571950))
        {
            DiscardValue();
        }
        else if (type == StringDecoder2.GetString(1580571939))
        {
            PushUnaryFunctionY();
        }
        else if (type == StringDecoder2.GetString(1580571956))
        {
            SwapTopTwo();
        }
        else if (type == StringDecoder2.GetString(1580572105))
        {
            PushDelayedRange();
        }
        else if (type == StringDecoder2.GetString(1580572098))
        {
            Mirror();
        }
        else if (type == StringDecoder2.GetString(1580572119))
        {
            PopDiscard();
        }
    }

    /// <summary>
    /// Wrapped in BeginOperation and EndOperation. With four or more items, the top four become
    /// filter arguments; if exactly one item then remains, it is emitted. The stack is not cleared,
    /// so other counts keep their leftovers: six items lose the top four and keep two, and two
    /// items keep both.
    /// </summary>
    public virtual void ProcessInstruction()
    {
        BeginOperation();
        if (this.GetNode().Count() >= 4)
        {
            this.ReadFilterArgs();
        }

        if (this.GetNode().Count() == 1)
        {
            this.EmitResult(this.GetNode().Pop());
        }

        this.EndOperation();
    }

    public void ReadFilterArgs()
    {
        // The top of the stack becomes the first argument.
        int first = (int)this.GetNode().Pop();
        int second = (int)this.GetNode().Pop();
        double third = this.GetNode().Pop();
        double fourth = this.GetNode().Pop();
        this.ApplyFilter(first, second, third, fourth);
    }

    /// <summary>
    /// The top item is the right operand and the one below it is the left. For example, [5, 2, 3]
    /// from bottom to top gives right 3 and left 2; 5 is then the lone remainder and reaches
    /// EmitResult before ApplyBinary(2, 3).
    /// </summary>
    public void ApplyBinaryOperation()
    {
        this.BeginOperation();
        if (this.countGate.HasAtLeastTwo())
        {
            double right = this.GetNode().Pop();
            double left = this.GetNode().Pop();
            if (this.GetNode().Count() == 1)
            {
                this.EmitResult(this.GetNode().Pop());
            }

            this.ApplyBinary(left, right);
        }
        else
        {
            // With fewer than two items nothing is popped and an error is reported, but
            // BeginOperation has already run.
            this.GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }

        // Runs on both paths, so any items beyond the three handled above are dropped as well.
        this.GetNode().Clear();
    }

    /// <summary>
    /// Same shape as ApplyBinaryOperation with one operand: the top goes to ApplyUnary, and a
    /// single item below it goes to EmitResult first.
    /// </summary>
    public void ApplyUnaryOperation()
    {
        this.BeginOperation();
        if (this.countGate.HasItems())
        {
            double value = this.GetNode().Pop();
            if (this.GetNode().Count() == 1)
            {
                this.EmitResult(this.GetNode().Pop());
            }

            this.ApplyUnary(value);
        }
        else
        {
            this.GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }

        this.GetNode().Clear();
    }

    /// <summary>
    /// Same steps as ApplyUnaryOperation, ending in ApplyScalar.
    /// </summary>
    public void ApplyScalarOperation()
    {
        this.BeginOperation();
        if (this.countGate.HasItems())
        {
            double value = this.GetNode().Pop();
            if (this.GetNode().Count() == 1)
            {
                this.EmitResult(this.GetNode().Pop());
            }

            this.ApplyScalar(value);
        }
        else
        {
            this.GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }

        this.GetNode().Clear();
    }

    /// <summary>
    /// The routing handlers take no operands. Each fixes settings through the abstract setters with
    /// constant arguments, then clears the stack, dropping anything pushed before the operator.
    /// </summary>
    public void RouteToChannelZero()
    {
        this.SetWaveform(0);
        GetNode().Clear();
    }

    public void RouteToChannelTrue()
    {
        this.SetEnabled(true);
        GetNode().Clear();
    }

    public void RouteToChannelFalse()
    {
        this.SetEnabled(false);
        GetNode().Clear();
    }

    public void RouteToOrderZero()
    {
        this.SetOrder(0);
        GetNode().Clear();
    }

    public void LoopOn()
    {
        this.SetLooping(true);
        GetNode().Clear();
    }

    /// <summary>
    /// Sets order before waveform; ChainChannelAndOrder below calls the same setters in the
    /// opposite order with different constants.
    /// </summary>
    public void ChainOrderAndChannel()
    {
        this.SetOrder(2);
        this.SetWaveform(0);
        GetNode().Clear();
    }

    public void ChainChannelAndOrder()
    {
        this.SetWaveform(6);
        this.SetOrder(0);
        GetNode().Clear();
    }

    public void LoopOff()
    {
        this.SetLooping(false);
        GetNode().Clear();
    }

    /// <summary>
    /// When at least two items are present, pairs are dropped from the top while two or more
    /// remain, so only an odd bottom item survives and goes to EmitResult. Five items lose four and
    /// the bottom one is emitted; four items are all dropped and nothing is emitted. No other hook
    /// is called.
    /// </summary>
    public void ProcessIfBranch()
    {
        if (this.countGate.HasAtLeastTwo())
        {
            this.GetNode().Pop();
            this.GetNode().Pop();
            while (this.GetNode().Count() >= 2)
            {
                this.GetNode().Pop();
                this.GetNode().Pop();
            }
        }

        if (this.GetNode().Count() == 1)
        {
            this.EmitResult(this.GetNode().Pop());
        }

        this.GetNode().Clear();
    }

    /// <summary>
    /// Same pair-dropping and emit steps as ProcessIfBranch.
    /// </summary>
    public void ProcessElseBranch()
    {
        if (this.countGate.HasAtLeastTwo())
        {
            this.GetNode().Pop();
            this.GetNode().Pop();
            while (this.GetNode().Count() >= 2)
            {
                this.GetNode().Pop();
                this.GetNode().Pop();
            }
        }

        if (this.GetNode().Count() == 1)
        {
            this.EmitResult(this.GetNode().Pop());
        }

        this.GetNode().Clear();
    }

    /// <summary>
    /// Same steps as ProcessIfBranch, but each dropped pair adds one to pairCount; five items add
    /// 2.
    /// </summary>
    public void ConsumeRepeatedPairs()
    {
        if (this.countGate.HasAtLeastTwo())
        {
            this.GetNode().Pop();
            this.GetNode().Pop();
            this.pairCount++;
            while (this.GetNode().Count() >= 2)
            {
                this.GetNode().Pop();
                this.GetNode().Pop();
                this.pairCount++;
            }
        }

        if (this.GetNode().Count() == 1)
        {
            this.EmitResult(this.GetNode().Pop());
        }

        this.GetNode().Clear();
    }

    /// <summary>
    /// Identical steps to ConsumeRepeatedPairs.
    /// </summary>
    public void ConsumeRepeatedPairsCopy()
    {
        if (this.countGate.HasAtLeastTwo())
        {
            this.GetNode().Pop();
            this.GetNode().Pop();
            this.pairCount++;
            while (this.GetNode().Count() >= 2)
            {
                this.GetNode().Pop();
                this.GetNode().Pop();
                this.pairCount++;
            }
        }

        if (this.GetNode().Count() == 1)
        {
            this.EmitResult(this.GetNode().Pop());
        }

        this.GetNode().Clear();
    }

    /// <summary>
    /// No gate is checked: pairs are popped while more than one item remains. The stack is then
    /// replaced by pairCount divided by eight, rounded up. If pairCount reaches 9, (9 + 7) &gt;&gt;
    /// 3 pushes 2; at 8 it pushes 1, and at 0 it pushes 0. pairCount includes pairs from earlier
    /// calls.
    /// </summary>
    public void ConsumeRemainingPairs()
    {
        while (this.GetNode().Count() > 1)
        {
            this.GetNode().Pop();
            this.GetNode().Pop();
            this.pairCount++;
        }

        if (this.GetNode().Count() == 1)
        {
            this.EmitResult(this.GetNode().Pop());
        }

        this.GetNode().Clear();
        this.GetNode().Push((int)((this.pairCount + 7) >> 3));
    }

    /// <summary>
    /// Same steps as ConsumeRemainingPairs, pushing the same rounded value.
    /// </summary>
    public void ConsumeRemainingPairsCopy()
    {
        while (this.GetNode().Count() > 1)
        {
            this.GetNode().Pop();
            this.GetNode().Pop();
            this.pairCount++;
        }

        if (this.GetNode().Count() == 1)
        {
            this.EmitResult(this.GetNode().Pop());
        }

        this.GetNode().Clear();
        this.GetNode().Push((this.pairCount + 7) >> 3);
    }

    /// <summary>
    /// Empties the whole stack, whereas DiscardValue pops a single item.
    /// </summary>
    public void PopDiscard()
    {
        this.GetNode().Clear();
    }

    /// <summary>
    /// The Push arithmetic handlers replace their operands with one result and leave deeper items
    /// alone. With too few items they report an error and leave the stack unchanged.
    /// </summary>
    public void PushUnaryFunction()
    {
        if (this.countGate.HasItems() == true)
        {
            double value = this.GetNode().Pop();
            this.GetNode().Push(DoubleMath.Abs(value));
        }
        else
        {
            this.GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    /// <summary>
    /// The deeper item is left and the top is right, so [7, 2] gives DoubleMath.Add(7, 2).
    /// </summary>
    public void PushBinaryFunctionS()
    {
        if (this.countGate.HasAtLeastTwo() == true)
        {
            double right = this.GetNode().Pop();
            double left = this.GetNode().Pop();
            double result = DoubleMath.Add(left, right);
            this.GetNode().Push(result);
        }
        else
        {
            this.GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    /// <summary>
    /// Operand order matters here: [7, 2] gives DoubleMath.Subtract(7, 2), with the deeper item
    /// first.
    /// </summary>
    public void PushBinaryFunctionT()
    {
        if (this.countGate.HasAtLeastTwo() == true)
        {
            double right = this.GetNode().Pop();
            double left = this.GetNode().Pop();
            double result = DoubleMath.Subtract(left, right);
            this.GetNode().Push(result);
        }
        else
        {
            this.GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    /// <summary>
    /// [7, 2] gives DoubleMath.Divide(7, 2); a zero divisor is passed straight to DoubleMath.
    /// </summary>
    public void PushBinaryFunctionU()
    {
        if (this.countGate.HasAtLeastTwo() == true)
        {
            double right = this.GetNode().Pop();
            double left = this.GetNode().Pop();
            double result = DoubleMath.Divide(left, right);
            this.GetNode().Push(result);
        }
        else
        {
            this.GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    public void PushUnaryFunctionV()
    {
        if (this.countGate.HasItems() == true)
        {
            double value = this.GetNode().Pop();
            double result = DoubleMath.Negate(value);
            this.GetNode().Push(result);
        }
        else
        {
            this.GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    /// <summary>
    /// NextDouble returns values in [0, 1); redrawing on 0.0 makes the pushed value strictly
    /// between 0 and 1.
    /// </summary>
    public void PushRandomValue()
    {
        if (this.random == null)
        {
            this.random = new Random();
        }

        double value = 0.0;
        while (value == 0.0)
        {
            value = this.random.NextDouble();
        }

        this.GetNode().Push(value);
    }

    public void PushBinaryFunctionX()
    {
        if (this.countGate.HasAtLeastTwo() == true)
        {
            double right = this.GetNode().Pop();
            double left = this.GetNode().Pop();
            double result = DoubleMath.Multiply(left, right);
            this.GetNode().Push(result);
        }
        else
        {
            this.GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    public void PushUnaryFunctionY()
    {
        if (this.countGate.HasItems() == true)
        {
            double value = this.GetNode().Pop();
            double result = DoubleMath.Sqrt(value);
            this.GetNode().Push(result);
        }
        else
        {
            this.GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    public void DiscardValue()
    {
        this.GetNode().Pop();
    }

    /// <summary>
    /// Top and next are pushed back in the opposite order, so [1, 2] becomes [2, 1].
    /// </summary>
    public void SwapTopTwo()
    {
        double top = this.GetNode().Pop();
        double next = this.GetNode().Pop();
        this.GetNode().Push(top);
        this.GetNode().Push(next);
    }

    /// <summary>
    /// Copies the item index places below the top, after popping the index itself. With [10, 20,
    /// 30] from bottom to top and index 1, history holds [10, 20, 30] and history[3 - 1 - 1] = 20.
    /// The stack is restored and 20 is pushed on top. An index outside the remaining stack pushes
    /// 0.
    /// </summary>
    public void PushDelayedValue()
    {
        long index = (long)this.GetNode().Pop();
        if (index >= 0 && index < this.GetNode().Count())
        {
            // LoadHistory empties the stack into history; the loop below pushes all of it back in
            // the same order.
            int size = this.LoadHistory();
            double picked = this.history[(int)(size - 1 - index)];
            for (int i = 0; i < size; i++)
            {
                this.GetNode().Push(this.history[i]);
            }

            this.GetNode().Push(picked);
        }
        else
        {
            this.GetNode().Push(0);
        }
    }

    /// <summary>
    /// Pops shift (top) and then count, and rotates the top count items by shift. If count is not
    /// between 1 and the remaining stack size, both operands are consumed and nothing else changes.
    /// </summary>
    public void PushDelayedRange()
    {
        long shift = (long)this.GetNode().Pop();
        long count = (long)this.GetNode().Pop();
        if (count > 0 && count <= this.GetNode().Count())
        {
            // The C# remainder keeps the sign of shift, so shift stays within (-count, count) and
            // its sign picks the direction.
            shift %= count;
            int size = this.LoadHistory();
            // start is the index of the highest item below the rotated block; history[0] through
            // history[start] are pushed back unchanged.
            long start = (size - 1) - count;
            for (long i = 0; i <= start; i++)
            {
                this.GetNode().Push(this.history[(int)i]);
            }

            // A negative shift pushes the block items after its first |shift| items, then those
            // |shift| items. With [1, 2, 3, 4, 5], count 3 and shift -1, the result is [1, 2, 4,
            // 5, 3].
            if (shift < 0)
            {
                for (long i = start + ((int)Math.Abs(shift)) + 1; i < size; i++)
                {
                    this.GetNode().Push(this.history[(int)i]);
                }

                for (long i = start + 1; i < start + ((int)Math.Abs(shift)) + 1; i++)
                {
                    this.GetNode().Push(this.history[(int)i]);
                }
            }
            else
            {
                // A non-negative shift pushes the block's top shift items first, then the rest.
                // With [1, 2, 3, 4, 5], count 3 and shift 1, the result is [1, 2, 5, 3, 4]; shift
                // 0 keeps the order.
                for (long i = size - shift; i < size; i++)
                {
                    this.GetNode().Push(this.history[(int)i]);
                }

                for (long i = start + 1; i < size - shift; i++)
                {
                    this.GetNode().Push(this.history[(int)i]);
                }
            }
        }
    }

    public void DuplicateTop()
    {
        double value = this.GetNode().Pop();
        this.GetNode().Push(value);
        this.GetNode().Push(value);
    }

    /// <summary>
    /// Pops the index (top) and then the value below it. The index is truncated to int, and an
    /// index outside the registers array (0 to 31 as allocated) drops the value.
    /// </summary>
    public void StoreRegister()
    {
        if (this.countGate.HasItems() == true)
        {
            int index = (int)this.GetNode().Pop();
            double value = this.GetNode().Pop();
            if (index >= 0 && index < this.registers.Length)
            {
                this.registers[index] = value;
            }
        }
    }

    /// <summary>
    /// Replaces the index on top with that register's value, or with 0 when the index is out of
    /// range.
    /// </summary>
    public void LoadRegister()
    {
        if (this.countGate.HasItems() == true)
        {
            int index = (int)this.GetNode().Pop();
            if (index >= 0 && index < this.registers.Length)
            {
                this.GetNode().Push(this.registers[index]);
            }
            else
            {
                this.GetNode().Push(0);
            }
        }
    }

    /// <summary>
    /// A nonzero value counts as true and results are pushed as 1 or 0. NaN compares unequal to 0,
    /// so it counts as true.
    /// </summary>
    public void PushLogicalAnd()
    {
        if (this.countGate.HasAtLeastTwo() == true)
        {
            double right = this.GetNode().Pop();
            double left = this.GetNode().Pop();
            if ((left != 0) && (right != 0))
            {
                this.GetNode().Push(1);
            }
            else
            {
                this.GetNode().Push(0);
            }
        }
        else
        {
            this.GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    /// <summary>
    /// Pushes 0 only when both operands are exactly zero.
    /// </summary>
    public void PushLogicalOr()
    {
        if (this.countGate.HasAtLeastTwo() == true)
        {
            double right = this.GetNode().Pop();
            double left = this.GetNode().Pop();
            if ((left == 0) && (right == 0))
            {
                this.GetNode().Push(0);
            }
            else
            {
                this.GetNode().Push(1);
            }
        }
        else
        {
            this.GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    /// <summary>
    /// Pushes 1 for a zero operand and 0 for anything else, NaN included.
    /// </summary>
    public void PushLogicalNot()
    {
        if (this.countGate.HasItems() == true)
        {
            double value = this.GetNode().Pop();
            if (value != 0)
            {
                this.GetNode().Push(0);
            }
            else
            {
                this.GetNode().Push(1);
            }
        }
        else
        {
            this.GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    /// <summary>
    /// Compares doubles exactly: 0.1 + 0.2 and 0.3 differ, and NaN never equals itself, so those
    /// cases push 0.
    /// </summary>
    public void PushEquals()
    {
        if (this.countGate.HasAtLeastTwo() == true)
        {
            double right = this.GetNode().Pop();
            double left = this.GetNode().Pop();
            if (left == right)
            {
                this.GetNode().Push(1);
            }
            else
            {
                this.GetNode().Push(0);
            }
        }
        else
        {
            this.GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    /// <summary>
    /// Pops four items and keeps one. With [7, 8, 2, 5] from bottom to top, top is 5 and second is
    /// 2; since 2 &lt;= 5 the fourth item, 7, is pushed. Otherwise the third item, 8, would be
    /// pushed.
    /// </summary>
    public void PushSelectByOrder()
    {
        if (this.countGate.HasAtLeast(4) == true)
        {
            double top = this.GetNode().Pop();
            double second = this.GetNode().Pop();
            double third = this.GetNode().Pop();
            double fourth = this.GetNode().Pop();
            if (second <= top)
            {
                this.GetNode().Push(fourth);
            }
            else
            {
                this.GetNode().Push(third);
            }
        }
        else
        {
            this.GetSession().ReportError(StringDecoder2.GetString(1580572154));
        }
    }

    public void NoOp()
    {
    }

    /// <summary>
    /// Moves every stack item into history so that history[0] is the bottom and history[count - 1]
    /// is the top, leaving the stack empty. Each pop writes to the slot of the current count minus
    /// one. Returns the item count; callers must push the items back themselves.
    /// </summary>
    protected int LoadHistory()
    {
        int count = this.GetNode().Count();
        if (count > this.history.Length)
        {
            this.history = new double[count];
        }

        while (this.GetNode().Count() > 0)
        {
            int remaining = this.GetNode().Count();
            this.history[remaining - 1] = this.GetNode().Pop();
        }

        return count;
    }
}
