/// <summary>
/// Returns a graphics context, either with no argument or given an existing context.
/// </summary>
internal interface IStyleResolver
{
    IGraphicsContext2 GetStyle();
    IGraphicsContext2 GetStyle(IGraphicsContext2 context);
}
