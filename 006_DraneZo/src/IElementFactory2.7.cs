/// <summary>
/// Creates an ElementInstance from a parameterless Create call.
/// </summary>
internal interface IElementFactory2 {
	ElementInstance Create();
}
