/// <summary>
/// Abstract contract that runs Action delegates of zero to three type parameters through Invoke,
/// each returning an object. BeginWork starts a work item with a title, and GetStatus reports a dbu
/// for a work item.
/// </summary>
internal abstract class Dispatcher
{
    public abstract object Invoke(System.Action action);
    public abstract object Invoke<T>(System.Action<T> action);
    public abstract object Invoke<T1, T2>(System.Action<T1, T2> action);
    public abstract object Invoke<T1, T2, T3>(System.Action<T1, T2, T3> action);
    public abstract object BeginWork(object workItem, string title);
    public abstract dbu GetStatus(object workItem);
}
