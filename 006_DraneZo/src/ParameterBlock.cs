/// <summary>
/// Holds a parameter block's values: an enabled flag, a float weight, a ushort code, a uint count,
/// an int offset and a byte array. Each field has one getter and one setter with no checks, and
/// values start at the type defaults. SetData keeps the array reference it is given, so later
/// changes to that array show through GetData.
/// </summary>
internal sealed class ParameterBlock
{
    private bool enabled;

    private float weight;

    private ushort code;

    private uint count;

    private int blockOffset;

    private byte[] data;

    internal bool GetEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }

    internal float GetWeight()
    {
        return weight;
    }

    internal void SetWeight(float value)
    {
        weight = value;
    }

    internal ushort GetCode()
    {
        return code;
    }

    internal void SetCode(ushort value)
    {
        code = value;
    }

    internal uint GetCount()
    {
        return count;
    }

    internal void SetCount(uint value)
    {
        count = value;
    }

    internal int GetBlockOffset()
    {
        return blockOffset;
    }

    internal void SetBlockOffset(int value)
    {
        blockOffset = value;
    }

    internal byte[] GetData()
    {
        return data;
    }

    internal void SetData(byte[] value)
    {
        data = value;
    }
}
