/// <summary>
/// Names its property through StringDecoder2 and reports KeywordProperty as its value type. All
/// other behaviour is inherited.
/// </summary>
internal sealed class KeywordValueRule2 : ArgumentParser3
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580379182);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.KeywordProperty;
    }
}
