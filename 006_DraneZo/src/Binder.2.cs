/// <summary>
/// Abstract binder that turns a cursor over reference-type items into a ValueHolder2 of the same
/// item type.
/// </summary>
internal abstract class Binder
{
    public abstract ValueHolder2<T> Bind<T>(ICursor<T> cursor) where T : class;
}
