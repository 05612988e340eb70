/*
 * Static pass-through to one shared pool field: GetSharedList returns listPool.Value(), and
 * SetSharedList hands a list to listPool.Value(list). Both methods are marked for aggressive
 * inlining.
 */
using System.Collections.Generic;

internal static class SharedListHolder
{
    private static readonly ObjectPool<List<AttributeName2>> listPool;
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static List<AttributeName2> GetSharedList()
    {
        return listPool.Value();
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static void SetSharedList(List<AttributeName2> list)
    {
        listPool.Value(list);
    }
}
