/// <summary>
/// Controls a stage's lifecycle through start, stop, pause, resume and reset calls.
/// </summary>
internal interface IPipelineStage
{
void Start();
void Stop();
void Pause();
void Resume();
void Reset();
} // END interface
