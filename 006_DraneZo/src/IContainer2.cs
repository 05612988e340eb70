/// <summary>
/// Bounded list of reference-type items whose backing wff&lt;T&gt; collection can be read and
/// replaced.
/// </summary>
internal interface IContainer2<T> : IBoundedList<T> where T : class
{
    wff<T> GetCollection();
    void SetCollection(wff<T> collection);
}
