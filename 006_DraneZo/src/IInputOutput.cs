/// <summary>
/// Pairs an input source with an output target given as a PatternMatch.
/// </summary>
internal interface IInputOutput
{
    InputSource GetInputSource();

    PatternMatch GetOutputTarget();
}
