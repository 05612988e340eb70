/// <summary>
/// Exposes an operator collection and resources, the resources both as a property and through
/// GetResources.
/// </summary>
internal interface IContentHost
{
    DraneZo.OperatorCollection Contents { get; }
    DraneZo.Resources Resources { get; }

    DraneZo.Resources GetResources();
}
