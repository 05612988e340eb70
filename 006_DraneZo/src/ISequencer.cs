/// <summary>
/// Begin, Add dimension providers, and End, all with no return values.
/// </summary>
internal interface ISequencer
{
    void Begin();
    void Add(IDimensionProvider provider);
    void End();
}
