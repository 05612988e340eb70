/*
 * Handles named operator tokens one at a time, sending each to a Run method or straight to an
 * abstract hook that a derived class supplies. Operand values go through the Source() object:
 * mgr() is compared against counts, mgx() supplies values one by one and mgu() takes results back.
 * The validator decides whether an operator has enough operands; when it does not, a message goes
 * to Target().fdt instead. Many operators finish with Source().mgt(), and those that can take an
 * odd trailing value pass it to Scale. Operators share the scratch stack buffer, 32 memory slots,
 * a stepCount that builds up across operators and a Random created on first use.
 */
using System;

/// <summary>
/// Derived classes supply the abstract hooks at the end of the class; this class reads operands,
/// keeps the counts and holds the state around those hooks.
/// </summary>
internal abstract class StackMachine : ArgumentReader
{
    /// <summary>
    /// Scratch buffer filled by ReadStackIntoBuffer for the pick and roll operators; it starts with
    /// 48 entries and is replaced by a larger array when more values are available, never shrunk.
    /// </summary>
    protected double[] stack;
    /// <summary>
    /// Built from Source() in InitializeBuffers; its HasAny, HasAtLeastTwo and HasAtLeast checks
    /// decide whether an operator reads operands or reports through Target().fdt.
    /// </summary>
    protected CountGuard validator;
    /// <summary>
    /// Created by the first random operator and reused after that; InitializeBuffers does not
    /// replace it.
    /// </summary>
    protected Random random;
    /// <summary>
    /// Grows by one per operand pair in RunCountSum, RunCountProduct, RunShiftLeft and
    /// RunShiftRight, and returns to zero only in InitializeBuffers; the shift operators derive the
    /// value they pass to mgu from it.
    /// </summary>
    protected int stepCount;
    /// <summary>
    /// 32 slots used by RunStoreMemory and RunLoadMemory; an address outside 0 to 31 is ignored on
    /// store and gives 0 on load.
    /// </summary>
    protected double[] memory;
    public StackMachine(CharStringContext a)
        : base(a)
    {
        // Runs after the base constructor, so Source() can be called when the validator is built.
        this.InitializeBuffers();
    }

    /// <summary>
    /// Resets the per-run state: new zeroed stack and memory arrays, stepCount back to 0 and a new
    /// validator. Calling it again discards every value stored in memory earlier.
    /// </summary>
    protected void InitializeBuffers()
    {
        this.stack = new double[48];
        this.memory = new double[32];
        this.stepCount = 0;
        this.validator = new CountGuard(this.Source());
    }

