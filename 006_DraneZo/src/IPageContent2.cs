/// <summary>
/// Contents and Resources properties, with a GetResources method alongside the Resources property.
/// </summary>
internal interface IPageContent2
{
	DraneZo.OperatorCollection Contents { get; }

	DraneZo.Resources Resources { get; }

	DraneZo.Resources GetResources();
}
