/*
 * Holds the per-macroblock decoding state: a flag, modes, several byte and int values, one motion
 * vector, and fixed arrays of 16 block bytes, 4 packed bytes and 16 per-block motion vectors. The
 * copy constructor fills a new instance field by field and copies the arrays element by element.
 * The array getters return the live arrays, so a caller writing through them changes this
 * instance. SetBlockByte, SetPackedValue, CopyPackedBytes and SetBlockMotionVector write into
 * those fixed arrays in place.
 */
using System;

internal sealed class MacroblockInfo
{
    private bool flag;
    private MacroblockMode mode;
    private byte firstValue;
    private IntraMode intraMode;
    private byte secondValue;
    private byte thirdValue;
    private MotionVector motionVector;
    private int firstNumber;
    private int secondNumber;
    private byte fourthValue;
    /// <summary>
    /// Array lengths are fixed at creation and the references are readonly, so every index a caller
    /// passes must stay within 0..15 or 0..3.
    /// </summary>
    private readonly byte[] blockBytes = new byte[16];
    private readonly byte[] packedBytes = new byte[4];
    private readonly MotionVector[] motionVectors = new MotionVector[16];

    public MacroblockInfo()
    {}

    /// <summary>
    /// The arrays are copied rather than shared, so later edits to either instance leave the other
    /// unchanged. MotionVector is a struct, so the vector entries are copied by value. other must
    /// not be null.
    /// </summary>
    public MacroblockInfo(MacroblockInfo other)
    {
        SetFlag(other.GetFlag());
        SetMode(other.GetMode());
        SetFirstValue(other.GetFirstValue());
        SetIntraMode(other.GetIntraMode());
        SetSecondValue(other.GetSecondValue());
        SetThirdValue(other.GetThirdValue());
        Array.Copy(other.GetBlockBytes(), blockBytes, 16);
        Array.Copy(other.GetPackedBytes(), packedBytes, 4);
        SetMotionVector(other.GetMotionVector());
        Array.Copy(other.GetMotionVectors(), motionVectors, 16);
        SetFirstNumber(other.GetFirstNumber());
        SetSecondNumber(other.GetSecondNumber());
        SetFourthValue(other.GetFourthValue());
    }

    internal bool GetFlag()
    {
        return flag;
    }

    internal void SetFlag(bool value)
    {
        flag = value;
    }

    internal MacroblockMode GetMode()
    {
        return mode;
    }

    internal void SetMode(MacroblockMode value)
    {
        mode = value;
    }

    internal byte GetFirstValue()
    {
        return firstValue;
    }

    internal void SetFirstValue(byte value)
    {
        firstValue = value;
    }

    internal IntraMode GetIntraMode()
    {
        return intraMode;
    }

    internal void SetIntraMode(IntraMode value)
    {
        intraMode = value;
    }

    internal byte GetSecondValue()
    {
        return secondValue;
    }

    internal void SetSecondValue(byte value)
    {
        secondValue = value;
    }

    internal byte GetThirdValue()
    {
        return thirdValue;
    }

    internal void SetThirdValue(byte value)
    {
        thirdValue = value;
    }

    /// <summary>
    /// Returns the internal array itself, not a copy; the copy constructor relies on its length
    /// being at least 16.
    /// </summary>
    internal byte[] GetBlockBytes()
    {
        return blockBytes;
    }

    internal byte[] GetPackedBytes()
    {
        return packedBytes;
    }

    internal MotionVector GetMotionVector()
    {
        return motionVector;
    }

    internal void SetMotionVector(MotionVector value)
    {
        motionVector = value;
    }

    internal MotionVector[] GetMotionVectors()
    {
        return motionVectors;
    }

    internal int GetFirstNumber()
    {
        return firstNumber;
    }

    internal void SetFirstNumber(int value)
    {
        firstNumber = value;
    }

    internal int GetSecondNumber()
    {
        return secondNumber;
    }

    internal void SetSecondNumber(int value)
    {
        secondNumber = value;
    }

    internal byte GetFourthValue()
    {
        return fourthValue;
    }

    internal void SetFourthValue(byte value)
    {
        fourthValue = value;
    }

    /// <summary>
    /// An index outside 0..15 throws IndexOutOfRangeException.
    /// </summary>
    public void SetBlockByte(int index, byte value)
    {
        blockBytes[index] = value;
    }

    /// <summary>
    /// Overwrites all 4 packed bytes with other's; other must not be null.
    /// </summary>
    public void CopyPackedBytes(MacroblockInfo other)
    {
        Array.Copy(other.GetPackedBytes(), packedBytes, 4);
    }

    /// <summary>
    /// Fills the 4-byte packedBytes buffer from offset 0 through
    /// ByteConversions.WriteInt32BigEndian, replacing whatever CopyPackedBytes or the copy
    /// constructor put there.
    /// </summary>
    public void SetPackedValue(int value)
    {
        ByteConversions.WriteInt32BigEndian(packedBytes, value, 0);
    }

    /// <summary>
    /// Stores a copy of the struct, so later changes to the caller's vector variable do not reach
    /// this array. The index must be 0..15.
    /// </summary>
    public void SetBlockMotionVector(int index, MotionVector vector)
    {
        motionVectors[index] = vector;
    }
}