    /// <summary>
    /// Dispatches on token length first and then by exact string comparison within that length, so
    /// a token is only compared against names of its own length. A null token, and any token
    /// matching none of the decoded names, is ignored without error.
    /// </summary>
    public override void HandleToken(string a, IndexCursor b)
    {
        if (a == null)
        {
            return;
        }

        switch (a.Length)
        {
            case 5:
                if (a == StringDecoder.GetString(1905214502))
                {
                    this.RunSumOp();
                }
                else if (a == StringDecoder.GetString(1905214514))
                {
                    this.Sign();
                }
                else if (a == StringDecoder.GetString(1905214526))
                {
                    this.RunProductOp();
                }
                else if (a == StringDecoder.GetString(1905214538))
                {
                    this.RunPickOp();
                }
                else if (a == StringDecoder.GetString(1905214550))
                {
                    this.Round();
                }

                break;

            case 7:
                if (a == StringDecoder.GetString(1905214562))
                {
                    this.RunScaledOp();
                }
                else if (a == StringDecoder.GetString(1905214572))
                {
                    this.RunFlagOffOp();
                }
                else if (a == StringDecoder.GetString(1905214590))
                {
                    this.RunCountProduct();
                }
                else if (a == StringDecoder.GetString(1905214600))
                {
                    this.RunDelayedPush();
                }
                else if (a == StringDecoder.GetString(1905214618))
                {
                    this.RunPairOp();
                }
                else if (a == StringDecoder.GetString(1905214628))
                {
                    this.RunFlagOnOp();
                }
                else if (a == StringDecoder.GetString(1905214646))
                {
                    this.RunCountSum();
                }
                else if (a == StringDecoder.GetString(1905214656))
                {
                    this.RunSingleOp();
                }
                else if (a == StringDecoder.GetString(1905214674))
                {
                    this.RunPlainOp();
                }

                break;

            case 9:
                if (a == StringDecoder.GetString(1905214684))
                {
                    this.RunJumpZero();
                }
                else if (a == StringDecoder.GetString(1905214700))
                {
                    this.Invert();
                }
                else if (a == StringDecoder.GetString(1905214716))
                {
                    this.RunModeOff();
                }
                else if (a == StringDecoder.GetString(1905214732))
                {
                    this.Halt();
                }
                else if (a == StringDecoder.GetString(1905214748))
                {
                    this.RunModeOn();
                }
                else if (a == StringDecoder.GetString(1905214764))
                {
                    this.Pop();
                }

                break;

            case 8:
                if (a == StringDecoder.GetString(1905214780))
                {
                    this.Swap();
                }
                else if (a == StringDecoder.GetString(1905214799))
                {
                    this.RunShiftLeft();
                }
                else if (a == StringDecoder.GetString(1905214814))
                {
                    this.RunShiftRight();
                }

                break;

            case 6:
                if (a == StringDecoder.GetString(1905214825))
                {
                    this.RunNop();
                }
                else if (a == StringDecoder.GetString(1905214842))
                {
                    this.RunClampOp();
                }
                else if (a == StringDecoder.GetString(1905214855))
                {
                    this.RunRandomOp();
                }
                else if (a == StringDecoder.GetString(1905214864))
                {
                    this.Floor();
                }

                break;

            case 10:
                if (a == StringDecoder.GetString(1905214877))
                {
                    this.RunJumpSequence();
                }
                else if (a == StringDecoder.GetString(1905214898))
                {
                    this.RunPushSequence();
                }

                break;

            case 3:
                if (a == StringDecoder.GetString(1905214915))
                {
                    this.RunAndOp();
                }
                else if (a == StringDecoder.GetString(1905214921))
                {
                    this.RunPowerOp();
                }
                else if (a == StringDecoder.GetString(1905214935))
                {
                    this.RunNotOp();
                }
                else if (a == StringDecoder.GetString(1905214941))
                {
                    this.RunStoreMemory();
                }
                else if (a == StringDecoder.GetString(1905214955))
                {
                    this.RunLoadMemory();
                }
                else if (a == StringDecoder.GetString(1905214961))
                {
                    this.RunSqrtOp();
                }
                else if (a == StringDecoder.GetString(1905214975))
                {
                    this.RunLogOp();
                }
                else if (a == StringDecoder.GetString(1905214981))
                {
                    this.RunAtan2Op();
                }
                else if (a == StringDecoder.GetString(1905214995))
                {
                    this.RunSinOp();
                }
                else if (a == StringDecoder.GetString(1905215001))
                {
                    this.RunHypotOp();
                }
                else if (a == StringDecoder.GetString(1905215015))
                {
                    this.RunDuplicateTop();
                }

                break;

            case 2:
                if (a == StringDecoder.GetString(1905215021))
                {
                    this.RunOrOp();
                }
                else if (a == StringDecoder.GetString(1905215034))
                {
                    this.RunEqualOp();
                }

                break;

            case 4:
                if (a == StringDecoder.GetString(1905215043))
                {
                    this.RunPeekOp();
                }
                else if (a == StringDecoder.GetString(1905215054))
                {
                    this.RunCosOp();
                }
                else if (a == StringDecoder.GetString(1905215061))
                {
                    this.RunDuplicatePair();
                }
                else if (a == StringDecoder.GetString(1905215072))
                {
                    this.RunRollOp();
                }
                else if (a == StringDecoder.GetString(1905215087))
                {
                    this.Square();
                }

                break;

            case 22:
                if (a == StringDecoder.GetString(1905215098))
                {
                    this.RunNoOp();
                }

                break;
        }
    }

    public virtual void RunPlainOp()
    {
        this.BeginOperation();
        // With at least four values available one segment of four is read; a single value left
        // after that goes to Scale.
        if (this.Source().mgr() >= 4)
        {
            this.ReadSegment();
        }

        if (this.Source().mgr() == 1)
        {
            this.Scale(this.Source().mgx());
        }

        // EndOperation runs on every path, pairing with the BeginOperation call above.
        this.EndOperation();
    }

    public void ReadSegment()
    {
        // The first two values are truncated toward zero by the int casts, so 3.9 becomes 3 and
        // -3.9 becomes -3; the last two reach Configure unchanged.
        int a = (int)(this.Source().mgx());
        int b = (int)(this.Source().mgx());
        double c = this.Source().mgx();
        double d = this.Source().mgx();
        this.Configure(a, b, c, d);
    }

