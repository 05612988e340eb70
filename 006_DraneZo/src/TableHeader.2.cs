/*
 * Mutable header fields: version, length, flags, offset, size, an index list and a value array.
 */
using System;
using System.Collections.Generic;
internal sealed class TableHeader
{
    #region Internals

    public int Version;
    public long Length;
    public int Flags;
    public List<int> Indices;
    public int[] Values;
    public long Offset;
    public long Size;

    #endregion
}
