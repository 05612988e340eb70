/// <summary>
/// Supplies a byte array on request through one parameterless method.
/// </summary>
internal interface IBytesProvider { byte[] GetBytes(); }
