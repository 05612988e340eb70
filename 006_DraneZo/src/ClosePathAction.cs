/// <summary>
/// Action whose operand list is a single DocumentItem. Its Matches duplicates the top stack item by
/// pushing a clone and always reports success.
/// </summary>
[System.Serializable]
internal sealed class ClosePathAction : NodeRegistry { 
    private bool initialized;

    public ClosePathAction() {
        if (!initialized) {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string ActionName() {
        return StringTable5.Lookup(-844875780);
    }

    private void InitializeTypes() {
        coxn = new System.Type[] {
            typeof(DocumentItem)
        };
    }

    public override bool Matches(EvalStack stack) {
        EvalStack target = stack;
        target.PushCloneOfTop();
        return true;
    }
}
