/// <summary>
/// Builds an IStrokeSource from StrokeOptions and clones itself into a new builder.
/// </summary>
internal interface IStyleBuilder2
{
    [StyleAttribute(true)]
    IStrokeSource Build(StrokeOptions options);
    IStyleBuilder2 Clone();
}
