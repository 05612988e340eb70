/// <summary>
/// Record factory for ConformanceLevelBase whose Process takes the top pex, tries to set its level
/// to 0 and pushes it onto the context.
/// </summary>
[System.Serializable]
internal sealed class TypeFilterSurrogate : RecordFactory
{
    private bool initialized = false;
    public TypeFilterSurrogate()
    {
        // A new instance always starts with initialized false, so the supported type list is set
        // here; the serialization constructor does nothing with it.
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }
    public TypeFilterSurrogate(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b)
    {
    }
    public override string GetTypeName()
    {
        return StringDecoder2.GetString(1580225616);
    }
    private void InitializeTypes()
    {
        supportedTypes = new[] { typeof(ConformanceLevelBase) };
    }
    public override bool Process(ExecutionContext a)
    {
        var b = a.PeekPex();
        b.TrySetLevel(0);
        a.Push(b);
        return true;
    }
}
