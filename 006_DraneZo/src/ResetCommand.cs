/// <summary>
/// A serializable command that resets the current scope of the execution context and returns true.
/// </summary>
[System.Serializable]
internal sealed class ResetCommand : ItemProvider2
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580220550);
    }
    public override bool Process(ExecutionContext a)
    {
        ExecutionContext b = a;
        b.GetCurrentScope().Reset();
        return true;
    }
}
