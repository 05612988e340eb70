/// <summary>
/// Base wrapper binding a node of type T to a Canvas host. The constructor stores the host, then
/// registers this wrapper as the host's primary transform, and disposing disposes the host.
/// </summary>
internal abstract class HandleWrapper2<T> : FilterNode where T : Node4
{
    private Canvas host;

    protected HandleWrapper2(T node, Canvas document) : base(node)
    {
        SetHost(document);
        ((ImageElement4)(object)GetHost()).SetPrimaryTransform(this);
    }

    public T GetTarget()
    {
        T result = (T)(object)base.GetContext();
        return result;
    }

    public Canvas GetHost()
    {
        Canvas result = host;
        return result;
    }

    private void SetHost(Canvas document)
    {
        host = document;
    }

    protected override void Dispose4(bool value)
    {
        GetHost().Dispose();
    }
}
