/// <summary>
/// Style sheet that takes a filename notification and exposes a settable IsReady flag.
/// </summary>
internal interface IReadyNotifier : IStyleSheet, IStyleBase
{
    void Notify(string filename);
    bool IsReady {
        get;
        set;
    }
}
