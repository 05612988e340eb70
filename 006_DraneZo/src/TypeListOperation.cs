/// <summary>
/// Operation that limits its allowed types to ConformanceLevelBase and, when processed, tries level
/// 1 on the context's ConformanceLevelBase before pushing it.
/// </summary>
[System.Serializable]
internal sealed class TypeListOperation : RecordFactory {
    private bool initialized = false;

    public TypeListOperation() {
        // initialized is always false here, so the allowed types are set on every parameterless
        // construction.
        if (initialized == false) {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    public TypeListOperation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext streamingContext) {
    }

    public override string GetKindName() {
        return "SubtractiveMask";
    }

    private void InitializeAllowedTypes()
    {
        allowedTypes = new System.Type[] { typeof(ConformanceLevelBase) };
    }

    public override bool Process(ExecutionContext context) {
        ConformanceLevelBase level = context.PeekPex();
        level.TrySetLevel(1);
        context.Push(level);
        return true;
    }
}
