/// <summary>
/// Measures an ElementBase2 element using a supplied IStateful state.
/// </summary>
internal interface IMeasurer2 {
    void Measure(ElementBase2 element, IStateful state);
}
