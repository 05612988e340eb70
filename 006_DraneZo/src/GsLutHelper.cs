/*
 * FrameSegment and EntryCollection10 are small state holders with getters and setters. A
 * FrameSegment keeps a target ImageSource2 plus limit, offset and position counters; its
 * constructor sets the limit from tD, the position to zero and the target from colorspc.
 * EntryCollection10 is a ResourceMap built with RenderFlags2.Default that holds a mutable list of
 * SizedItem entries and an enabled flag.
 */
using System.Collections.Generic;

internal sealed class FrameSegment
{
    public int Limit;
    public ImageSource2 Target;
    public int Offset, Position;

    public FrameSegment(ImageContext gsobj, ImageSource2 colorspc, int bpcS, int bpcD, int nSComps, int nDComps, int tS, int tD)
    {
        this.Position = 0;
        Target = colorspc;
        // Offset keeps its default of zero until SetOffset is called.
        this.Limit = tD;
    }
    public int GetPosition()
    {
        return Position;
    }
    public void SetLimit(int value)
    {
        Limit = value;
    }
    public void SetPosition(int value)
    {
        this.Position = value;
    }
    public void SetOffset(int value)
    {
        this.Offset = value;
    }
    public int GetLimit()
    {
        return Limit;
    }
    public ImageSource2 GetTarget()
    {
        return Target;
    }
    public int GetOffset()
    {
        return Offset;
    }
}

internal sealed class EntryCollection10 : ResourceMap
{
    internal List<SizedItem> Entries = new List<SizedItem>();
    /// <summary>
    /// Stays true unless the bool constructor or SetEnabled changes it.
    /// </summary>
    private bool enabled = true;
    public EntryCollection10() : base(RenderFlags2.Default) { }
    /// <summary>
    /// Chaining to the parameterless constructor runs the base constructor and list initialiser
    /// before the flag is overwritten.
    /// </summary>
    public EntryCollection10(bool newArrange) : this()
    {
        this.enabled = newArrange;
    }
    public bool IsEnabled()
    {
        return this.enabled;
    }
    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }
    public List<SizedItem> GetEntries()
    {
        return Entries;
    }
}
