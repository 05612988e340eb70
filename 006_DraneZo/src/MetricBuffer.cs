using System.Runtime;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Dynamic;


/// <summary>
/// Holds metric values behind the IValueBag interface. Almost every accessor and setter hands this
/// instance and its arguments to the invocation helper, with a key read from the code stream.
/// TakeAmount and TakeCount are the exceptions: they work on the fields directly, under the lock
/// objects. Those arrays and locks are created by InitializeBuffers, which the constructor runs
/// before Initialize.
/// </summary>
internal sealed class MetricBuffer : IValueBag
{
    /// <summary>
    /// Static slot typed as the interface; nothing shown in this class reads or writes it.
    /// </summary>
    private static IValueBag sharedInstance;
    
    private decimal[] amounts;
    
    private ArrayBox<long> counts;
    
    private object countsLock;
    
    private object amountsLock;
    
    private ArrayBox<long> totals;
    
    private object totalsLock;
    /// <summary>
    /// The DecimalConstant arguments (scale 0, low word 100) give the decimal value 100.
    /// </summary>
    [System.Runtime.CompilerServices.DecimalConstant(0, 0, ((uint)(0)), ((uint)(0)), ((uint)(100)))]
    private static readonly DecimalHolder hundredConstant;
    
    private ArrayBox<long> countValues;
    
    private ArrayBox<long> totalValues;
    
    private ArrayBox<int> flagValues;
    
    private object tag;
    
    private object source;

    private ArrayBox<long> weightValues;

    private object target;

    private ArrayBox<long> boundValues;

    private object anchor;
    
    /// <summary>
    /// The constructor is private, so outside code gets instances through Create. InitializeBuffers
    /// must run first so that amounts, counts and their locks exist before Initialize or either
    /// Take method touches them.
    /// </summary>
    private MetricBuffer()
    {
        InitializeBuffers(ref amounts, ref counts, ref countsLock, ref amountsLock, ref totals, ref totalsLock);
        Initialize();
    }

    /// <summary>
    /// Runs one helper call with no arguments, once per type, before the first use of MetricBuffer.
    /// </summary>
    static MetricBuffer()
    {
        AssemblyHost.GetInvocationHelper().Run(AssemblyHost.GetCodeStream(), "O<Z)\"+<_pY", null);
    }
    