    /// <summary>
    /// Needs two operands. The first value read becomes Combine's second argument and the second
    /// value read its first, so the Combine(b, a) order must be kept. A single trailing value is
    /// scaled before Combine runs, and Source().mgt() is called whether or not the check passed.
    /// </summary>
    public void RunPairOp()
    {
        this.BeginOperation();
        if (this.validator.HasAtLeastTwo())
        {
            double a = this.Source().mgx();
            double b = this.Source().mgx();
            if (this.Source().mgr() == 1)
            {
                this.Scale(this.Source().mgx());
            }

            this.Combine(b, a);
        }
        else
        {
            // On this path no operands are read; the message goes to Target() instead.
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }

        this.Source().mgt();
    }

    /// <summary>
    /// Same steps as RunPairOp, but one operand is read and passed to Apply.
    /// </summary>
    public void RunSingleOp()
    {
        this.BeginOperation();
        if (this.validator.HasAny())
        {
            double a = this.Source().mgx();
            if (this.Source().mgr() == 1)
            {
                this.Scale(this.Source().mgx());
            }

            this.Apply(a);
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }

        this.Source().mgt();
    }

    /// <summary>
    /// Same steps as RunSingleOp, except that the operand goes to Transform.
    /// </summary>
    public void RunScaledOp()
    {
        this.BeginOperation();
        if (this.validator.HasAny())
        {
            double a = this.Source().mgx();
            if (this.Source().mgr() == 1)
            {
                this.Scale(this.Source().mgx());
            }

            this.Transform(a);
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }

        this.Source().mgt();
    }

    /// <summary>
    /// These operators read no operands; each calls one or two hooks with fixed arguments, then
    /// Source().mgt().
    /// </summary>
    public void RunDelayedPush()
    {
        this.PushSlot(0);
        this.Source().mgt();
    }

    public void RunFlagOnOp()
    {
        this.SetFlag(true);
        this.Source().mgt();
    }

    public void RunFlagOffOp()
    {
        this.SetFlag(false);
        this.Source().mgt();
    }

    public void RunJumpZero()
    {
        this.JumpTo(0);
        this.Source().mgt();
    }

    public void RunModeOn()
    {
        this.SetMode(true);
        this.Source().mgt();
    }

    /// <summary>
    /// JumpTo(2) runs before PushSlot(0); RunPushSequence calls PushSlot(6) first and JumpTo(0)
    /// second.
    /// </summary>
    public void RunJumpSequence()
    {
        this.JumpTo(2);
        this.PushSlot(0);
        this.Source().mgt();
    }

    public void RunPushSequence()
    {
        this.PushSlot(6);
        this.JumpTo(0);
        this.Source().mgt();
    }

    public void RunModeOff()
    {
        this.SetMode(false);
        this.Source().mgt();
    }

    /// <summary>
    /// Reads operands in pairs and discards them: the first pair only if the validator sees two,
    /// then more pairs while mgr() reports two or more. If mgr() then reports 1, that value goes to
    /// Scale. For example, with three values, provided each mgx() call lowers mgr() by one, one
    /// pair is consumed and the third value is scaled.
    /// </summary>
    public void RunSumOp()
    {
        if (this.validator.HasAtLeastTwo())
        {
            this.Source().mgx();
            this.Source().mgx();
            while (this.Source().mgr() >= 2)
            {
                this.Source().mgx();
                this.Source().mgx();
            }
        }

        if (this.Source().mgr() == 1)
        {
            this.Scale(this.Source().mgx());
        }

        this.Source().mgt();
    }

    /// <summary>
    /// Same steps as RunSumOp; no result is formed from the pairs read.
    /// </summary>
    public void RunProductOp()
    {
        if (this.validator.HasAtLeastTwo())
        {
            this.Source().mgx();
            this.Source().mgx();
            while (this.Source().mgr() >= 2)
            {
                this.Source().mgx();
                this.Source().mgx();
            }
        }

        if (this.Source().mgr() == 1)
        {
            this.Scale(this.Source().mgx());
        }

        this.Source().mgt();
    }

    /// <summary>
    /// Like RunSumOp, but stepCount grows by one for each pair read, so three pairs add 3.
    /// </summary>
    public void RunCountSum()
    {
        if (this.validator.HasAtLeastTwo())
        {
            this.Source().mgx();
            this.Source().mgx();
            this.stepCount++;
            while (this.Source().mgr() >= 2)
            {
                this.Source().mgx();
                this.Source().mgx();
                this.stepCount++;
            }
        }

        if (this.Source().mgr() == 1)
        {
            this.Scale(this.Source().mgx());
        }

        this.Source().mgt();
    }

