/// <summary>
/// Names a property whose value kind is Label; all other behaviour comes from the base parser.
/// </summary>
internal sealed class LabelOnlyPreset : ArgumentParser3
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580379189);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Label;
    }
}
