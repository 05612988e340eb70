/// <summary>
/// Sink with a single method that accepts a ResolutionContext.
/// </summary>
internal interface IElementSink {
void Accept(ResolutionContext p0);
}
