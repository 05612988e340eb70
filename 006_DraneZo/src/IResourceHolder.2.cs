/// <summary>
/// Exposes an operator collection and resources, the resources both as a property and through a
/// method.
/// </summary>
internal interface IResourceHolder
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
