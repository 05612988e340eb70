/// <summary>
/// A session with Open, Close, and a Process step that handles one IDimensional item per call.
/// </summary>
internal interface ISession
{
    void Open();
    void Process(IDimensional item);
    void Close();
}
