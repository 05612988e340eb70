/// <summary>
/// Receives objects one at a time through Emit.
/// </summary>
internal interface IValueSink
{
    void Emit(object p0);
}
