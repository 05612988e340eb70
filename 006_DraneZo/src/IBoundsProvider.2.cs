/// <summary>
/// Declares one parameterless method, GetBounds, whose declared return type is ILogger.
/// </summary>
internal interface IBoundsProvider

{
	ILogger GetBounds();

}
