/// <summary>
/// Exposes operator contents and resources, the latter by property and by method.
/// </summary>
internal interface IContentHolder2
{
    DraneZo.OperatorCollection Contents { get; }
    DraneZo.Resources Resources { get; }
    DraneZo.Resources GetResources();
}
