/*
 * Keeps the smaller of d[i] and a code packed from p and q.
 */
using System;

internal static partial class PathRelaxation
{
    private static unsafe void Relax(VertexIndex p, VertexIndex i, VertexIndex q, uint* d)
    {
        // For example, p=2 and q=5 give 2*32+5=69.
        uint v = (uint)p * 32 + (uint)q;
        *(int*)((nint)d + (nint)((uint)i * 4)) = (int)Math.Min(*(uint*)((nint)d + (nint)((uint)i * 4)), v);
    }
}
