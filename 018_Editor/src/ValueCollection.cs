/// <summary>
/// A collection of ValueHolder items that keeps the base Collection behavior unchanged.
/// </summary>
internal sealed class ValueCollection : System.Collections.ObjectModel.Collection<ValueHolder> {
    public ValueCollection() {
    }
}