    /// <summary>
    /// Counts pairs into stepCount the same way as RunCountSum.
    /// </summary>
    public void RunCountProduct()
    {
        if (this.validator.HasAtLeastTwo())
        {
            this.Source().mgx();
            this.Source().mgx();
            this.stepCount++;
            while (this.Source().mgr() >= 2)
            {
                this.Source().mgx();
                this.Source().mgx();
                this.stepCount++;
            }
        }

        if (this.Source().mgr() == 1)
        {
            this.Scale(this.Source().mgx());
        }

        this.Source().mgt();
    }

    /// <summary>
    /// Reads pairs while mgr() is above 1, with no validator check, adding one to stepCount per
    /// pair. It then scales a single leftover value and calls mgt().
    /// </summary>
    public void RunShiftLeft()
    {
        while (this.Source().mgr() > 1)
        {
            this.Source().mgx();
            this.Source().mgx();
            this.stepCount++;
        }

        if (this.Source().mgr() == 1)
        {
            this.Scale(this.Source().mgx());
        }

        this.Source().mgt();
        // Addition binds tighter than the shift, so this is stepCount divided by 8 and rounded up:
        // stepCount 9 gives 16 >> 3 = 2, and 8 gives 1. The count includes pairs added by earlier
        // operators.
        this.Source().mgu(this.stepCount + 7 >> 3);
    }

    /// <summary>
    /// Same steps and the same value to mgu as RunShiftLeft.
    /// </summary>
    public void RunShiftRight()
    {
        while (this.Source().mgr() > 1)
        {
            this.Source().mgx();
            this.Source().mgx();
            this.stepCount++;
        }

        if (this.Source().mgr() == 1)
        {
            this.Scale(this.Source().mgx());
        }

        this.Source().mgt();
        this.Source().mgu(this.stepCount + 7 >> 3);
    }

    public void RunNoOp()
    {
        this.Source().mgt();
    }

