/// <summary>
/// Argument parser that describes a media-element value under one decoded key name.
/// </summary>
internal sealed class ElementDescriptor : ArgumentParser3
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580379357);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.MediaElement;
    }
}
