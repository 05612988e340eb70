/*
 * Records a marker's integer kind, index and long size.
 */
using System;

internal sealed class MarkerInfo
{
    public int Kind;

    public int Index;

    public long Size;
}