    /// <summary>
    /// Hands back MathOps.Abs of the single operand. With no operand it reports through Target().
    /// This operator and the arithmetic ones below never call mgt().
    /// </summary>
    public void RunSqrtOp()
    {
        if (this.validator.HasAny())
        {
            double a = this.Source().mgx();
            this.Source().mgu(MathOps.Abs(a));
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    /// <summary>
    /// Reads a first, then a second value, and hands back MathOps.Add(second, a); the siblings
    /// below use the same argument order.
    /// </summary>
    public void RunPowerOp()
    {
        if (this.validator.HasAtLeastTwo())
        {
            double a = this.Source().mgx();
            double b = MathOps.Add(this.Source().mgx(), a);
            this.Source().mgu(b);
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    /// <summary>
    /// The first value read is the subtrahend: reading 2 and then 10 hands back Subtract(10, 2).
    /// </summary>
    public void RunLogOp()
    {
        if (this.validator.HasAtLeastTwo())
        {
            double a = this.Source().mgx();
            double b = MathOps.Subtract(this.Source().mgx(), a);
            this.Source().mgu(b);
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    /// <summary>
    /// The first value read is the divisor: reading 4 and then 12 hands back Divide(12, 4).
    /// </summary>
    public void RunAtan2Op()
    {
        if (this.validator.HasAtLeastTwo())
        {
            double a = this.Source().mgx();
            double b = MathOps.Divide(this.Source().mgx(), a);
            this.Source().mgu(b);
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    public void RunSinOp()
    {
        if (this.validator.HasAny())
        {
            // Hands back MathOps.Negate of the single operand.
            double a = MathOps.Negate(this.Source().mgx());
            this.Source().mgu(a);
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    /// <summary>
    /// Random method.
    /// </summary>
    public void RunRandomOp()
    {
        if (this.random == null)
        {
            this.random = new Random();
        }

        // NextDouble returns a value from 0 up to but not including 1, and the loop draws again on
        // exactly 0, so the value passed to mgu lies strictly between 0 and 1. No operand is read
        // and no validator check is made.
        double a = 0;
        while (a == 0)
        {
            a = this.random.NextDouble();
        }

        this.Source().mgu(a);
    }

    public void RunHypotOp()
    {
        if (this.validator.HasAtLeastTwo())
        {
            double a = this.Source().mgx();
            // Hands back MathOps.Multiply of the two values, with the second value read as the
            // first argument.
            double b = MathOps.Multiply(this.Source().mgx(), a);
            this.Source().mgu(b);
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    public void RunCosOp()
    {
        if (this.validator.HasAny())
        {
            // Hands back MathOps.SquareRoot of the single operand.
            double a = MathOps.SquareRoot(this.Source().mgx());
            this.Source().mgu(a);
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    /// <summary>
    /// Pop
    /// </summary>
    public void RunPeekOp()
    {
        // Reads one value and discards it; nothing is handed back.
        double a = this.Source().mgx();
    }

    /// <summary>
    /// Exchange
    /// </summary>
    public void RunDuplicatePair()
    {
        // Hands the two values back in the order they were read: a first, then b.
        double a = this.Source().mgx();
        double b = this.Source().mgx();
        this.Source().mgu(a);
        this.Source().mgu(b);
    }

    /// <summary>
    /// Index
    /// </summary>
    public void RunPickOp()
    {
        // The index is truncated toward zero and must lie between 0 and one less than mgr().
        // Otherwise only 0 is handed back and no other value is touched.
        long a = (long)(this.Source().mgx());
        if (a >= 0 && a < this.Source().mgr())
        {
            // After buffering, stack[b - 1] holds the first value read, and b - 1 - a counts a
            // places down from it. With b = 4 and a = 1 the copy comes from stack[2]. All b values
            // are handed back from index 0 upward before the copy.
            int b = this.ReadStackIntoBuffer();
            double c = this.stack[(int)(b - 1 - a)];
            for (int d = 0; d < b; d++)
            {
                this.Source().mgu(this.stack[d]);
            }

            this.Source().mgu(c);
        }
        else
        {
            this.Source().mgu(0);
        }
    }

    /// <summary>
    /// Roll
    /// </summary>
    public void RunRollOp()
    {
        // a is the shift and n the window size, both truncated toward zero. The roll runs only
        // when n is from 1 up to mgr(); otherwise the two values are just consumed.
        long a = (long)(this.Source().mgx());
        long n = (long)(this.Source().mgx());
        if (n > 0 && n <= this.Source().mgr())
        {
            // The C# remainder keeps the sign of a, so the shift stays strictly between -n and n:
            // a = 7 with n = 3 gives 1, and a = -4 with n = 3 gives -1.
            a = a % n;
            int b = this.ReadStackIntoBuffer();
            // c + 1 equals b - n, the buffer index where the window starts; the loop below hands
            // back entries with indices under c.
            long c = b - 1 - n;
            for (long j = 0; j < c; j++)
            {
                this.Source().mgu(this.stack[(int)j]);
            }

            // With a negative shift, the window entries after its first |a| are handed back first,
            // then those first |a|. With a positive shift the last a entries go first, then the
            // rest from c + 1. With b = 6, n = 3 and a = 1, the window indices 3 to 5 go back as
            // 5, 3, 4.
            if (a < 0)
            {
                for (long i = c + (int)(Math.Abs(a)) + 1; i < b; i++)
                {
                    this.Source().mgu(this.stack[(int)i]);
                }

                for (long i = c + 1; i < c + (int)(Math.Abs(a)) + 1; i++)
                {
                    this.Source().mgu(this.stack[(int)i]);
                }
            }
            else
            {
                for (long i = b - a; i < b; i++)
                {
                    this.Source().mgu(this.stack[(int)i]);
                }

                for (long i = c + 1; i < b - a; i++)
                {
                    this.Source().mgu(this.stack[(int)i]);
                }
            }
        }
    }

    /// <summary>
    /// Dup
    /// </summary>
    public void RunDuplicateTop()
    {
        // Reads one value and hands it back twice.
        double a = this.Source().mgx();
        this.Source().mgu(a);
        this.Source().mgu(a);
    }

    /// <summary>
    /// Put
    /// </summary>
    public void RunStoreMemory()
    {
        // The address is read first and truncated toward zero, so -0.5 addresses slot 0. An
        // address outside 0 to 31 still consumes both values but stores nothing.
        if (this.validator.HasAny())
        {
            int a = (int)(this.Source().mgx());
            double b = this.Source().mgx();
            if (a >= 0 && a < this.memory.Length)
            {
                this.memory[a] = b;
            }
        }
    }

    /// <summary>
    /// Get
    /// </summary>
    public void RunLoadMemory()
    {
        // An address outside the memory range hands back 0 instead of failing.
        if (this.validator.HasAny())
        {
            int a = (int)(this.Source().mgx());
            if (a >= 0 && a < this.memory.Length)
            {
                this.Source().mgu(this.memory[a]);
            }
            else
            {
                this.Source().mgu(0);
            }
        }
    }

    /// <summary>
    /// And (Logical and)
    /// </summary>
    public void RunAndOp()
    {
        // Hands back 1 only when both values are nonzero, otherwise 0. NaN counts as nonzero here,
        // since NaN != 0 is true.
        if (this.validator.HasAtLeastTwo())
        {
            double a = this.Source().mgx();
            if (this.Source().mgx() != 0)
            {
                if (a != 0)
                {
                    this.Source().mgu(1);
                    return;
                }
            }

            this.Source().mgu(0);
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    /// <summary>
    /// Or (Logical or)
    /// </summary>
    public void RunOrOp()
    {
        // Hands back 1 when either value is nonzero, NaN included, and 0 only when both equal
        // zero.
        if (this.validator.HasAtLeastTwo())
        {
            double a = this.Source().mgx();
            if (this.Source().mgx() != 0 || a != 0)
            {
                this.Source().mgu(1);
            }
            else
            {
                this.Source().mgu(0);
            }
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    /// <summary>
    /// logical not
    /// </summary>
    public void RunNotOp()
    {
        // Exactly 0, or -0.0, gives 1; any other value, NaN included, gives 0.
        if (this.validator.HasAny())
        {
            if (this.Source().mgx() == 0)
            {
                this.Source().mgu(1);
            }
            else
            {
                this.Source().mgu(0);
            }
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    /// <summary>
    /// Eq equality test
    /// </summary>
    public void RunEqualOp()
    {
        // Uses exact floating-point equality, so values that differ only in the last bit give 0.
        // NaN never equals itself, so a NaN operand gives 0.
        if (this.validator.HasAtLeastTwo())
        {
            double a = this.Source().mgx();
            if (this.Source().mgx() == a)
            {
                this.Source().mgu(1);
            }
            else
            {
                this.Source().mgu(0);
            }
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    public void RunClampOp()
    {
        // Reads four operands as a, b, c, d and hands back d when b <= a, otherwise c. Reading 5,
        // 3, 10, 20 gives 20. A NaN in a or b makes the comparison false and hands back c.
        if (this.validator.HasAtLeast(4))
        {
            double a = this.Source().mgx();
            double b = this.Source().mgx();
            double c = this.Source().mgx();
            double d = this.Source().mgx();
            if (b <= a)
            {
                this.Source().mgu(d);
            }
            else
            {
                this.Source().mgu(c);
            }
        }
        else
        {
            this.Target().fdt(StringDecoder.GetString(1905215127));
        }
    }

    /// <summary>
    /// Has no effect at all; unlike RunNoOp it does not call mgt().
    /// </summary>
    public void RunNop()
    {
    }

    /// <summary>
    /// The run methods above call these hooks with the operand values they read, or with the fixed
    /// slot, jump, flag and mode arguments shown.
    /// </summary>
    public abstract void BeginOperation();
    protected abstract void Scale(double a);
    protected abstract void EndOperation();
    protected abstract void Configure(int a, int b, double c, double d);
    protected abstract void Combine(double a, double b);
    protected abstract void Apply(double a);
    protected abstract void Transform(double a);
    public abstract void PushSlot(int a);
    protected abstract void SetFlag(bool a);
    public abstract void JumpTo(int a);
    public abstract void Halt();
    public abstract void SetMode(bool a);
    public abstract void Invert();
    public abstract void Square();
    public abstract void Sign();
    public abstract void Floor();
    public abstract void Round();
    public abstract void Swap();
    public abstract void Pop();
    protected abstract void SelectSlot(int a);
    /// <summary>
    /// Moves every available value into the scratch buffer and returns how many there were. Each
    /// value goes to index mgr() - 1 as it stands at that moment, so the first value read lands at
    /// the highest index; provided each mgx() lowers mgr() by one, three values fill stack[2],
    /// stack[1] and stack[0] in turn. Callers then hand the values back with mgu.
    /// </summary>
    protected int ReadStackIntoBuffer()
    {
        int a = this.Source().mgr();
        if (a > this.stack.Length)
        {
            // A count above the current length gets a new array of exactly that size; the old
            // contents are not needed, because every slot up to the count is rewritten below.
            this.stack = new double[a];
        }

        while (this.Source().mgr() > 0)
        {
            int b = (int)this.Source().mgr();
            this.stack[b - 1] = this.Source().mgx();
        }

        return a;
    }
}
