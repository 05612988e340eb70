/*
 * Holds a named option set with enabled and verified flags, an array of FrameHeader2 entries and a
 * start/end index pair, all read and written through plain get/set methods that do no validation.
 * As a ByteGenerator it returns the constant 2 from NextByte, whatever its state.
 */
using System.Runtime.CompilerServices;

internal sealed class AlgorithmOptions : ByteGenerator
{
    private string name;
    private bool enabled;
    private bool verified;
    /// <summary>
    /// Starts as an empty array, so GetEntries returns null only if SetEntries was given null.
    /// </summary>
    private FrameHeader2[] entries = [];
    /// <summary>
    /// Both indices stay at -1 until their setter runs, and nothing checks that start precedes end
    /// or that either fits entries.
    /// </summary>
    private int startIndex = -1;
    private int endIndex = -1;

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public bool GetEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public bool GetVerified()
    {
        return verified;
    }

    public void SetVerified(bool value)
    {
        verified = value;
    }

    public FrameHeader2[] GetEntries()
    {
        return entries;
    }

    public void SetEntries(FrameHeader2[] value)
    {
        entries = value;
    }

    public int GetStartIndex()
    {
        return startIndex;
    }

    public void SetStartIndex(int value)
    {
        startIndex = value;
    }

    public int GetEndIndex()
    {
        return endIndex;
    }

    public void SetEndIndex(int value)
    {
        endIndex = value;
    }

    [SpecialName]
    public override byte NextByte()
    {
        return 2;
    }
}
