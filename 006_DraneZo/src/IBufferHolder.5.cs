/// <summary>
/// Gets and replaces an fie&lt;T&gt; buffer for a reference type T, extending mxs&lt;T&gt;.
/// </summary>
internal interface IBufferHolder<T> : mxs<T> where T : class
{
    fie<T> GetBuffer();
    void SetBuffer(fie<T> buffer);
}
