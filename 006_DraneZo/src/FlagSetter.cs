/// <summary>
/// Processor that calls one context method with true and always returns true; its kind name is a
/// decoded string.
/// </summary>
[System.Serializable]
internal sealed class FlagSetter : ProcessorSet
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580669102);
    }

    public override bool Process(ExecutionContext inputs)
    {
        inputs.__n72e6ed4ee229fc2652542484(true);
        return true;
    }
}
