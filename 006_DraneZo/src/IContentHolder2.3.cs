/// <summary>
/// Exposes an operator collection as the contents, together with Resources, which is available both
/// as a property and through GetResources.
/// </summary>
internal interface IContentHolder2
{
  DraneZo.OperatorCollection Contents
  {
    get;
  }
  DraneZo.Resources Resources
  {
    get;
  }
  DraneZo.Resources GetResources();
}
