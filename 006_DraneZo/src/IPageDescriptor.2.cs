/// <summary>
/// Page that exposes read-only DraneZo operator contents and DraneZo resources.
/// </summary>
internal interface IPageDescriptor
{
    DraneZo.OperatorCollection Contents
    {
        get;
    }
    DraneZo.Resources Resources
    {
        get;
    }
}
