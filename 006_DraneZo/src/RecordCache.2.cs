/*
 * Exposes an IMeasureSet whose accessors and setters are carried out by a script engine. Each call
 * fetches the engine and a resource stream and runs or evaluates an entry chosen by a fixed key
 * string, passing this and any arguments. Only GetAmount and GetStamp read fields directly in C#;
 * each returns the first slot and resets it under its own lock. Type initialization runs one
 * entry. Construction is private: it fills six fields through InitializeFields and then runs
 * Initialize. LoadInstance is the way to obtain an instance.
 */
using System;

internal sealed class RecordCache : IMeasureSet
{
    private static readonly IMeasureSet sharedInstance;
    
    private decimal[] amounts;
    
    private Slot<long> stamps;
    
    /// <summary>
    /// stampLock and amountLock guard GetStamp and GetAmount separately, so those two
    /// read-and-reset calls never wait on each other. Like ticksLock, they are assigned only
    /// through InitializeFields in the constructor, which readonly permits for ref arguments there.
    /// </summary>
    private readonly System.Object stampLock;
    
    private readonly System.Object amountLock;
    
    private Slot<long> ticks;
    
    private readonly System.Object ticksLock;
    
    [System.Runtime.CompilerServices.DecimalConstant((Byte)0, (Byte)0, (UInt32)0U, (UInt32)0U, (UInt32)100U)]
    private static readonly DecimalValue hundred;
    
    private Slot<long> offsets;
    
    private Slot<long> sizes;
    
    private Slot<int> counts;
    
    private object state;
    
    private object value;
    
    private Slot<long> indices;
    
    private object tag;
    
    private Slot<long> limits;
    
    private object owner;
    
    private RecordCache()
    {
        // InitializeFields runs first, so when Initialize passes this to its entry, the six fields
        // already hold what the first entry left in its argument array.
        InitializeFields(ref this.amounts, ref this.stamps, ref this.stampLock, ref this.amountLock, ref this.ticks, ref this.ticksLock);
        Initialize();
    }
    
