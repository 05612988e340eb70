/// <summary>
/// Config node whose four float readers each look up an item by a decoded name through FindItem and
/// cast the result of ekhe(). A decoded title serves as the node's identifying string.
/// </summary>
sealed class MeasurementProvider : ContainerNode2
{
    internal override ConfigNode ParentNode()
    {
        // Returns a fresh MeasurementProvider on every call.
        return new MeasurementProvider();
    }

    internal static string GetTitle()
    {
        return StringDecoder2.GetString(1580725805);
    }

    public float ReadMinimum()
    {
        return (float)FindItem(StringDecoder2.GetString(1580919347)).ekhe();
    }

    public float ReadMaximum()
    {
        return (float)FindItem(StringDecoder2.GetString(1580919517)).ekhe();
    }

    public float ReadThreshold()
    {
        return (float)FindItem(StringDecoder2.GetString(1580919533)).ekhe();
    }

    public float ReadTolerance()
    {
        return (float)FindItem(StringDecoder2.GetString(1580919548)).ekhe();
    }

    internal override string[] GetChildNames()
    {
        return [CharacterTable.byvy()];
    }

    internal override string __nb54bbfe4de0a2a37b40b0702()
    {
        return GetTitle();
    }
}
