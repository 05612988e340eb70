/// <summary>
/// Parameterless callback with no return value.
/// </summary>
internal delegate void ProgressCallback();
