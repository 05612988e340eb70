/*
 * Every method except GetInstance packs its inputs, plus the proxy itself for instance members,
 * into an object array. It then calls DynamicInvoker.btjg().aeck when nothing is returned, or aejh
 * when a value is, passing btje() and a fixed string key, and casts the result. The constructor
 * loads mode, limits and entries before Initialize runs, and the static constructor makes one
 * keyed call.
 */
using System.Collections.Generic;

internal sealed class RemoteProxy
{
    internal static RemoteProxy Instance;

    private gtr mode;

    private string firstToken;

    private string secondToken;

    private int lowerLimit;

    private int upperLimit;

    private readonly List<string> entries;

    public RemoteProxy()
    {
        // LoadState must run first so the fields hold their loaded values when Initialize receives
        // this; entries is readonly and can be passed by ref only inside the constructor.
        LoadState(ref mode, ref lowerLimit, ref upperLimit, ref entries);
        Initialize();
    }

    static RemoteProxy()
    {
        // This runs once per type, before the first instance is created or any static member is
        // used.
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "4ibIW`Pfea", null);
    }

    public static RemoteProxy GetInstance()
    {
        return Instance;
    }

    /// <summary>
    /// Instance is not assigned here; the proxy is only handed to the invoker under a key.
    /// </summary>
    private static void SetInstance(RemoteProxy proxy)
    {
        object[] arguments = new object[1]
        {
        proxy
        };

        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "A&lL(`Pfeh", arguments);
    }

    internal bool MatchNames(string first, string second)
    {
        object[] arguments = new object[3]
        {
        this,
        first,
        second
        };

        // The result is unboxed with a cast, so a null return throws NullReferenceException and a
        // non-bool one throws InvalidCastException.
        bool result = (bool)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "6-$m[`Pfef", arguments);

        return result;
    }

    internal static SignatureMode FetchConfig()
    {
        return (SignatureMode)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "]#V_*`Pfeo", null);
    }

    internal static bool HasFeature()
    {
        return (bool)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "3lf.T`Pff8", null);
    }

    internal static SignatureMode FetchConfig(CacheEntry entry)
    {
        object[] arguments = new object[1]
        {
        entry
        };

        SignatureMode result = (SignatureMode)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "l,U]Y`Pff3", arguments);

        return result;
    }

    internal static SignatureMode FetchDefaults()
    {
        return (SignatureMode)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "0uq2K`Pff7", null);
    }

    internal static void ClearCache()
    {
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "OiPAV`Pfek", null);
    }

    internal decimal GetWeight()
    {
        object[] arguments = new object[1]
        {
        this
        };

        decimal result = (decimal)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "C<+6/`Pff4", arguments);

        return result;
    }

    internal decimal GetScale()
    {
        object[] arguments = new object[1]
        {
        this
        };

        decimal result = (decimal)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "N5riQ`Pff2", arguments);

        return result;
    }

    internal void Flush()
    {
        object[] arguments = new object[1]
        {
        this
        };

        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "cH!i>`Pfg)", arguments);
    }

    private static bool IsSupported(kgw item)
    {
        object[] arguments = new object[1]
        {
        item
        };

        bool result = (bool)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "6H@!\\`Pff?", arguments);

        return result;
    }

    internal string GetLabel()
    {
        object[] arguments = new object[1]
        {
        this
        };

        string result = (string)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "F2u28`Pff@", arguments);

        return result;
    }

    internal auo GetOptions()
    {
        object[] arguments = new object[1]
        {
        this
        };

        auo result = (auo)DynamicInvoker.btjg().aejh(DynamicInvoker.btje(), "XiJ>r`Pff>", arguments);

        return result;
    }

    internal static void Shutdown()
    {
        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "g;h+J`Pfeh", null);
    }

    private static void LoadState(ref gtr stateMode, ref int lower, ref int upper, ref List<string> items)
    {
        object[] arguments = new object[4]
        {
        stateMode,
        lower,
        upper,
        items
        };

        // Boxed copies go into the array, so the invoker can only change its slots. Reading them
        // back in finally carries any written values to the caller's fields even when the call
        // throws; a null in slot 1 or 2 would fail the int unboxing.
        try
        {
            DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "]#V_*`PffT", arguments);
        }
        finally
        {
            stateMode = (gtr)arguments[0];
            lower = (int)arguments[1];
            upper = (int)arguments[2];
            items = (List<string>)arguments[3];
        }
    }

    private void Initialize()
    {
        object[] arguments = new object[1]
        {
        this
        };

        DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), ":rgJj`Pffd", arguments);
    }
}
