/*
 * Hands out cache handles over one lazily created StyleKeyTable. Acquire is synchronized, so only
 * the caller that creates the table runs Initialize while the others wait.
 */
using System;
using System.Dynamic;
using System.Security.Cryptography;
using GalnoRas.Editor;

internal static partial class SingletonProvider
{
    private static StyleKeyTable table;

    /// <summary>
    /// Each thread sees its own copy, starting as null.
    /// </summary>
    [ThreadStatic()] private static System.IO.Stream threadStream;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public static CacheHandle Acquire()
    {
        bool created = false;

        if (table == null) { table = new StyleKeyTable(); created = true; }

        CacheHandle handle = new CacheHandle(table);
        if (created) { Initialize(handle); }
        return handle;
    }
}
