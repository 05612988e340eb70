/*
 * A binary record whose body is an optional PackedEntry, gated by hasPayload; reading and writing
 * both do nothing while the flag is false.
 */
using System.IO;

internal sealed class PayloadHolder : BinaryRecord10
{
    private bool hasPayload;
    private PackedEntry payload;
    
    internal bool HasPayload()
    {
        return this.hasPayload;
    }
    
    internal void SetHasPayload(bool value)
    {
        hasPayload = value;
    }
    
    internal PackedEntry GetPayload()
    {
        return this.payload;
    }
    
    internal void SetPayload(PackedEntry value)
    {
        // Keeps the flag in step with the value, so passing null clears hasPayload and turns later
        // reads and writes into no-ops.
        hasPayload = value != null;
        payload = value;
    }
    
    protected override void ReadContent(BinaryReader reader)
    {
        // The flag must already be true before ReadContent runs, for example through
        // SetHasPayload, or no bytes are read.
        if (!hasPayload)
        {
            return;
        }
        // Reading always replaces any existing payload with a new PackedEntry before filling it
        // from the reader.
        SetPayload(new PackedEntry());
        GetPayload().ReadFrom(reader);
    }
    
    protected override void WriteContent(BinaryWriter writer)
    {
        if (!hasPayload)
        {
            return;
        }
        GetPayload().WriteTo(writer);
    }
}
