/// <summary>
/// Pause and Resume pair for work that can be suspended and continued.
/// </summary>
internal interface IPausable
{
    void Pause();
    void Resume();
}
