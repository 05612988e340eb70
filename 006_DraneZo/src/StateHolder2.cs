/// <summary>
/// Holds one BaseSection, starting with a fresh instance; SetState replaces it and State reads it.
/// </summary>
internal sealed class StateHolder2 {
    private BaseSection mBaseSection;

    public StateHolder2() {
        SetState(new BaseSection());
    }

    public BaseSection State {
        get {
            return mBaseSection;
        }
    }

    public void SetState(BaseSection value) {
        mBaseSection = value;
    }
}
