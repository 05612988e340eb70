/// <summary>
/// Converts a jgd source into a uxt result through a single method.
/// </summary>
internal interface IConverter6
{
    uxt Convert(jgd source);
}
