/// <summary>
/// Steps through PageCache states with move-next and restart calls and a final flag.
/// </summary>
internal interface IStateMachine2
{
    PageCache GetCurrent();

    void MoveNext();

    void Restart();

    void SetFinal(bool isFinal);
}
