/// <summary>
/// Parameterless delegate with no return value, so invoking it carries no progress data.
/// </summary>
internal delegate void ProgressCallback();
