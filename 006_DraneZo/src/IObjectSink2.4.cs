/// <summary>
/// Delivers an arbitrary object together with an rkx context.
/// </summary>
internal interface IObjectSink2
{
    void Deliver(object value, rkx context);
}
