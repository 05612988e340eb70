/// <summary>
/// Runs a string query and returns a jvv of T0.
/// </summary>
internal interface IQueryProvider2<T0>
{
    jvv<T0> Query(string arg0);
}
