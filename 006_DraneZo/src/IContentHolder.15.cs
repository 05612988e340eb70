/// <summary>
/// Holder of an OperatorCollection of contents and of Resources, which can be read through either
/// the Resources property or GetResources.
/// </summary>
internal interface IContentHolder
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
