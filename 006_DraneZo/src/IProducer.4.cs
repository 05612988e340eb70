/// <summary>
/// Covariant factory returning a T; the out modifier lets IProducer&lt;Derived&gt; pass as
/// IProducer&lt;Base&gt;.
/// </summary>
internal interface IProducer<out T>
{
    T Produce();
}
