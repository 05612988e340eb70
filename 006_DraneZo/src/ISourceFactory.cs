/*
 * Creates an IStyleRenderer from a name and ElementProperties.
 */
#pragma warning disable
internal interface ISourceFactory
{
    IStyleRenderer Create(string name, ElementProperties properties);
}
