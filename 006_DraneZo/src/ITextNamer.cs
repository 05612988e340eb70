/// <summary>
/// Returns a name string through one parameterless method.
/// </summary>
internal interface ITextNamer { string GetName(); }
