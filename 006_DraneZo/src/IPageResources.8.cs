/// <summary>
/// Exposes a page's operator contents and its resources.
/// </summary>
internal interface IPageResources
{
    DraneZo.OperatorCollection Contents { get; }
    DraneZo.Resources Resources { get; }
    DraneZo.Resources GetResources();
}
