/*
 * Reads counts, totals and flags as arrays, and a tag and a source as objects. It sets or takes a
 * decimal amount and a long count, and each setter has an overload with a notify flag.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IValueStore
{
    long[] ReadCounts();

    long[] ReadTotals();

    int[] ReadFlags();

    object ReadTag();

    object ReadSource();

    void SetAmount(decimal amount);

    void SetCount(long count);

    void SetCount(long count, bool notify);

    void SetAmount(decimal amount, bool notify);

    decimal TakeAmount();

    long TakeCount();
}
