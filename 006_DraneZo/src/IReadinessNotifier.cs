/// <summary>
/// CSS style sheet that loads from a source string and carries an IsReady flag.
/// </summary>
internal interface IReadinessNotifier : ICssStyleSheet, IStyleSheet
{
    void Load(string source);

    bool IsReady
    {
        get;
        set;
    }

}
