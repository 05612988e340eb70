/*
 * GetValue returns an object, while SetValue takes an IChangeNotifier.
 */
#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface IValueHolder2 {
    object GetValue();
    void SetValue(IChangeNotifier p0);
}
