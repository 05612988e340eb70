#pragma warning disable 1591
/// <summary>
/// Parameterless delegate with no return value, used as a simple callback.
/// </summary>
internal delegate void VoidHandler();
