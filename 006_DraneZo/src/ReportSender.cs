/*
 * Passes two strings and the sender to a script engine call chosen by a fixed string, and exposes
 * static minimum and maximum decimals from dfo.GetInstance().
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

#pragma warning disable CA1707
#pragma warning disable CA2211
#nullable enable

[PortingNote]
internal sealed class ReportSender
{
    public void Notify(string first, string second) => ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), "!Pu[j`Pffd", new object[3]
    {
        this,
        (object) first,
        (object) second
    });

    public static decimal GetMinValue() => dfo.GetInstance().bavy();

    public static decimal GetMaxValue() => dfo.GetInstance().bavz();
}
