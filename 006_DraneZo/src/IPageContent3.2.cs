/// <summary>
/// Exposes an OperatorCollection and Resources, with resources reachable both as a property and
/// through GetResources.
/// </summary>
internal interface IPageContent3
{
	DraneZo.OperatorCollection Contents { get; }
	DraneZo.Resources Resources { get; }
	DraneZo.Resources GetResources();
}
