/// <summary>
/// Mutable record of a name and four unsigned values, with accessors for each and a WriteTo method
/// that serializes them in field order.
/// </summary>
internal sealed class ResourceEntry3
{
    private string name;

    private uint firstValue;

    private uint secondValue;

    private uint thirdValue;

    private uint fourthValue;

    public ResourceEntry3(string name, uint firstValue, uint secondValue, uint thirdValue, uint fourthValue)
    {
        this.name = name;
        this.firstValue = firstValue;
        this.secondValue = secondValue;
        this.thirdValue = thirdValue;
        this.fourthValue = fourthValue;
    }

    internal string GetName()
    {
        return name;
    }

    internal void SetName(string value)
    {
        name = value;
    }

    internal uint GetFirstValue()
    {
        return firstValue;
    }

    internal void SetFirstValue(uint value)
    {
        firstValue = value;
    }

    internal uint GetSecondValue()
    {
        return secondValue;
    }

    internal void SetSecondValue(uint value)
    {
        secondValue = value;
    }

    internal uint GetThirdValue()
    {
        return thirdValue;
    }

    internal void SetThirdValue(uint value)
    {
        thirdValue = value;
    }

    internal uint GetFourthValue()
    {
        return fourthValue;
    }

    internal void SetFourthValue(uint value)
    {
        fourthValue = value;
    }

    /// <summary>
    /// Each character is cast to a byte, so only the low 8 bits survive for characters above 255.
    /// No length or terminator is written for the name, and an empty name writes only the four
    /// values. Those values follow through the writer's uint overload.
    /// </summary>
    internal void WriteTo(BigEndianWriter writer)
    {
        for (int index = 0; index < name.Length; index++)
        {
            writer.borw((byte)name[index]);
        }
        writer.borw(firstValue);
        writer.borw(secondValue);
        writer.borw(thirdValue);
        writer.borw(fourthValue);
    }
}
