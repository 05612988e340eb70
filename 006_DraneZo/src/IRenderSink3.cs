/// <summary>
/// Emits output to an ISink, with a listener registry passed in alongside it.
/// </summary>
internal interface IRenderSink3
{
    void Emit(ISink sink, IListenerRegistry registry);
}
