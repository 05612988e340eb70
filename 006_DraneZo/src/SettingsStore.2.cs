/*
 * Every member forwards its work to the dispatcher returned by Runtime2's long-named accessor,
 * passing Runtime2.bpzx(), a fixed string and an argument array. hequ serves calls with no result,
 * and heuv serves those that return one, cast to the declared type. Instance members put this
 * first in the array. Construction runs LoadState to fill provider, first, second and entries,
 * then Initialize. Before any of that, the static constructor makes one dispatcher call.
 */
using System.Collections.Generic;

internal sealed class SettingsStore
{
    /// <summary>
    /// GetInstance returns this field as is, which is null until something assigns it.
    /// </summary>
    internal static SettingsStore Instance;

    private pqc provider;
    private string name;
    private string value;
    private int first;
    private int second;
    private readonly List<string> entries;

    static SettingsStore()
    {
        Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "`7EDce^W3X", null);
    }

    public SettingsStore()
    {
        // This call must stay in the constructor, because C# lets the readonly entries field be
        // passed by ref only there.
        LoadState(ref provider, ref first, ref second, ref entries);
        Initialize();
    }

    public static SettingsStore GetInstance()
    {
        return Instance;
    }

    private static void Register(
        SettingsStore a)
    {
        object[] arguments = new object[1];
        arguments[0] = a;
        Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "\"kM/Ne^W3X", arguments);
    }

    internal bool Matches(
        string a,
        string b)
    {
        object[] arguments = new object[3];
        arguments[0] = this;
        arguments[1] = a;
        arguments[2] = b;
        // heuv's result is cast to the return type. Unboxing casts such as bool and decimal throw
        // on null or on another boxed type, while reference casts like vwe or string throw only on
        // a wrong type.
        return (bool)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "9@hS?e^W3Y", arguments);
    }

    internal static vwe CreateDefault()
    {
        return (vwe)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "s45ZIe^W3a", (object[])null);
    }

    internal static bool IsEnabled()
    {
        return (bool)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "l.4>3e^W3^", (object[])null);
    }

    internal static vwe CreateFrom(
        DocumentOption a)
    {
        object[] arguments = new object[1];
        arguments[0] = a;
        return (vwe)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "En8^fe^W3^", arguments);
    }

    internal static vwe Resolve()
    {
        return (vwe)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "@+NfTe^W3a", (object[])null);
    }

    internal static void Reset()
    {
        Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "P1J+1e^W3X", null);
    }

    internal decimal GetTotal()
    {
        object[] arguments = new object[1];
        arguments[0] = this;
        return (decimal)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "0@nV#e^W3_", arguments);
    }

    internal decimal GetAverage()
    {
        object[] arguments = new object[1];
        arguments[0] = this;
        return (decimal)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "kgn52e^W3]", arguments);
    }

    internal void Refresh()
    {
        object[] arguments = new object[1];
        arguments[0] = this;
        Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "1\"Oh%e^W32", arguments);
    }

    private static bool IsSupported(
        kds a)
    {
        object[] arguments = new object[1];
        arguments[0] = a;
        return (bool)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "^=Lc]e^W3J", arguments);
    }

    internal string GetLabel()
    {
        object[] arguments = new object[1];
        arguments[0] = this;
        return (string)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), ">1V0Ne^W3K", arguments);
    }

    internal bdw GetResult()
    {
        object[] arguments = new object[1];
        arguments[0] = this;
        return (bdw)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "mFKb7e^W3I", arguments);
    }

    internal static void Flush()
    {
        Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "8Cl8<e^W3X", null);
    }

    private static void LoadState(
        ref pqc a,
        ref int b,
        ref int c,
        ref List<string> d)
    {
        // The ref values are boxed into the array so the dispatcher can replace them. The finally
        // block copies the elements back even when the call throws, and the int slots must still
        // hold boxed ints for the unboxing to succeed.
        object[] arguments = new object[4];
        arguments[0] = a;
        arguments[1] = b;
        arguments[2] = c;
        arguments[3] = d;
        try
        {
            Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "LXsr&e^W3?", arguments);
        }
        finally
        {
            a = (pqc)arguments[0];
            b = (int)arguments[1];
            c = (int)arguments[2];
            d = (List<string>)arguments[3];
        }
    }

    private void Initialize()
    {
        // Runs after LoadState, so the dispatcher sees the fields LoadState filled.
        object[] arguments = new object[1];
        arguments[0] = this;
        Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "R+Ba7e^W3*", arguments);
    }
}
