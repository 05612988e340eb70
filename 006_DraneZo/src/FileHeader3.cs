/// <summary>
/// A mutable struct of header counters that AdjustCounters shifts in place and WriteHeader
/// serializes; because it is a struct, calling either on a copy leaves the original unchanged.
/// </summary>
internal struct FileHeader3
{
    internal int rootLevel;
    internal int openGroups;
    internal int pendingGroups;
    internal int objectCount;
    internal int activeGroups;
    internal int totalCount;
    internal short flags;

    /// <summary>
    /// Shifts the set counters by the specified delta value.
    /// </summary>
    /// <param name="delta">Specified delta value</param>
    public void AdjustCounters(int delta)
    {
        // Nothing changes unless openGroups is positive; then openGroups moves by delta, along
        // with activeGroups if it is positive, or otherwise pendingGroups if that is positive.
        // Example: open 2, active 0, pending 3 and delta -1 give open 1 and pending 2.
        bool hasOpen = openGroups > 0;
        if (hasOpen)
        {
            openGroups += delta;
            bool hasActive = activeGroups > 0;
            if (hasActive)
            {
                activeGroups += delta;
            }
            else
            {
                bool hasPending = pendingGroups > 0;
                if (hasPending)
                    pendingGroups += delta;
            }
        }
    }

    /// <summary>
    /// Writes the header to the output stream.
    /// </summary>
    public void WriteHeader(System.IO.Stream output)
    {
        System.IO.BinaryWriter writer = new System.IO.BinaryWriter(output);
        // Layout: four fixed bytes, six little-endian Int32 counters and two 255 bytes, 30 bytes
        // in all.
        writer.Write((byte)197);
        writer.Write((byte)208);
        writer.Write((byte)211);
        writer.Write((byte)198);
        writer.Write(rootLevel);
        writer.Write(openGroups);
        writer.Write(pendingGroups);
        writer.Write(objectCount);
        writer.Write(activeGroups);
        writer.Write(totalCount);
        writer.Write((byte)255);
        writer.Write((byte)255);
    }
}