    static RecordCache()
    {
        // The static constructor runs once, before the type is first used. If the script throws,
        // the type fails with TypeInitializationException for the rest of the application domain.
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "IE07B`Pff1", null);
    }
    
    public static IMeasureSet LoadInstance()
    {
        // The evaluated object is cast to IMeasureSet, so a non-matching object throws
        // InvalidCastException and null passes through unchanged.
        return (IMeasureSet) ScriptHost3.GetEngine().Evaluate(ScriptHost3.GetResourceStream(), "_oK[3`Pff2", null);
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public long[] GetTicks()
    {
        // Each getter follows this shape: Evaluate receives this as its only argument, and the
        // returned object is cast to the declared type.
        return (long[]) (ScriptHost3.GetEngine().Evaluate(ScriptHost3.GetResourceStream(), "OiPAV`Pff2", new object[]{this}));
    }
    
    private void SetTicks(long[] newTicks)
    {
        // Each setter follows this shape: Execute receives this and the new value, and returns
        // nothing.
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "a2c*7`Pff@", new object[]{this, newTicks});
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public long[] GetOffsets()
    {
        return (long[]) (ScriptHost3.GetEngine().Evaluate(ScriptHost3.GetResourceStream(), "HH3q?`Pff2", new object[]{this}));
    }
    
    private void SetOffsets(long[] newOffsets)
    {
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "U;t0g`Pff@", new object[]{this, newOffsets});
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public int[] GetCounts()
    {
        return (int[]) (ScriptHost3.GetEngine().Evaluate(ScriptHost3.GetResourceStream(), "TZ=se`Pff>", new object[]{this}));
    }
    
    private void SetCounts(int[] newCounts)
    {
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), ",KI^=`Pff>", new object[]{this, newCounts});
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public System.Object GetState()
    {
        return ScriptHost3.GetEngine().Evaluate(ScriptHost3.GetResourceStream(), "rl;pn`Pff;", new object[]{this});
    }
    
    private void SetState(System.Object newState)
    {
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "6cHs[`Pff(", new object[]{this, newState});
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public System.Object GetValue()
    {
        return ScriptHost3.GetEngine().Evaluate(ScriptHost3.GetResourceStream(), "W5ZZk`Pff'", new object[]{this});
    }
    
    private void SetValue(System.Object newValue)
    {
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "$H9p\"`Pff(", new object[]{this, newValue});
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public long[] GetSizes()
    {
        return (long[]) (ScriptHost3.GetEngine().Evaluate(ScriptHost3.GetResourceStream(), "kJtKW`Pff?", new object[]{this}));
    }
    
    private void SetSizes(long[] newSizes)
    {
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "!QW*p`Pff@", new object[]{this, newSizes});
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public System.Object GetTag()
    {
        return ScriptHost3.GetEngine().Evaluate(ScriptHost3.GetResourceStream(), "%E66%`Pff'", new object[]{this});
    }
    
    private void SetTag(System.Object newTag)
    {
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "e]#GC`Pff%", new object[]{this, newTag});
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public long[] GetIndices()
    {
        return (long[]) (ScriptHost3.GetEngine().Evaluate(ScriptHost3.GetResourceStream(), "9ZP&f`Pff?", new object[]{this}));
    }
    
    private void SetIndices(long[] newIndices)
    {
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "grI=L`Pff=", new object[]{this, newIndices});
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public System.Object GetOwner()
    {
        return ScriptHost3.GetEngine().Evaluate(ScriptHost3.GetResourceStream(), "k/G6T`Pff(", new object[]{this});
    }
    
    private void SetOwner(System.Object newOwner)
    {
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "Pf:PW`Pff%", new object[]{this, newOwner});
    }
    
    private long GetLimit()
    {
        // The result is unboxed to long, so the entry must return a boxed long; a boxed int would
        // throw InvalidCastException.
        return (long) ScriptHost3.GetEngine().Evaluate(ScriptHost3.GetResourceStream(), "35reP`Pff&", new object[]{this});
    }
    
    private void SetLimit(long limit)
    {
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "!l`'o`Pff#", new object[]{this, limit});
    }
    
    public void SetAmount(decimal amount)
    {
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "!l`'o`Pff$", new object[]{this, amount});
    }
    
    public void SetStamp(long stamp)
    {
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "^W\"+-`Pff$", new object[]{this, stamp});
    }
    
    public void SetStamp(long stamp, bool flag)
    {
        // This overload sends the flag as a third argument, after this and the stamp.
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "QGpbY`Pff!", new object[]{this, stamp, flag});
    }
    
    public void SetAmount(decimal amount, bool flag)
    {
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "D8jE0`Pff/", new object[]{this, amount, flag});
    }
    
    public decimal GetAmount()
    {
        decimal result;
        
        result = default(decimal);
        
        // The amount is read and reset in one locked step. If the slot holds 5, the first call
        // returns 5 and a second call returns 0 unless something stored a new amount in between.
        lock (amountLock)
        {
            result = amounts[0];
            amounts[0] = default(decimal);
        }
        
        return result;
    }
    
    public long GetStamp()
    {
        long result;
        
        result = 0L;
        
        lock (stampLock)
        {
            // Same read-and-reset as GetAmount, done under stampLock, with the reset written
            // through a second GetValues call.
            result = stamps.GetValues()[0];
            stamps.GetValues()[0] = 0L;
        }
        
        return result;
    }

    private static void InitializeFields(ref decimal[] amountValues, ref Slot<long> stampValues, ref object stampSync, ref object amountSync, ref Slot<long> tickValues, ref object tickSync)
    {
        // The array carries the current field values into the entry, which may replace elements.
        // The finally block copies the array back to the ref parameters even if Execute throws.
        object[] args = new object[]{amountValues, stampValues, stampSync, amountSync, tickValues, tickSync};
        ScriptEngine engine = ScriptHost3.GetEngine();
        System.IO.Stream stream = ScriptHost3.GetResourceStream();
        
        try
        {
            engine.Execute(stream, "43,7U`Pff5", args);
        }
        finally
        {
            amountValues = (decimal[]) args[0];
            stampValues = (Slot<long>) args[1];
            stampSync = args[2];
            amountSync = args[3];
            tickValues = (Slot<long>) args[4];
            tickSync = args[5];
        }
    }
    
    private void Initialize()
    {
        // Only the instance itself is passed, so any further setup happens inside the entry.
        ScriptHost3.GetEngine().Execute(ScriptHost3.GetResourceStream(), "S]AXb`Pff3", new object[]{this});
    }
}
