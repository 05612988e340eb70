/// <summary>
/// Counted store of reference-type T_a; its evf Items and lfd Lookup each have a read overload and
/// a replace overload.
/// </summary>
internal interface IRepository<T_a> : ICountedStore<T_a>
    where T_a : class
{
    global::evf<T_a> Items();

    void Items(
        global::evf<T_a> p0);

    global::lfd<T_a> Lookup();

    void Lookup(
        global::lfd<T_a> p0);
}
