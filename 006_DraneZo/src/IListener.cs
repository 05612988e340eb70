/// <summary>
/// Attaches a Listener and detaches an Observer; the two methods take different types.
/// </summary>
internal interface IListener
{
    void Attach(Listener listener);

    void Detach(Observer observer);
}
