/// <summary>
/// Single-method contract exposing a parameterless Reset.
/// </summary>
internal interface IResettable4{void Reset();}
