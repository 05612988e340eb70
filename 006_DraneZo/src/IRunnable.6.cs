/// <summary>
/// A Start and Stop pair that takes no arguments and returns no results.
/// </summary>
internal interface IRunnable{void Start();void Stop();}
