/// <summary>
/// Renders with zag options into a TextWriter and returns a kdt.
/// </summary>
internal interface IHtmlRenderer
{
    kdt Render(zag options, System.IO.TextWriter writer);
}
