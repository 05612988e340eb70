/// <summary>
/// Parameterless void callback, so progress is signaled without passing a value.
/// </summary>
internal delegate void ProgressCallback();
