/// <summary>
/// Generic factory whose Create returns an IOptional&lt;T&gt; rather than a bare T.
/// </summary>
internal interface IFactory2<T>
{
    IOptional<T> Create();
}
