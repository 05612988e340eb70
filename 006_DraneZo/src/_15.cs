/// <summary>
/// Holds four small independent types that share no state. IntQuad is a mutable group of four
/// integers with value equality and a hash built by nested triangular-number pairing. ObjectValue2
/// wraps one string behind IFeatureFlags and gives fixed flag answers. FixedByteBlock reads a
/// preset number of bytes and writes back whatever array it holds. SampleAdder adds a value into
/// one color slot of an OutlineData and marks that slot.
/// </summary>
internal sealed class IntQuad
{
    public int First;

    public int Second;

    public int Third;

    public int Fourth;

    public IntQuad(int first, int second, int third, int fourth)
    {
        First = first;
        Second = second;
        Third = third;
        Fourth = fourth;
    }

    /// <summary>
    /// Set the fields with the given integers
    /// </summary>
    public void Assign(int aFirstValue, int aSecondValue, int aThirdValue, int aFourthValue)
    {
        First = aFirstValue;
        Second = aSecondValue;
        Third = aThirdValue;
        Fourth = aFourthValue;
    }

    /// <summary>
    /// Equal only when the other object is an IntQuad whose four fields all match, which agrees
    /// with GetHashCode.
    /// </summary>
    public override bool Equals(object aObject)
    {
        return aObject is IntQuad && ((IntQuad)aObject).First == First && ((IntQuad)aObject).Second == Second && ((IntQuad)aObject).Third == Third && ((IntQuad)aObject).Fourth == Fourth;
    }

    /// <summary>
    /// Pairs Second with Third and First with Fourth as n(n+1)/2 plus one member, then pairs the
    /// two results the same way; overflow wraps in the default unchecked context. For (1,2,3,4):
    /// inner 5*6/2+2=17, outer 5*6/2+1=16, sum 33, result 33*34/2+16=577.
    /// </summary>
    public override int GetHashCode()
    {
        int innerSum = Second + Third;
        int outerSum = Fourth + First;
        int innerHash = innerSum * (innerSum + 1) / 2 + Second;
        int outerHash = outerSum * (outerSum + 1) / 2 + First;
        int hash = innerHash + outerHash;
        return hash * (hash + 1) / 2 + outerHash;
    }

    public override string ToString()
    {
        string kvalues = GetType().Name + StringDecoder2.GetString(1581225424) + First.ToString() + StringDecoder2.GetString(1581225444) + Second.ToString() + StringDecoder2.GetString(1581225467) + Third.ToString() + StringDecoder2.GetString(1581225352) + Fourth.ToString() + StringDecoder2.GetString(1580709332);
        return kvalues;
    }
}

internal sealed class ObjectValue2 : IFeatureFlags
{
    private object _value;

    internal ObjectValue2(string aValue)
    {
        _value = aValue;
    }

    public bool IsEnabled()
    {
        return false;
    }

    public bool IsSupported()
    {
        return false;
    }

    public bool IsReadOnly()
    {
        return true;
    }

    public bool IsDefault()
    {
        return false;
    }

    public object GetValue()
    {
        object returnObject = _value;
        return returnObject;
    }

    /// <summary>
    /// IsEnabled answers false here, so this returns null.
    /// </summary>
    public string GetName()
    {
        string returnString = IsEnabled() ? GetValue() as string : null;
        return returnString;
    }

    public System.IO.Stream OpenStream()
    {
        System.IO.Stream returnStream = GetValue() as System.IO.Stream;
        return returnStream;
    }

    public override string ToString()
    {
        string stringValue = IsReadOnly() ? GetText() : base.ToString();
        return stringValue;
    }

    public string GetText()
    {
        string stringObject = _value as string;
        return stringObject;
    }
}

/// <summary>
/// The length is fixed at construction and no length prefix is written, so the held array must have
/// exactly that many bytes for a later read to line up.
/// </summary>
internal sealed class FixedByteBlock : BinaryRecord10
{
    private byte[] _byteArray;
    private readonly int _arrayLength;

    internal FixedByteBlock(int aArrayLength)
    {
        _arrayLength = aArrayLength;
    }

    public byte[] GetBytes()
    {
        byte[] returnByteArray = _byteArray;
        return returnByteArray;
    }

    public void SetBytes(byte[] aByteArray)
    {
        _byteArray = aByteArray;
    }

    protected override void ReadContent(System.IO.BinaryReader aReader)
    {
        SetBytes(aReader.ReadBytes(_arrayLength));
    }

    protected override void WriteContent(System.IO.BinaryWriter aWriter)
    {
        if (GetBytes() != null)
        {
            aWriter.Write(GetBytes());
        }
    }
}

internal sealed class SampleAdder : MathOperationBase
{
    public override double Compute(double aValue, double aTransitionMiddle)
    {
        double returnValue = aTransitionMiddle;
        return returnValue;
    }

    /// <summary>
    /// Accumulates into the factor at that color index and sets its transition flag; Compute
    /// ignores aValue and returns the middle.
    /// </summary>
    public override void Apply(OutlineData aCallerFunction, int aColorIndex, double aValue)
    {
        aCallerFunction.ColorComponentLinearFactor[aColorIndex] += aValue;
        aCallerFunction.FunctionStandardTransitionMiddle[aColorIndex] = true;
    }
}
