/*
 * Static wrapper whose Rent and Return forward to one shared ValueHolder6 of NullableText lists;
 * any reuse behaviour comes from that holder.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal static class XrkListPool {
    private static readonly ValueHolder6<List<NullableText>> pool;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static List<NullableText> Rent() {
        return pool.GetValue();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Return(List<NullableText> a) {
        pool.SetValue(a);
    }
}
