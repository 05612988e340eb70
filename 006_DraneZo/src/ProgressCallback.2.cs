/// <summary>
/// Parameterless callback with no result, used for progress signals.
/// </summary>
internal delegate void ProgressCallback();
