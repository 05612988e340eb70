/*
 * Holds bounds, counters, index and size arrays and a layer tree for a layout. A new instance
 * starts not ready, with zero scalars and null arrays. Reset clears the material references in the
 * layer tree and drops Layers, Sizes and Counts. It leaves the scalars, Indices and Data
 * untouched.
 */
using System;

internal sealed class LayoutState7
{
    public bool IsReady;

    public uint X0;

    public uint Y0;

    public uint X1;

    public uint Y1;

    public uint Flags;

    public uint Version;

    public uint Offset;

    public uint Stride;

    public uint Depth;

    public uint Reserved;

    public uint[] Indices;

    public uint Capacity;

    public uint Start;

    public uint End;

    public uint Step;

    public uint Limit;

    public uint Revision;

    public uint Generation;

    public int[] Counts;

    public byte[] Data;

    public int[] Sizes;

    public raf[] Layers;

    public LayoutState7()
    {
        IsReady = false;
        X0 = 0u;
        Y0 = 0u;
        X1 = 0u;
        Y1 = 0u;
        Flags = 0u;
        Version = 0u;
        Offset = 0u;
        Stride = 0u;
        Depth = 0u;
        Reserved = 0u;
        Capacity = 0u;
        Start = End = Step = Limit = 0u;
        Revision = 0u;
        Generation = 0u;
        Indices = null;
        Counts = null;
        Sizes = null;
        Layers = null;
    }

    public void Reset()
    {
        // A null Layers walks an empty array, so Reset is safe to call on a fresh instance.
        foreach (raf layer in Layers ?? new raf[0])
        {
            foreach (aawm group in layer.ejmi)
            {
                foreach (MeshHeader mesh in group.gwyn)
                {
                    foreach (MaterialEntry material in mesh.materials)
                    {
                        // Every material in every mesh of every group has czvd cleared before
                        // Layers itself is dropped.
                        material.czvd = null;
                    }
                }
            }
        }

        Layers = null;
        Sizes = null;
        Counts = null;
    }
}
