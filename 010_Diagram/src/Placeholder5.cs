/// <summary>
/// Sealed class with no fields, methods or constructors declared.
/// </summary>
internal sealed class Placeholder5
	{
	}
