/*
 * Lookup between unsigned keys and integer positions, with a range read and writes for several
 * value types.
 */
using System;
using System.Collections.Generic;
interface IIndexTable : IIndexTable2
{
    global::System.Int32 IndexOf(global::System.UInt32 p0);
    global::System.UInt32 GetValue(global::System.Int32 p0);
    global::System.Collections.Generic.List<global::System.UInt32> GetValueRange(global::System.Int32 p0);
    /// <summary>
    /// Overload resolution picks by the static type of the second argument: SetValue(k, 5) binds to
    /// Int32, SetValue(k, 5u) to UInt32, SetValue(k, 'a') to Char, and SetValue(k, 5L) to Int64.
    /// </summary>
    void SetValue(global::System.UInt32 p0, global::System.Int32 p1);
    void SetValue(global::System.UInt32 p0, global::System.UInt32 p1);
    void SetValue(global::System.UInt32 p0, global::System.Char p1);
    void SetValue(global::System.UInt32 p0, global::System.Int64 p1);
}