    /// <summary>
    /// Returns whatever the helper evaluates, cast to IValueBag; the cast throws if the result is
    /// of another type.
    /// </summary>
    public static IValueBag Create()
    {
        return ((IValueBag)(AssemblyHost.GetInvocationHelper().Evaluate(AssemblyHost.GetCodeStream(), "hBO?p+<_pY", null)));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public long[] ReadCounts()
    {
        return ((long[])(AssemblyHost.GetInvocationHelper().Evaluate(AssemblyHost.GetCodeStream(), "V'@<7+<_pX", new object[] {this})));
    }
    
    private void WriteCounts(long[] a)
    {
        object[] ls = new object[] {this, a};
        AssemblyHost.GetInvocationHelper().Run(AssemblyHost.GetCodeStream(), "'-ehO+<_p^", ls);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public long[] ReadTotals()
    {
        return ((long[])(AssemblyHost.GetInvocationHelper().Evaluate(AssemblyHost.GetCodeStream(), "a<N#Z+<_pX", new object[] {this})));
    }
    
    private void WriteTotals(long[] a)
    {
        object[] ls = new object[] {this, a};
        AssemblyHost.GetInvocationHelper().Run(AssemblyHost.GetCodeStream(), "YTkJB+<_p^", ls);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int[] ReadFlags()
    {
        return ((int[])(AssemblyHost.GetInvocationHelper().Evaluate(AssemblyHost.GetCodeStream(), "Zm-nF+<_p\\", new object[] {this})));
    }
    
    private void WriteFlags(int[] a)
    {
        object[] ls = new object[] {this, a};
        AssemblyHost.GetInvocationHelper().Run(AssemblyHost.GetCodeStream(), "2'XFq+<_p[", ls);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public object ReadTag()
    {
        return AssemblyHost.GetInvocationHelper().Evaluate(AssemblyHost.GetCodeStream(), "[3I\"G+<_p[", new object[] {this});
    }
    
    private void WriteTag(object a)
    {
        object[] ls = new object[] {this, a};
        AssemblyHost.GetInvocationHelper().Run(AssemblyHost.GetCodeStream(), "c6FY`+<_pb", ls);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public object ReadSource()
    {
        return AssemblyHost.GetInvocationHelper().Evaluate(AssemblyHost.GetCodeStream(), "cm'kb+<_p[", new object[] {this});
    }
    
    private void WriteSource(object a)
    {
        object[] ls = new object[] {this, a};
        AssemblyHost.GetInvocationHelper().Run(AssemblyHost.GetCodeStream(), "(F(7S+<_pa", ls);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public long[] ReadWeights()
    {
        return ((long[])(AssemblyHost.GetInvocationHelper().Evaluate(AssemblyHost.GetCodeStream(), "F!E\"Z+<_pW", new object[] {this})));
    }
    
    private void WriteWeights(long[] a)
    {
        object[] ls = new object[] {this, a};
        AssemblyHost.GetInvocationHelper().Run(AssemblyHost.GetCodeStream(), "eKZCg+<_p^", ls);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public object ReadTarget()
    {
        return AssemblyHost.GetInvocationHelper().Evaluate(AssemblyHost.GetCodeStream(), "F!E\"Z+<_pb", new object[] {this});
    }
    
    private void WriteTarget(object a)
    {
        object[] ls = new object[] {this, a};
        AssemblyHost.GetInvocationHelper().Run(AssemblyHost.GetCodeStream(), "=<f.?+<_pa", ls);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public long[] ReadBounds()
    {
        return ((long[])(AssemblyHost.GetInvocationHelper().Evaluate(AssemblyHost.GetCodeStream(), "RNj.,+<_pW", new object[] {this})));
    }
    
    private void WriteBounds(long[] a)
    {
        object[] ls = new object[] {this, a};
        AssemblyHost.GetInvocationHelper().Run(AssemblyHost.GetCodeStream(), "C*P&Q+<_p]", ls);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public object ReadAnchor()
    {
        return AssemblyHost.GetInvocationHelper().Evaluate(AssemblyHost.GetCodeStream(), "Q6R_(+<_pb", new object[] {this});
    }
    
    private void WriteAnchor(object a)
    {
        object[] ls = new object[] {this, a};
        AssemblyHost.GetInvocationHelper().Run(AssemblyHost.GetCodeStream(), "R3O%++<_pa", ls);
    }
    
    private long ReadStamp()
    {
        return ((long)(AssemblyHost.GetInvocationHelper().Evaluate(AssemblyHost.GetCodeStream(), "#U:ZD+<_p`", new object[] {this})));
    }
    
    private void WriteStamp(long a)
    {
        object[] ls = new object[] {this, a};
        AssemblyHost.GetInvocationHelper().Run(AssemblyHost.GetCodeStream(), "dN^(d+<_p`", ls);
    }
    
    public void SetAmount(decimal a)
    {
        object[] ls = new object[] {this, a};
        AssemblyHost.GetInvocationHelper().Run(AssemblyHost.GetCodeStream(), "dN^(d+<_p_", ls);
    }
    
    public void SetCount(long a)
    {
        object[] ls = new object[] {this, a};
        AssemblyHost.GetInvocationHelper().Run(AssemblyHost.GetCodeStream(), "Pp7V'+<_p_", ls);
    }
    
    /// <summary>
    /// The overloads with a bool add that flag as a third element of the argument array.
    /// </summary>
    public void SetCount(long a, bool b)
    {
        object[] ls = new object[] {this, a, b};
        AssemblyHost.GetInvocationHelper().Run(AssemblyHost.GetCodeStream(), "Xs58@+<_pf", ls);
    }
    
    public void SetAmount(decimal a, bool b)
    {
        object[] ls = new object[] {this, a, b};
        AssemblyHost.GetInvocationHelper().Run(AssemblyHost.GetCodeStream(), "q]dF8+<_pd", ls);
    }
    
    /// <summary>
    /// Reads slot 0 and resets it to zero in one locked step, so two callers that both take the
    /// lock cannot each receive the same value. For example, if slot 0 holds 5, the first call
    /// returns 5 and the next returns 0.
    /// </summary>
    public decimal TakeAmount()
    {
        decimal a = default;
        lock (amountsLock)
        {
            a = amounts[0];
            amounts[0] = ((decimal)(0));
        }

        return a;
    }
    
    /// <summary>
    /// Same read-and-reset as TakeAmount, on the first element of the counts box under countsLock.
    /// </summary>
    public long TakeCount()
    {
        long a = ((long)(0));
        lock (countsLock)
        {
            a = counts.GetArray()[0];
            counts.GetArray()[0] = ((long)(0));
        }

        return a;
    }
    
    /// <summary>
    /// Packs the ref targets into an object array so the helper can replace them.
    /// </summary>
    private static void InitializeBuffers(ref decimal[] a, ref ArrayBox<long> b, ref object c, ref object d, ref ArrayBox<long> e, ref object f)
    {
        object[] ls = new object[] {a, b, c, d, e, f};
        try
        {
            AssemblyHost.GetInvocationHelper().Run(AssemblyHost.GetCodeStream(), "cm'kb+<_pU", ls);
        }
        finally
        {
            a = ((decimal[])(ls[0]));
            b = ((ArrayBox<long>)(ls[1]));
            c = ls[2];
            d = ls[3];
            e = ((ArrayBox<long>)(ls[4]));
            f = ls[5];
        }
    }
    
    private void Initialize()
    {
        AssemblyHost.GetInvocationHelper().Run(AssemblyHost.GetCodeStream(), "E[)nY+<_pS", new object[] {this});
    }
}
