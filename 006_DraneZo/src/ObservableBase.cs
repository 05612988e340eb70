/// <summary>
/// Base listener for change records whose subclasses accept change observers.
/// </summary>
internal abstract class ObservableBase : IListener<ChangeRecord> {
    public abstract void Subscribe(ChangeObserver<ChangeRecord> observer);
}
