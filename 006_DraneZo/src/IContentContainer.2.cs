/// <summary>
/// Exposes a content operator collection together with the resources it draws on.
/// </summary>
internal interface IContentContainer
{
    DraneZo.OperatorCollection Contents { get; }
    DraneZo.Resources Resources { get; }
    DraneZo.Resources GetResources();
}
