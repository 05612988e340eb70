/// <summary>
/// Pauses and resumes some ongoing activity.
/// </summary>
internal interface IPausable
{
    void Pause();
    void Resume();
}
