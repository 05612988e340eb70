/*
 * Declares every member of IValueStore plus array reads of weights and bounds and object reads of
 * a target and an anchor. Amounts are decimal and counts are long, and each setter has an overload
 * with a notify flag.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IValueBag
{
    long[] ReadCounts();

    long[] ReadTotals();

    int[] ReadFlags();

    long[] ReadWeights();

    object ReadTarget();

    object ReadTag();

    object ReadSource();

    long[] ReadBounds();

    object ReadAnchor();

    void SetAmount(decimal amount);

    void SetCount(long count);

    void SetCount(long count, bool notify);

    void SetAmount(decimal amount, bool notify);

    decimal TakeAmount();

    long TakeCount();
}
