/// <summary>
/// Element set whose Process accepts every context, returning true without reading or changing it.
/// </summary>
[System.Serializable]
internal sealed class AcceptingFilter : ElementSet
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581233357);
    }

    public override bool Process(ExecutionContext context)
    {
        return true;
    }
}
