sealed internal partial class BooleanOption : ValueHolder<bool> {
  sealed private partial class BooleanOptionState {
    /// <summary>
    /// Must be assigned before GetValue or SetValue is called, since both pass straight through to
    /// it.
    /// </summary>
    public IBooleanStore Source;
    
    internal bool GetValue() => Source.Get();
    internal void SetValue(bool value) => Source.Set(value);
  }
}
