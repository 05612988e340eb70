/*
 * Drains a queue of filter settings and decompresses the data once, under a shared lock, for each
 * filter whose name matches a looked-up string.
 */
using System.Collections.Generic;

internal static class StreamFilter2
{
    private static object syncRoot = new object();

    public static byte[] ApplyFilters(byte[] data, Queue<SettingsBag> filters)
    {
        byte[] result = data;
        // The caller's queue is left empty, and non-matching filters are simply discarded.
        while (filters.Count != 0)
        {
            if (filters.Dequeue().Name == StringTable5.Lookup(-845089248))
            {
                lock (syncRoot)
                {
                    result = DeflateHelper.Decompress(result);
                }
            }
        }
        return result;
    }
}
